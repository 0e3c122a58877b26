// Stand-in for RootMotion.FinalIK's HandPoser: holds the pose root and blend weight, moves no fingers.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class HandPoser : MonoBehaviour
	{
		public Transform poseRoot;
		public float weight;
	}
}

// Stand-in for RootMotion.FinalIK's BipedIK and its solvers: holds the weights, targets and bend settings, solves no IK.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class BipedIK : MonoBehaviour
	{
		public BipedIKSolvers solvers = new BipedIKSolvers();
	}

	[System.Serializable]
	public class BipedIKSolvers
	{
		public IKSolverLimb leftFoot = new IKSolverLimb(), rightFoot = new IKSolverLimb(), leftHand = new IKSolverLimb(), rightHand = new IKSolverLimb();
		public IKSolver spine = new IKSolver(), lookAt = new IKSolver();
		public Constraints pelvis = new Constraints();
	}

	[System.Serializable]
	public class IKSolver
	{
		public Vector3 IKPosition;
		public float IKPositionWeight;
	}

	[System.Serializable]
	public class IKSolverLimb : IKSolver
	{
		public enum BendModifier { Animation, Target, Parent, Arm, Goal }

		public Quaternion IKRotation;
		public float IKRotationWeight;
		public Transform target, bendGoal;
		public BendModifier bendModifier;
	}

	// The pelvis offset: rotation in euler degrees.
	[System.Serializable]
	public class Constraints
	{
		public Vector3 position, rotation;
		public float positionWeight, rotationWeight;
	}
}

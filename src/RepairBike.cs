/*
 * Holds bike-strength and repair-cost text references plus a private cost value.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RepairBike : MonoBehaviour
{

	public Text UIBikeStrength;
	public Text UICostRepair;
	private int costRepair;

	public virtual void Start ()
	{
		
	}

	public virtual void Repair()
	{

	}
}

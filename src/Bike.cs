using UnityEngine;

// One bike of the level scene; ControllerStates.ChangeBike takes its parts for the chosen bike.
[System.Serializable]
public class Bike
{
	public WheelCollider WheelF;
	public WheelCollider WheelR;
	public float steer;
	public Dead dead;
	public Transform rbody;
	public Trick tr;
	public GameObject camObj;
}

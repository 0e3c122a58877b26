/*
 * On entry, sets the camera look speed and puts this trigger's lookAt target into the
 * ControllerStates.lookAt slot chosen by indexArray (2 by default).
 */
using UnityEngine;

public class TriggerLookJump : MonoBehaviour {

	private ControllerStates controller;

	public Transform lookAt;
	public float speedLook = 0.03f;
	public int indexArray = 2;

	// Use this for initialization
	void Start () {
		controller = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}

	void OnTriggerEnter (Collider bike) {
		Trigger();
	}

	public void Trigger()
	{
		controller.speedLookJump = speedLook;
		controller.lookAt[indexArray] = lookAt;
	}
}

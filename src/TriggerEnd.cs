/*
 * Keeps ControllerStates.trigger at 3 while any collider enters or stays inside this trigger
 * volume.
 */
using UnityEngine;

public class TriggerEnd : MonoBehaviour {

	private ControllerStates cont;

	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}

	void OnTriggerStay (Collider bike)
	{
		cont.trigger = 3;
	}
	
	void OnTriggerEnter (Collider bike) {
		cont.trigger = 3;
	}
}

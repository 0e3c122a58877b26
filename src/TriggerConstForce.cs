/*
 * Sets ControllerStates.trigger to -1 on every frame that any collider enters or stays inside this
 * trigger.
 */
using UnityEngine;

public class TriggerConstForce : MonoBehaviour {

	private ControllerStates cont;

	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike)
	{
		cont.trigger = -1;
	}

	void OnTriggerStay (Collider bike)
	{
		cont.trigger = -1;
	}
}

/*
 * Sets dead.dontCrash, which TriggerDeath checks, while a collider is inside. Any exit clears it,
 * even if another collider remains.
 */
using UnityEngine;

public class TriggerNotCrash : MonoBehaviour {
	
	private ControllerStates cont;
	
	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike)
	{
		cont.dead.dontCrash = true;
	}

	void OnTriggerExit (Collider bike)
	{
		cont.dead.dontCrash = false;
	}
}

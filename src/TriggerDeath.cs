/*
 * Sets the death flag when a non-trigger collider enters, unless dead.dontCrash is set (see
 * TriggerNotCrash).
 */
using UnityEngine;

public class TriggerDeath : MonoBehaviour {
	
	private ControllerStates cont;

	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike)
	{
		if (bike.isTrigger == false && cont.dead.dontCrash == false) {
			cont.dead.death = true;
			Debug.Log ("Collision"+bike.name);
		}
	}
}

/*
 * On entry, sets ControllerStates.speed and marks trigger 2.
 */
using UnityEngine;

public class TriggerSpeed : MonoBehaviour {

	private ControllerStates cont;

	public float speed;

	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike) {
		// Bike 2 always gets speed plus 0.2. A target of 5 moves the speed only 0.01 toward it per
		// entry.
		if (cont.currentBike == 2)
			cont.speed = speed+0.2f;
		else if (speed == 5)
			cont.speed = Mathf.MoveTowards (cont.speed, speed, 0.01f);
		else 
			cont.speed = speed;
		cont.trigger = 2;
	}
}

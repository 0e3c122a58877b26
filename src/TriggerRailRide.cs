/*
 * Unless GOBRepeat is set, entry resets trigger to 0 and stores triggerRailRide as the rail
 * outcome.
 */
using UnityEngine;

public class TriggerRailRide : MonoBehaviour {

	private ControllerStates cont;

	public int triggerRailRide;	// 1 - закончить грайнд с победой, 2 - закончить грайнд с падением
	public Transform[] lookAt;

	// Use this for initialization
	void Start () {
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}

	void OnTriggerEnter (Collider bike) {
		if (!cont.GOBRepeat)
		Trigger();
	}

	public void Trigger()
	{
		cont.trigger = 0;
		cont.triggerRail = triggerRailRide;

		// Camera targets are copied only when the array has three elements and the outcome is
		// nonzero.
		if (lookAt.Length == 3 && triggerRailRide != 0)
		{
			cont.lookAt[1] = lookAt[1];
			cont.lookAt[0] = lookAt[0];
			cont.lookAt[2] = lookAt[2];
		}
	}
}

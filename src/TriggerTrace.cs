/*
 * When a collider enters, passes this trigger's trace state, angle and position to the
 * TraceManager.
 */
using UnityEngine;

public class TriggerTrace : MonoBehaviour {

	private TraceManager trace;
	private ControllerStates cont;

	public int state;
	public float angle;
	public Vector3 pos;

	// Use this for initialization
	void Start () {
		trace = (TraceManager) GameObject.FindWithTag("GUI").GetComponent("TraceManager");
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike) {
		trace.traceState = state;
        // Level 1 uses the configured angle; other levels use this object's world yaw, so a
        // trigger rotated 90° about Y gives 90.
        if (cont.currentLevel == 1)
            trace.traceAngle = angle;
        else
            trace.traceAngle = gameObject.transform.rotation.eulerAngles.y;
		trace.tracePos = pos;
	}

	void OnTriggerExit (Collider bike) {

	}
}

using UnityEngine;

public class TriggerTrace : MonoBehaviour {

	private TraceManager cont;
	private ControllerStates c;

	public int state;
	public float angle;
	public Vector3 pos;

	// Use this for initialization
	void Start () {
		cont = (TraceManager) GameObject.FindWithTag("GUI").GetComponent("TraceManager");
		c = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike) {
		cont.traceState = state;
        if (c.currentLevel == 1)
            cont.traceAngle = angle;
        else
            cont.traceAngle = gameObject.transform.rotation.eulerAngles.y;
		cont.tracePos = pos;
	}

	void OnTriggerExit (Collider bike) {

	}
}

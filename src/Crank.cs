/*
 * Spins a crank and two pedals each frame the rear wheel is grounded, during live riding (trigger
 * 2, Wrap off) or replay (Wrap on, ride 1), by an angle scaled from rear-wheel rpm.
 */
using UnityEngine;

[System.Serializable]
public class Crank : MonoBehaviour {
	
	public Transform crank;
	public Transform l_pedal;
	public Transform r_pedal;
	private ControllerStates cont;
	public float rpm;
	
	public void Start () {
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	public void Update(){
		if(cont.trigger==2&&cont.RGround && !cont.Wrap || cont.Wrap && cont.RGround && cont.ride==1) TurnCrank();
		}
	
	public void TurnCrank () {
		rpm=cont.WheelR.rpm*6*Time.deltaTime;
		// In replay, Lerp clamps 50×deltaTime to 1, so from deltaTime 0.02 up the recorded frame's
		// rpm fully replaces the live one.
		if(cont.Wrap) rpm=Mathf.Lerp(rpm,cont.Parse.result[cont.currentFrame].WheelRrpm*6*Time.deltaTime,50*Time.deltaTime);
		if(cont.currentBike==1){
			crank.transform.Rotate(rpm/3,0,0, Space.Self);
			r_pedal.transform.Rotate(0,0,-rpm/3,Space.Self);
			l_pedal.transform.Rotate(0,0,rpm/3,Space.Self);
		}
		else{
			// Other bikes turn a fixed 10 degrees per frame, not scaled by time.
			crank.transform.Rotate(10,0,0, Space.Self);
			r_pedal.transform.Rotate(0,0,-10,Space.Self);
			l_pedal.transform.Rotate(0,0,10,Space.Self);
		}
	}
}

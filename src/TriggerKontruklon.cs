/*
 * On entry, sets ControllerStates.trigger from state and copies the tilt, speed, steer and
 * tilt-speed values into the kontruklon component on the Player-tagged object.
 */
using UnityEngine;

public class TriggerKontruklon : MonoBehaviour {

	private kontruklon kontr;
	private ControllerStates cont;

	public int state;
	public float tiltAngle;  //угол наклона
	public float recomSpeed;  //рекомендуемая скорость
	public float steerAngle;  //угл поворота вправо
	public float speedTilt; //скорость наклона в повороте
	
	// Use this for initialization
	void Start () {
		kontr = (kontruklon)GameObject.FindWithTag("Player").GetComponent("kontruklon");
		cont = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike) {
		Transition();
	}
	
	void OnTriggerStay (Collider bike)
	{

	}

	void Transition()
	{
		// The state is offset by 10, so state 2 yields trigger 12.
		cont.trigger = 10+state;
		kontr.tiltAngle = tiltAngle;
		kontr.recomSpeed = recomSpeed;
		kontr.steerAngle = steerAngle;
		kontr.speedTilt = speedTilt;
	}

}

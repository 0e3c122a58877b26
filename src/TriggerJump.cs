/*
 * When a collider enters while both wheels are grounded, copies this ramp's jump parameters and
 * camera targets into the shared ControllerStates. Trigger can also be called directly, which
 * skips the ground check.
 */
using UnityEngine;

public class TriggerJump : MonoBehaviour {
	private ControllerStates controller;

	public Transform[] lookAt;

	public float distance_jump;
	public float transfer_angle;
	public float angle_landing;
	public int angle_back;
	public int angle_front;

	// Use this for initialization
	void Start () {
		controller = (ControllerStates) GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void OnTriggerEnter (Collider bike) {
		if (controller.RGround == true && controller.FGround == true)
			Trigger();
	}

	public void Trigger()
	{
		controller.speedLookJump = 0.03f;
		controller.num_spin = 0;
		controller.trigger = 1;

		controller.distance_jump = distance_jump;
		controller.transfer_angle = transfer_angle;
		controller.angle_landing = angle_landing;
		controller.angle_back = angle_back;
		controller.angle_front = angle_front;

		if (lookAt.Length == 3)
		{
			for (int i=0; i<3; ++i)
			{
				controller.lookAt[i] = lookAt[i];
				// An angle_landing of exactly 180.1 clears all three lookAt slots instead of
				// copying them. A lookAt array of any other length leaves the slots untouched.
				if (angle_landing == 180.1f)
					controller.lookAt[i] = null;
			}
		}
	}
}

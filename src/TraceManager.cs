/*
 * Steers the front wheel along a trace each frame. Unless the controller's trigger is 9 or more or
 * Wrap is set, Traektory picks a steer offset angleS by traceState. State 4 follows tracePos.x, 1
 * turns the yaw toward traceAngle, -1 eases toward ±15 to reach traceAngle, and 2 and 3 drift
 * toward +15 and -15. With both wheels grounded, WheelF.steerAngle moves at most 2 per frame
 * toward angleS plus 15 times the horizontal input.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class TraceManager : MonoBehaviour
{
	
	
	private ControllerStates cont;
	
	private float angleS;
	
	public float traceAngle;
	
	public Vector3 tracePos;
	
	public int traceState;
	
	private int lasttraceState;
	
	public TraceManager()
	{
	}
	
	public virtual void Start()
	{
		cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	public virtual void Update()
	{
		if (cont.trigger < 9 && !cont.Wrap)
		{
			Traektory();
		}
		else if (!cont.FGround && !cont.RGround && cont.tr.firstJump)
		{
			lasttraceState = 0;
		}
	}
	
	public virtual void Traektory()
	{
		if (traceState == 4)
		{
			// Within 0.05 of tracePos.x the steer cancels the yaw: yaw 350 gives 10, and yaw 20
			// gives -20.
			if (Mathf.Abs(cont.WheelF.transform.position.x - tracePos.x) < 0.05f)
			{
				if (cont.rbody.transform.rotation.eulerAngles.y > 180)
				{
					angleS = 360 - cont.rbody.transform.rotation.eulerAngles.y;
				}
				else
				{
					angleS = -cont.rbody.transform.rotation.eulerAngles.y;
				}
			}
			else
			{
				// Otherwise the steer grows with the offset: tracePos.x 1, wheel x 0.5 and
				// speed_trace 3 give 3.
				angleS = (-cont.WheelF.transform.position.x + tracePos.x) * cont.speed_trace * 2;
			}
		}
		else if (traceState == 1)
		{
			if (cont.rbody.transform.rotation.eulerAngles.y != traceAngle)
			{
				// A local yaw above 270 is treated as wrapped: yaw 350 toward a target of 10 gives
				// 20.
				if (cont.rbody.transform.localRotation.eulerAngles.y > 270)
				{
					angleS = (360 - cont.rbody.transform.rotation.eulerAngles.y + traceAngle) / 1;
				}
				else if (traceAngle - cont.rbody.transform.rotation.eulerAngles.y > 2)
				{
					// A gap over 2 degrees is halved (target 90 and yaw 80 give 5); a smaller or
					// negative gap is used whole.
					angleS = (traceAngle - cont.rbody.transform.rotation.eulerAngles.y) / 2;
				}
				else
				{
					angleS = traceAngle - cont.rbody.transform.rotation.eulerAngles.y;
				}
			}
			else
			{
				angleS = 0;
			}
		}
		else
		{
			if (traceState == -1 && cont.rbody.transform.rotation.eulerAngles.y != traceAngle)
			{
				if (traceAngle > 180)
				{
					if (cont.rbody.transform.rotation.eulerAngles.y > traceAngle)
					{
						// Steer eases toward ±15 at a rate that shrinks with speed; at velocity 20
						// or above the step is zero, so angleS stops moving.
						angleS = Mathf.MoveTowards(angleS, -15, Mathf.Max(0, 0.02f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
					}
					else
					{
						angleS = Mathf.MoveTowards(angleS, 15, Mathf.Max(0, 0.02f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
					}
				}
				else
				{
					if (cont.rbody.transform.rotation.eulerAngles.y > traceAngle || 360 - cont.rbody.transform.rotation.eulerAngles.y > traceAngle && cont.rbody.transform.rotation.eulerAngles.y < 90)
					{
						angleS = Mathf.MoveTowards(angleS, -15, Mathf.Max(0, 0.02f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
					}
					else
					{
						angleS = Mathf.MoveTowards(angleS, 15, Mathf.Max(0, 0.02f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
					}
				}
			}
			else if (traceState == 2 && lasttraceState != 1)
			{
				angleS = Mathf.MoveTowards(angleS, 15, Mathf.Max(0, 0.01f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
			}
			else if (traceState == 3 && lasttraceState != 1)
			{
				angleS = Mathf.MoveTowards(angleS, -15, Mathf.Max(0, 0.01f * (20 - cont.rbody.GetComponent<Rigidbody>().velocity.magnitude)));
			}
		}
		if (cont.FGround && cont.RGround)
		{
			cont.WheelF.steerAngle = Mathf.MoveTowards(cont.WheelF.steerAngle, angleS + 15 * Input.GetAxis("Horizontal"), 2);
		}
	}

}

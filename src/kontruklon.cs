using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class kontruklon : MonoBehaviour
{
	
	
	private ControllerStates cont;
	
	public float tiltAngle;
	
	public float recomSpeed;
	
	public float steerAngle;
	
	public float speedTilt;
	
	public bool end;
	
	public kontruklon()
	{
	}
	
	public virtual void Start()
	{
		cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	public virtual void FixedUpdate()
	{
		if (cont.trigger == 11)
		{
			AngularTilt();
		}
		else if (!cont.FGround && !end && cont.currentLine == 2)
		{
			Back();
		}
	}
	
	public virtual void AngularTilt()
	{
		cont.steer = Mathf.MoveTowards(cont.steer, steerAngle, 2 * speedTilt);
		// Only z changes. MoveTowardsAngle takes the short way round, so moving from 350 toward 10
		// passes through 0.
		cont.rbody.transform.localEulerAngles = new Vector3(cont.rbody.transform.localRotation.eulerAngles.x, cont.rbody.transform.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(cont.rbody.transform.localRotation.eulerAngles.z, tiltAngle, speedTilt));
	}
	
	public virtual void Back()
	{
		cont.steer = Mathf.MoveTowards(cont.steer, 0, speedTilt);
		// The roll returns at 1 degree per step, whatever speedTilt is.
		cont.rbody.transform.localEulerAngles = new Vector3(cont.rbody.transform.localRotation.eulerAngles.x, cont.rbody.transform.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(cont.rbody.transform.localRotation.eulerAngles.z, 0, 1));
		// On level 2 after the first jump the heading is also turned toward a fixed yaw; end
		// latches once it rounds to 239, as the target does, which stops further Back calls.
		if (cont.currentLevel == 2 && cont.tr.firstJump)
		{
			cont.rbody.transform.localEulerAngles = new Vector3(cont.rbody.transform.localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(cont.rbody.transform.localRotation.eulerAngles.y, 238.9933f, 1), cont.rbody.transform.localRotation.eulerAngles.z);
			if (Mathf.RoundToInt(cont.rbody.transform.localRotation.eulerAngles.y) == 239)
			{
				end = true;
			}
		}
	}

}

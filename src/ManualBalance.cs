/*
 * Drives two balance tricks on the bike body: a manual that pivots around the rear wheel and a
 * nose manual that pivots around the front wheel. Update runs each routine every frame while its
 * state on the shared ControllerStates is nonzero. State 1 waits until the pelvis IK position
 * weight reaches 0.5. After that, each routine lifts the bike and then holds it with a random
 * wobble. Both routines share speed, iManual, difAngle and difAngleManual.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[System.Serializable]
public class ManualBalance : MonoBehaviour
{
    public ControllerStates cont;
	private float startPos=39.392f;
	public float speed;
	
	private bool a;	
	private int i;
	public int difAngleManual;
	public int difAngle;
	public int iManual;
	public virtual void  Start ()
{
cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
}

public virtual void  Update ()
{
if(cont.manualState != 0)
Manual();
if(cont.noseManualState != 0)
NoseManual();
}

public virtual void  Manual ()
{
if(cont.manualState == 1 && cont.tr.IK2.solvers.pelvis.positionWeight < 0.5)
cont.manualState = 1;
else
{
	if(cont.rbody.localRotation.eulerAngles.x > 340 || cont.rbody.localRotation.eulerAngles.x < 10)
	{
	cont.manualState = 2;
	// speed eases toward 10 at 9 units per second, so the lift ramps up. For example, with speed 0
	// and deltaTime 0.02, speed becomes 0.18 and the bike turns -0.18*90*0.02 = -0.324 degrees
	// about the rear wheel.
	speed = Mathf.MoveTowards(speed,10,9*Time.deltaTime);
	cont.rbody.transform.RotateAround(cont.WheelR.transform.position, Vector3.right, (-speed)*(90)*Time.deltaTime);
	
	}
	else
	{
		cont.tr.manual1.pelvis.localRotation = Quaternion.Lerp(cont.tr.manual1.pelvis.localRotation,Quaternion.Euler(difAngleManual,cont.tr.manual1.pelvis.localRotation.eulerAngles.y,cont.tr.manual1.pelvis.localRotation.eulerAngles.z),0.1f);
		iManual ++;
	// Every 11 frames a new integer target from -35 to -1 is drawn, and difAngle becomes old minus
	// new. For example, going from -10 to -30 gives 20, which rotates the bike at 20/2 = 10
	// degrees per second (integer division).
	if(iManual > 10)
	{
	difAngle = difAngleManual;
	difAngleManual = Random.Range(-35,0);
	difAngle -= difAngleManual;
	iManual = 0;
	}
	cont.rbody.transform.RotateAround(cont.WheelR.transform.position, Vector3.right,(difAngle/2)*Time.deltaTime);
	// The manual ends only when x is released, the stick is above -0.9, and the recorded frame's
	// pitch is within 30 degrees of level.
	if(Input.GetKey("x")==false && cont.L.JoystickPosition.y > -0.9)
	if(cont.Parse.result[cont.currentFrame].bikeRot.x<=30 || cont.Parse.result[cont.currentFrame].bikeRot.x>=350)
	cont.manualState = 0;
	
	}
	
	
}
}

public virtual void  NoseManual ()
{

if(cont.noseManualState == 1 && cont.tr.IK2.solvers.pelvis.positionWeight < 0.5)
cont.noseManualState = 1;
else
{
// Checking speed != 11 keeps the lift phase from restarting once the balance branch has set speed
// to 11; the balance branch clears it when the nose manual ends.
if(cont.rbody.rotation.eulerAngles.x > 340 && speed != 11 || cont.rbody.rotation.eulerAngles.x < 40 && speed != 11)
{
cont.noseManualState = 2;
speed = Mathf.MoveTowards(speed,10,9*Time.deltaTime);
// The front-wheel pivot uses a positive angle at speed*60 degrees per second, which is the
// opposite direction to the manual's lift.
cont.rbody.transform.RotateAround(cont.WheelF.transform.position, Vector3.right, (speed)*(60)*Time.deltaTime);
if(Input.GetKey("z")==false && cont.L.JoystickPosition.y < 0.9)
cont.noseManualState = 0;	
}
else
{
	speed = 11;
	cont.tr.nosemanual1.pelvis.localRotation = Quaternion.Lerp(cont.tr.nosemanual1.pelvis.localRotation,Quaternion.Euler(difAngleManual,cont.tr.nosemanual1.pelvis.localRotation.eulerAngles.y,cont.tr.nosemanual1.pelvis.localRotation.eulerAngles.z),0.1f);
	iManual ++;
	if(iManual > 10)
	{
	difAngle = difAngleManual;
	// Same 11-frame retargeting as the manual, but with a wider range of -90 to -1 and a slower
	// rotation of difAngle/5.
	difAngleManual = Random.Range(-90,0);
	difAngle -= difAngleManual;
	iManual = 0;
	}
	cont.rbody.transform.RotateAround(cont.WheelF.transform.position, Vector3.right,(difAngle/5)*Time.deltaTime);
	if(Input.GetKey("z")==false && cont.L.JoystickPosition.y < 0.9)
	{
	cont.noseManualState = 0;	
	// Resetting speed to 0 clears the 11 set in the balance branch, so the next nose manual starts
	// again from the lift phase.
	speed = 0;
	}
}
}
}
public virtual void Main() {}
}

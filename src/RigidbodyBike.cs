/*
 * Updates the bike's visuals and wheel settings. On start it gives the bike body its initial
 * velocity. Each frame it spins the wheel meshes and, outside Wrap mode, sets suspension travel
 * and steers the fork mesh while the front wheel is grounded. In Wrap mode, wheel spin comes from
 * the recorded frame's rpm instead of the live wheel colliders.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class RigidbodyBike : MonoBehaviour
{   
	public ControllerStates cont;
	public Transform WFmesh;
	public Transform WRmesh;
	public Transform fork;
	
	public Vector3 startVelocity;
	
	
	private float rot_z;
	
	
	public virtual void  Start (){
		cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
		cont.rbody.GetComponent<Rigidbody>().velocity = startVelocity;
	}
	
	public virtual void  Update (){
		// Tab switches between scene indexes 0 and 1: scene 1 loads 0, and any other scene loads
		// 1.
		if(Input.GetKeyDown(KeyCode.Tab)){
			if(Application.loadedLevel == 1)
			Application.LoadLevel(0);
			else
			Application.LoadLevel(1);
		}
		
		if(cont.START)
			rotateWheel();
			
		if(!cont.Wrap){
				SusDistance();
				
				if(cont.FGround){
				// The fork's local z angle is the wheel's steer angle plus twice the horizontal
				// axis. For example, 5 plus 2*0.5 gives 6 degrees.
				float steerAngle = cont.WheelF.steerAngle+2*Input.GetAxis("Horizontal");
		
				var forkRotation = fork.transform.localRotation;
				var forkEuler = forkRotation.eulerAngles;
				forkEuler.z = steerAngle;
				forkRotation.eulerAngles = forkEuler;
				fork.transform.localRotation = forkRotation;
				}
		}
		
		// While both wheels are off the ground during a run, the method returns early, so rot_z
		// keeps its last grounded value.
		if(!cont.FGround && !cont.RGround && cont.START)
		return;
		
		if(cont.RGround || cont.FGround)
		if(cont.num_spin != 10 && cont.num_spin != 11)
		rot_z = Input.acceleration.z;		

	}
	
	public virtual void SusDistance (){
		
		if(cont.trigger == 11)
		{	
		// A maximum step of 10 covers any realistic distance, so each call effectively snaps
		// travel to 0.1 while trigger is 11, and to 0.082 otherwise.
		cont.WheelF.suspensionDistance = Mathf.MoveTowards(cont.WheelF.suspensionDistance,0.1f,10);
		cont.WheelR.suspensionDistance = Mathf.MoveTowards(cont.WheelR.suspensionDistance,0.1f,10);
		}else
		{
		cont.WheelF.suspensionDistance = Mathf.MoveTowards(cont.WheelF.suspensionDistance,0.082f,10);
		cont.WheelR.suspensionDistance = Mathf.MoveTowards(cont.WheelR.suspensionDistance,0.082f,10);
		}
		
	}
	public virtual void  rotateWheel (){
	if(!cont.Wrap){
	// rpm*6 converts revolutions per minute to degrees per second (360/60). For example, 100 rpm
	// spins the mesh 600 degrees per second.
	WRmesh.transform.Rotate(0,0,cont.WheelR.rpm * 6 * Time.deltaTime);
	WFmesh.transform.Rotate(0,0,cont.WheelF.rpm * 6 * Time.deltaTime);
	}
	else
	{
	
	// Recorded rpm values are negated, so replayed wheels spin in the opposite sense to the live
	// formula.
	WRmesh.transform.Rotate(0,0,-cont.Parse.result[cont.currentFrame].WheelRrpm * 6 * Time.deltaTime);
	WFmesh.transform.Rotate(0,0,-cont.Parse.result[cont.currentFrame].WheelFrpm * 6 * Time.deltaTime);
	}
	}
		public virtual void Main() {}
}

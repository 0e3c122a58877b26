/*
 * Each started frame eases the head target toward a look point: lookAt[0] on trigger 1, lookAt[2]
 * with both wheels down, lookAt[1] airborne without spin, else back to its starting local
 * position. A missing lookAt entry fails its test and passes to the next case.
 */
using UnityEngine;
[System.Serializable]
public class LookJump : MonoBehaviour {
	
	private ControllerStates cont;
	public Transform def_head;
	private Vector3 defHeadPosition;
	public Trick bike;
	
	public void Start () {
		defHeadPosition=def_head.transform.localPosition;
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
		}

	public void Update () {
		if(cont.START){
			// For the lookAt[2] case, speedLookJump 0.5 at deltaTime 0.02 gives t 0.5; Lerp clamps
			// t at 1.
			if(cont.trigger==1 && cont.lookAt[0])def_head.transform.position=Vector3.Lerp(def_head.transform.position,cont.lookAt[0].transform.position,2.5f*Time.deltaTime);
			else if(cont.RGround && cont.FGround && cont.lookAt[2])def_head.transform.position=Vector3.Lerp(def_head.transform.position,cont.lookAt[2].transform.position,cont.speedLookJump*50*Time.deltaTime);
			else if (!cont.RGround && !cont.FGround && cont.num_spin==0 && cont.lookAt[1])def_head.transform.position=Vector3.Lerp(def_head.transform.position,cont.lookAt[1].transform.position,(cont.speedLookJump/3)*50*Time.deltaTime);
			else def_head.transform.localPosition=Vector3.Lerp(def_head.transform.localPosition,defHeadPosition,1.5f*Time.deltaTime);
		}
	}
}

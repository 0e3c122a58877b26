/*
 * Moves the rider's pelvis and spine bones each frame by bike state. Airborne after the first
 * jump, Update eases angle toward the bike's pitch and folds it into range; on the ground angle is
 * 0. PelvisJump then picks, in priority order, a target pair for trigger -1, cork, front or flip
 * spins, else DefPelvis's pitch-based pose; spin 14 leaves the bones alone.
 */
using UnityEngine;
[System.Serializable]
public class ManController : MonoBehaviour {
	
	private ControllerStates cont;
	public Transform pelvis;
	public Transform spine;
	public Transform[] vkat;
	public Transform[] jump;
	public Transform[] land;
	public Transform[] flip;
	public Transform[] front;
	public Transform[] flat;
	public Transform[] cork;
	public Transform[] bunny;
	private Vector3 defPelvis;
	private Vector3 defSpine;
	private int startPos;
	private float speed;
	private float rot_z;
	private float angleDif;
	public float angle;
	public float startPosY;
		
	public void Start () {
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
		defPelvis=pelvis.localPosition;
		defSpine=spine.localPosition;
		rot_z=Input.acceleration.z;
	}
	
	public void Update () {
		if(!(cont.FGround || cont.RGround) && cont.tr.firstJump){
			// MoveTowards is capped at deltaTime, so angle moves at most one degree per second.
			if(!(angleDif<=355) && !(cont.rbody.transform.localRotation.eulerAngles.x>=3))angle=Mathf.MoveTowards(angle,cont.rbody.transform.localRotation.eulerAngles.x+360-angleDif,Time.deltaTime);
			else angle=Mathf.MoveTowards(angle,cont.rbody.transform.localRotation.eulerAngles.x-angleDif,Time.deltaTime);
			if(!(angle>=0))angle=-angle;
			// Folding: a negative angle turns positive and one above 20 becomes 360 minus it, e.g.
			// 350 gives 10.
			if(!(angle<=20))angle=360-angle;
			}
		else{
			rot_z=Input.acceleration.z;
			angle=0;
			}
		PelvisJump();
		}
		
	public virtual void PelvisJump(){
		if(cont.trigger==-1 ){
			pelvis.position=Vector3.Slerp(pelvis.position,vkat[0].position,10*Time.deltaTime);
			spine.position=Vector3.Slerp(spine.position,vkat[1].position,10*Time.deltaTime);
			}
		else if(cont.num_spin == 15 && !(cont.angle_spin_h<=90) ){
			// Rate falls as distance_jump grows: distance 4 at deltaTime 0.02 gives
			// 0.01×6×100×0.02 = 0.12 for the pelvis, half for the spine; at 10 or more Slerp
			// clamps t to 0 and nothing moves. Front and flip lack the ×100, giving 0.0012.
			pelvis.position=Vector3.Slerp(pelvis.position,cork[0].position,0.01f*(10-cont.distance_jump)*100*Time.deltaTime);
			spine.position=Vector3.Slerp(spine.position,cork[1].position,0.005f*(10-cont.distance_jump)*100*Time.deltaTime);
		}
		else if(cont.num_spin == 15)DefPelvis(5);
		else if(cont.num_spin == 14){}
		else if(cont.num_spin == 11 || cont.num_spin == 110){
		pelvis.position=Vector3.Slerp(pelvis.position,front[0].position,0.01f*(10-cont.distance_jump)*Time.deltaTime);
		spine.position=Vector3.Slerp(spine.position,front[1].position,0.005f*(10-cont.distance_jump)*Time.deltaTime);
		}
		else if(cont.num_spin == 10 || cont.num_spin == 100){
		pelvis.position=Vector3.Slerp(pelvis.position,flip[0].position,0.01f*(10-cont.distance_jump)*Time.deltaTime);
		spine.position=Vector3.Slerp(spine.position,flip[1].position,0.005f*(10-cont.distance_jump)*Time.deltaTime);
		}
		else DefPelvis(1);
	}
	
	public virtual void DefPelvis(float speed){
		if(!(cont.rbody.localRotation.eulerAngles.x<=0) && !(cont.rbody.localRotation.eulerAngles.x>=75)){
				// eulerAngles.x lies in [0, 360): pitch between 0 and 75 adds x/220 to pelvis x,
				// e.g. 44 gives 0.2, while the spine returns to rest at rate 1.
				pelvis.localPosition=Vector3.Slerp(pelvis.localPosition,new Vector3(defPelvis.x + (cont.rbody.localRotation.eulerAngles.x/220),defPelvis.y,defPelvis.z),speed*Time.deltaTime);
				spine.transform.localPosition=Vector3.Slerp(spine.localPosition,new Vector3(defSpine.x,defSpine.y,defSpine.z),1*Time.deltaTime);
				}
		else if(!(cont.rbody.localRotation.eulerAngles.x<=180) && !(cont.rbody.localRotation.eulerAngles.x<=-55)){
					// Pitch above 180 uses d = 360 − x: x 330 gives d 30, pelvis x −0.15 and y
					// +0.1, spine x −0.1.
					pelvis.localPosition=Vector3.Slerp(pelvis.localPosition,new Vector3(defPelvis.x - ((360-cont.rbody.localRotation.eulerAngles.x)/200),defPelvis.y + ((360-cont.rbody.localRotation.eulerAngles.x)/300),defPelvis.z),speed*Time.deltaTime);
					spine.transform.localPosition=Vector3.Slerp(spine.localPosition,new Vector3(defSpine.x - ((360-cont.rbody.localRotation.eulerAngles.x)/300),defSpine.y,defSpine.z),speed*Time.deltaTime);
						}
		else spine.transform.localPosition=Vector3.Slerp(spine.localPosition,new Vector3(defSpine.x,defSpine.y,defSpine.z),1*Time.deltaTime);
		}
}

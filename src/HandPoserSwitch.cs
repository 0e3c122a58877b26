/*
 * Blends rider hand poses while airborne or before the start, choosing tobogann, tabletop, default
 * or open targets by trick number, and clears every poser's trick names otherwise. All four
 * TargetPosers share the same two HandPosers from Start, so the last one called in a frame sets
 * poseRoot and weight.
 */
using UnityEngine;
using RootMotion.FinalIK;

[System.Serializable]
public class HandPoserSwitch : MonoBehaviour {
	
	public ControllerStates cont;
	public HandPoser right;
	public HandPoser left;
	public TargetPoser def;
	public TargetPoser open;
	public TargetPoser tobogann;
	public TargetPoser tabletop;
		
	public void Start(){
		def.right=right;
		def.left=left;
		
		open.right=right;
		open.left=left;
		
		tobogann.right=right;
		tobogann.left=left;
		
		tabletop.right=right;
		tabletop.left=left;
		}
	
	public void Update () {
		if(!(cont.RGround && cont.START )){
			if(cont.tr.trick == 60 || cont.tr.trick == 50){
				if(cont.standLeg==1){
					def.L("def",5);
					tobogann.R("tobogann",1*cont.tr.tobogann.speed);
				}
				else{
					def.R("def",5);
					tobogann.L("tobogann",1*cont.tr.tobogann.speed);
				}
				}
			else if(cont.tr.trick == 10 || cont.tr.trick == 11){
				if(cont.standLeg==1)tabletop.R("tabletop",1*cont.tr.tabletop.speed);
				else tabletop.L("tabletop",1*cont.tr.tabletop.speed);
				}
			else if((cont.num_trick==0 && cont.tr.trick ==0 && cont.tr.def.IK.solvers.leftHand.IKPositionWeight > 0.7f) || (cont.tr.trick == 16 || cont.tr.trick == 14 || cont.tr.trick == 15 || (cont.tr.trick != 2 && cont.tr.trick != 3 && cont.tr.trick != 7  && cont.num_trick!=9 && cont.num_trick!=12 && !(cont.tr.def.IK.solvers.leftHand.IKPositionWeight <= 0.7f)))){
				def.R("def",3);
				def.L("def",3);
			}
			else{
				open.R("open",3);
				open.L("open",3);
			}
			}
		else{
			def.NullB();
			open.NullB();
			tobogann.NullB();
			tabletop.NullB();
		}
	}
}

[System.Serializable]
public class TargetPoser{
	public HandPoser right;
	public HandPoser left;
	public Transform rightTarget;
	public Transform leftTarget;
	public float speed;
	private int[] blendState=new int[2];
	private string[] trickNames=new string[]{"",""};
		
	public virtual void R (string nameTrick, float s){
		// A new trick name resets the blend, so the next call zeros weight and later calls ease it
		// to 1; s 3 at deltaTime 0.02 closes 6% of the gap per frame.
		if(trickNames[0]!=nameTrick && blendState[0]==1)blendState[0]=0;
		trickNames[0]=nameTrick;
		if(blendState[0]==0){
			right.weight=0;
			blendState[0]=1;
		}
		else{
			right.poseRoot=rightTarget;
			right.weight=Mathf.Lerp(right.weight,1,s*Time.deltaTime);
		}
	}
	
	public virtual void L (string nameTrick, float s){
		if(trickNames[1]!=nameTrick && blendState[1]==1)blendState[1]=0;
		trickNames[1]=nameTrick;
		if(blendState[1]==0){
			left.weight=0;
			blendState[1]=1;
		}
		else{
			left.poseRoot=leftTarget;
			left.weight=Mathf.Lerp(left.weight,1,s*Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Clearing the names forces the next R or L to restart the blend from weight 0.
	/// </summary>
	public virtual void NullB(){
			trickNames[0]="";
			trickNames[1]="";
		}
}

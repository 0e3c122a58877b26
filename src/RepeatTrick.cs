/*
 * Rewinds a recorded run for playback. It zeroes the shared frame and trigger counters, hides the
 * score texts, the energy object and the input controls, and fills the energy. It then places the
 * camera and bike at the recorded pose of frame 0 and sets GOBRepeat.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class RepeatTrick : MonoBehaviour
{
	private ControllerStates cont;
	public GameObject typeControl;
	
	public virtual void  Start (){
		cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	public virtual void  PlayRepeat (){
		cont.FixedFrame = 0;
		cont.currentFrame = 0;
		cont.trigger = 0;
		cont.GOBStartFrame = 0;
		
		Score score = (Score)cont.gameObject.GetComponent("Score");
		score.scre.transform.gameObject.SetActive(false);
		score.text.transform.gameObject.SetActive(false);
		score.comboText.transform.gameObject.SetActive(false);
		
		// GameObject.Find returns only active objects, so this finds Energy only while it is still
		// shown.
		GameObject energy = GameObject.Find("Energy");
		energy.SetActive(false);
		cont.E.difEnergy = 100;
		cont.START = false;
		// currentFrame was zeroed above, so the camera and bike poses come from the first element
		// of the Parse arrays, which must not be empty.
		cont.camView.position = cont.Parse.resultCam[cont.currentFrame].pos;
		cont.camView.rotation = Quaternion.Euler(cont.Parse.resultCam[cont.currentFrame].rot.x, cont.Parse.resultCam[cont.currentFrame].rot.y, cont.Parse.resultCam[cont.currentFrame].rot.z);
		cont.rbody.transform.rotation = Quaternion.Euler(cont.Parse.result[cont.currentFrame].bikeRot.x, cont.Parse.result[cont.currentFrame].bikeRot.y, cont.Parse.result[cont.currentFrame].bikeRot.z);
		cont.rbody.transform.position = cont.Parse.result[cont.currentFrame].bikePos;
		cont.START = true;
		cont.pause = false;
		cont.R.gameObject.SetActive(false);
		cont.L.gameObject.SetActive(false);
		typeControl.SetActive(false);
		cont.dead.enabled = false;
		cont.GOBRepeat = true;
		
	}
    public virtual void Main() {}
}

/*
 * On any trigger entry, replays the bike source's clip held by the ControllerStates found on the
 * object tagged GUI.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System;

[Serializable]
public class AudioTrigger : MonoBehaviour {
	private ControllerStates cont;
	
	public void  Start (){
		cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	public void OnTriggerEnter (Collider bike){
		if(cont.audiocont.bikeSource != null)
			cont.audiocont.bikeSource.PlayOneShot(cont.audiocont.bikeSource.clip, 1);
	}
}

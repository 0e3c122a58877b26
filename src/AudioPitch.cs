/*
 * Ties the pitch of the attached AudioSource to Time.timeScale in the Crane scene, so slowed time
 * also slows the sound.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioPitch : MonoBehaviour {
	private AudioSource audi;
	
	public void  Start (){
		audi = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
	}
	
	public void  Update (){
		if (Application.loadedLevelName == "Crane")
			audi.pitch = Time.timeScale;
	}
}

/*
 * Plays the menu click clip once, and only when the BGMusic preference is 1.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioMenu : MonoBehaviour {
	public AudioSource source;
	public AudioClip track;
	
	public void PlayClickSound (){
		if (PlayerPrefs.GetInt("BGMusic") == 1){
			source.PlayOneShot(track, 1);
		}
	}
}

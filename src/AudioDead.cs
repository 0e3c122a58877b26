/*
 * Plays one randomly chosen death clip, but only while the BGMusic preference is 1.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System;

[Serializable]
public class AudioDead : MonoBehaviour {
	public AudioSource source;
	public AudioClip[] tracks;
	
	public void PlayDeadSound (){
		if (PlayerPrefs.GetInt("BGMusic") == 1){
			var random = UnityEngine.Random.Range(0, tracks.Length);
			source.PlayOneShot(tracks[random], 1);	
		}
	}
}

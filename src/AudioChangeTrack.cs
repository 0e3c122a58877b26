/*
 * Keeps music playing by starting a random clip whenever the attached AudioSource falls silent.
 * The last index is stored in PlayerPrefs under NumTrack, and each new pick is redrawn until it
 * differs from that stored index.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AudioChangeTrack : MonoBehaviour {
	public AudioClip[] track;
	private AudioSource music;
	
	public void  Start (){
		music = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
	}
	
	public void  Update (){
		if (!music.isPlaying)
			music.PlayOneShot(track[GenerateNumTrack()], 1);
	}
	
	public int GenerateNumTrack (){
		if (!PlayerPrefs.HasKey("NumTrack"))
			PlayerPrefs.SetInt("NumTrack", 0);
		var trackIndex = UnityEngine.Random.Range(0, track.Length);
		
		while (trackIndex == PlayerPrefs.GetInt("NumTrack")){
			trackIndex = UnityEngine.Random.Range(0, track.Length);
		}	
		Debug.Log("Sound: " + trackIndex);
		PlayerPrefs.SetInt("NumTrack", trackIndex);
		
		return trackIndex;
	}
}

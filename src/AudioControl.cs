/*
 * Chooses background and bike audio for each scene from the BGMusic preference and the scene
 * index. It switches all sound on or off through the BGMusic and Music preferences, and pauses or
 * resumes the bike sound.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioControl : MonoBehaviour {
	public AudioSource backgroundSource;
	public AudioSource bikeSource;
	public AudioClip[] bgClips;
	public AudioClip[] bikeClips;
	public GameObject MusicPrefab;
	
	public void  Start (){
		// Scenes 0, 1 and 4 get no level audio, so both sources are destroyed there, just as when
		// BGMusic is 0.
		if (PlayerPrefs.GetInt("BGMusic") == 0 || Application.loadedLevel < 2 || Application.loadedLevel == 4){
			if(backgroundSource != null){
				Destroy(backgroundSource.gameObject);
				Destroy(bikeSource.gameObject);
			}
		}
		else if (PlayerPrefs.GetInt("BGMusic") == 0 && Application.loadedLevel > 1){
			AudioListener.volume = 0;
		}else{
			// The clip arrays start at scene 2, so scene 3 uses element 1.
			backgroundSource.clip = bgClips[Application.loadedLevel - 2];
			bikeSource.clip = bikeClips[Application.loadedLevel - 2];
			backgroundSource.PlayOneShot(backgroundSource.clip, 1);
			AudioListener.volume = 1;
		}
	}
	
	public void CheckAllSound (bool soundOn){
		if (soundOn){
			PlayerPrefs.SetInt("BGMusic", 1);
			PlayerPrefs.SetInt("Music", 1);
			Instantiate<GameObject>(MusicPrefab);
		}
		else{
			PlayerPrefs.SetInt("BGMusic", 0);	
			PlayerPrefs.SetInt("Music", 0);
			var music = GameObject.FindWithTag("Music");
			Destroy(music);
		}
	}
	
	public void PauseBikeSound (){
		if (PlayerPrefs.GetInt("BGMusic") == 1 && bikeSource != null){
			if (bikeSource.isPlaying)
				bikeSource.Pause();
			else
				bikeSource.UnPause();
		}
	}
}

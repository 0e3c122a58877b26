/*
 * Keeps its object across scene loads when the Music preference is 1.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioDontDestroy : MonoBehaviour {
	
	public void  Start (){
		if (PlayerPrefs.GetInt("Music") == 1){
			DontDestroyOnLoad(gameObject);
			Debug.Log("not destroy");
		}
	}
}

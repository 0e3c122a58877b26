/*
 * Deactivates every listed object once, after the given number of seconds. Setting time to -1
 * marks the timer done and stops the counting.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class CloseTimer : MonoBehaviour {
	private float interval = 0f;
	public float time = 0f;
	public GameObject[] objectForClose;
	
	public void  Update (){
		if (interval >= time && time != -1){
			for (var i = 0; i < objectForClose.Length; i++)
				objectForClose[i].SetActive(false);
			time = -1;
		}
		else if(time != -1)
			interval += Time.deltaTime;
	}
}

/*
 * Shows one of two helmet models from the TypeHelmet preference: 1 shows the helmet and any other
 * value shows the fullface. Update rechecks this every frame, so a change made elsewhere is
 * applied.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeHelmet : MonoBehaviour {
	public GameObject helmet;
	public GameObject fullface;
	
	public void  Start (){
		ChangeModels();
	}
	
	public void  Update (){
		if (helmet.active && PlayerPrefs.GetInt("TypeHelmet") == 2 || fullface.active && PlayerPrefs.GetInt("TypeHelmet") == 1){
			ChangeModels();
		}
	}
	
	public void ChangeModels (){
		if (PlayerPrefs.GetInt("TypeHelmet") == 1){
			helmet.SetActive(true);
			fullface.SetActive(false);
		}
		else{
			helmet.SetActive(false);
			fullface.SetActive(true);
		}
	}
	
	/// <summary>
	/// Toggles between 1 and 2 and applies the result at once.
	/// </summary>
	public void ChangeType (){
		if (PlayerPrefs.GetInt("TypeHelmet") == 1)
			PlayerPrefs.SetInt("TypeHelmet", 2);
		else
			PlayerPrefs.SetInt("TypeHelmet", 1);
		ChangeModels();
	}
}

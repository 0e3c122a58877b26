/*
 * Loads the scene stored in LevelForLoad in the background while animating a bar and a logo fill.
 * The scene activates only after a short final fill, and Escape loads scene 1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class splash : MonoBehaviour {
	public Text progres;
	private AsyncOperation async;
	public Image logoFill;
	public Image progressLine;
	private float difProgress = 90;
			
	public void  Start (){
		Load();
		async.allowSceneActivation = false;
	}
	
	public void  Update (){
		// From 0.9 on, difProgress moves from 90 toward 100 at 5 per second, so activation comes
		// about 1.8 seconds later.
		if (progressLine.fillAmount >= 0.9f){
			difProgress = Mathf.MoveTowards(difProgress, 100, 5*Time.deltaTime);
			Fill(difProgress/100 + 0.1f);

			if (difProgress > 99)
				async.allowSceneActivation = true;
		}else{
			Fill(Mathf.MoveTowards(progressLine.fillAmount, async.progress, 5*Time.deltaTime));
		}
		progres.text = (Mathf.RoundToInt(progressLine.fillAmount * 100) + "");
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(1);
	}
	
	public void Fill (float val){
		progressLine.fillAmount = val;
		// The logo maps bar values 0.07 to 0.93 onto 0 to 1; a bar value of 0.5 gives 0.43 / 0.86
		// = 0.5.
		if(val > 0.07f)
			logoFill.fillAmount = (val - 0.07f) / 0.86f;
	}
	
	public void Load (){
		int level = PlayerPrefs.GetInt("LevelForLoad");
		Debug.Log("Load Level: " + level);
		
		if (level > 1){
			async = Application.LoadLevelAsync(level);
			PlayerPrefs.SetInt("LevelForLoad", 0);
		}
		else{
			async = Application.LoadLevelAsync(1);
		}
	}
}

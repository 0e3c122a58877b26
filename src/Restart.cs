/*
 * Handles restarting, leaving and resuming a level. Start spawns a trigger prefab chosen by scene
 * name and counts a played game. ShowAd starts a rewarded ad; Update then waits for the ad to set
 * stateAd and runs SeconChanseTrain. SeconChanseTrain saves the run's score, frame, energy,
 * missions and recorded trick data to PlayerPrefs, then reloads through the load prefab.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class Restart : MonoBehaviour
{
	public GameObject prefabLoad;	
	public GameObject[] prefabTrigger;
	public Damage dmg;
	private GameObject trig;
	public ControllerStates cont;
	private bool startShowAd;
	public UnityAds ad;
	
	public virtual void  Start (){
		// Each scene name maps to a fixed index of prefabTrigger, so the array order must match.
		// Any other scene leaves trig unset.
		if(Application.loadedLevelName == "ViennaAirKing"){
			trig = Instantiate(prefabTrigger[1]);	
		}
		else if(Application.loadedLevelName == "City"){
			trig = Instantiate(prefabTrigger[0]);	
		}
		else if(Application.loadedLevelName == "UN3"){
			trig = Instantiate(prefabTrigger[2]);	
		}
		else if(Application.loadedLevelName == "Crane"){
			trig = Instantiate(prefabTrigger[3]);	
		}
		else if(Application.loadedLevelName == "Port"){
			trig = Instantiate(prefabTrigger[4]);	
		}
		else if(Application.loadedLevelName == "Port_2"){
			trig = Instantiate(prefabTrigger[5]);	
		}
		// ResetDeath is set to 1 by SeconChanseTrain, so a resumed run is not counted as another
		// game played.
		if(PlayerPrefs.GetInt("ResetDeath")!=1){
			Stats.gamePlayed++;
			Stats.updateConfig();	
		}
	}
	public virtual void  RestartLevel (){
		// With strength 1 or less the player is sent back to the menu instead of reloading.
		if(Player.GetCurrentStrength() > 1){
		Destroy(trig);
		dmg.UpdateDamage();		
		Instantiate(prefabLoad);		
		Destroy(gameObject);
		}
		else
		BackInMenu();
	}
	
	public virtual void  BackInMenu (){
		dmg.UpdateDamage();		
		PlayerPrefs.SetInt("LevelForLoad",1);
		Application.LoadLevel("splash");
	}
	public virtual void  ReloadLevel (){
	Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void Update()
	{
		// Both flags are cleared after one use, so a single ad grants only one second chance.
		if(startShowAd && ad.stateAd){
		SeconChanseTrain();
		startShowAd = false;
		ad.stateAd = false;
		}
		
	}
	
	public virtual void  ShowAd ()
	{
	ad.ShowRewardedAd();
	startShowAd = true;
	}
	public virtual void  SeconChanseTrain ()
	{
		
		
		
		Destroy(trig);	
		Score score = (Score)cont.gameObject.GetComponent("Score");
		
		
		PlayerPrefs.SetInt("PrevioseScore",(int)score.curScore);
		PlayerPrefs.SetInt("PrevioseBestScore",(int)score.bestScore);
		PlayerPrefs.SetInt("PrevioseFrame",cont.currentFrame);
		PlayerPrefs.SetInt("ResetDeath",1);
		
		
		// Both strings start with "0" for frame 0 and then append frames 1 onward, pipe-separated.
		// For example, three trick entries give "0|a|b". GOBJPosData is read at the same indexes,
		// so it must be at least as long as GOBTrickData.
		string pos = "0";
		string tricks = "0";
		for(int frameSave = 1; frameSave < cont.GOBTrickData.Length; frameSave ++)
		{
		pos += "|"+cont.GOBJPosData[frameSave];
		tricks += "|"+cont.GOBTrickData[frameSave];
		}
		
		
		
		string stateMission = String.Empty;
		
		// One character per mission, "1" if completed in this game, so the string length equals
		// the number of current missions.
		for(int countMission = 0; countMission < score.mission.curMission.Length; countMission ++)
		{
			if(score.completedOnGame[countMission])
			stateMission +="1";
			else
			stateMission +="0";
		}
		
		
		PlayerPrefs.SetString("PrevCompletedMission",stateMission);
		PlayerPrefs.SetString("RepeatTrick",tricks);	
		PlayerPrefs.SetString("RepeatJoyPos",pos);	
		PlayerPrefs.SetInt("PrevioseEnergy",(int)cont.E.difEnergy);	
		PlayerPrefs.SetInt("PrevioseStartEnergy",cont.E.startEnergy);
		
		dmg.UpdateDamage();		
		Instantiate(prefabLoad);		
		Destroy(gameObject);
	}
	
public virtual void Main() {}
}

/*
 * Shows progress toward the next rating, along with the current level's picture and name. Play
 * sets the level PlayerPrefs and loads the splash scene if lowEnergy.Check passes.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;

[Serializable]
public class UITrainig : MonoBehaviour 
{
	public MissionOnLevel 	script;
	public Text 			procent;
	public Image 			progress;
	public Text 			countCompletedMission;
	public Sprite[]			medals;
	public Image[]			missionImage;

	[Space(10)]
	public Sprite[]			levelSpites;
	public Image			levelRect;
	public UIBikeDontReady	lowEnergy;

	public virtual void Start()
	{
		// Subtracts the missions counted for earlier ratings; a negative result falls back to the
		// raw total. The count needed is 2·raiting + 1, so raiting 2 needs 5. With 7 missions, 7 −
		// 3 = 4 shows as 4/5 and 80%.
		float 	val 	= Player.completedMission - (3 + (Player.raiting - 2)) * (Player.raiting - 1);

		if (val < 0)
			val = Player.completedMission;

		countCompletedMission.text 	= val+"/"+(int)(3 + 2 * Player.raiting - 2);
		procent.text 				= Mathf.RoundToInt(val / (3 + 2 * Player.raiting - 2) * 100)+"%";
		progress.fillAmount 		= val/(3 + 2 * Player.raiting - 2);

		ImageMedal();

		if (levelRect != null)
			ChangeLevel();
	}

	public virtual void ImageMedal()
	{

	}
	
	public virtual void Play()
	{
		if (lowEnergy.Check()){
			PlayerPrefs.SetInt("GOBPlay", 0);
			// Loads level CurrentLevel + 2 through the splash scene after clearing the contest
			// IDs.
			PlayerPrefs.SetInt("LevelForLoad",PlayerPrefs.GetInt("CurrentLevel")+2);
			PlayerPrefs.DeleteKey("IContestID");
			PlayerPrefs.DeleteKey("ContestID");
			PlayerPrefs.SetInt("ResetDeath", 0);
			Application.LoadLevelAsync("splash");
		}
	}

	public virtual void ChangeLevel()
	{
		levelRect.sprite        = levelSpites[PlayerPrefs.GetInt("CurrentLevel")];
		Text levelName 			= (Text)levelRect.transform.GetChild(0).GetComponent(typeof(Text));

		string name 			= null;

		// Only levels 0 to 3 have names; any other value leaves name null.
		switch (PlayerPrefs.GetInt("CurrentLevel"))
		{
			case 0 : name = "New York"; 	break;
			case 1 : name = "Crane"; 		break;
			case 2 : name = "Port District"; 	break;
			case 3 : name = "Port 2"; 		break;
		}

		Debug.Log(name + PlayerPrefs.GetInt("CurrentLevel"));
		levelName.text = name;
	}
	
}

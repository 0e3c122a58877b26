/*
 * itemSet cycles one option through countValue values and shows its label in Russian when
 * "Launguage" is 0, otherwise in English. Settings loads three options from PlayerPrefs on enable.
 * On disable it saves them, reports the language to the server, applies the quality level, and
 * toggles the localization and canvas objects off and on. DeleteData resets saved progress to
 * starting values and reloads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class itemSet
{
   
    public Text textBox;
    public int curValue=0;
    public int countValue=1;
    public string[] nameValueRussian;
    public string[] nameValueEnglish;

    public virtual void NextValue(){
	curValue++;
	// Wraps forward: with countValue 3, value 2 goes to 0.
	if(curValue==countValue)
	    curValue=0;
	Name(curValue);
	}

    public virtual void PrevValue(){
	curValue--;
	// Wraps backward: from 0 it goes to countValue-1.
	if(curValue<0)
	    curValue=countValue-1;
	Name(curValue);
	}

    public virtual void ChangeObject(int value){
	curValue=value;
	Name(curValue);
	}

    public virtual void Name(int cur){
	if(PlayerPrefs.GetInt("Launguage")==0)
	   textBox.text=nameValueRussian[cur];
	else
	   textBox.text=nameValueEnglish[cur];
	}
    
	}
[System.Serializable]
public class Settings : MonoBehaviour
{
	public itemSet[] items;
	public Localization localization;
	public GameObject canvas;


    public virtual void OnEnable(){
	items[0].ChangeObject(PlayerPrefs.GetInt("Launguage"));
	items[1].ChangeObject(PlayerPrefs.GetInt("Quallity"));
	items[2].ChangeObject(PlayerPrefs.GetInt("GameControllers"));
    }

     public virtual void OnDisable(){
   	PlayerPrefs.SetInt("Launguage",items[0].curValue);
        PlayerPrefs.SetInt("Quallity",items[1].curValue);
	PlayerPrefs.SetInt("GameControllers",items[2].curValue);
	// Turning it off and on again runs the OnEnable handlers beneath it, so texts pick up the new
	// language.
	localization.gameObject.SetActive(false);
	localization.gameObject.SetActive(true);
	if(items[0].curValue==0)
	    Server.updateValue("language","ru");
	else
	    Server.updateValue("language","en");
	// Option indices 0, 1 and 2 map to quality levels 0, 2 and 4; any other value leaves quality
	// unchanged.
	switch(items[1].curValue){
	case 0 :
	 QualitySettings.SetQualityLevel(0,false);
	break;
	case 1:
	 QualitySettings.SetQualityLevel(2,false);
	break;
	case 2:
	 QualitySettings.SetQualityLevel(4,false);
	break;
	default:
	break;
	}
	canvas.SetActive(false);
	 canvas.SetActive(true);
    }

    public virtual void NextObject(int num){
     items[num].NextValue();
    }

    
    
    public virtual void PrevObject(int num){
     items[num].PrevValue();
    }

    public virtual void DeleteData(){
    Server.updateValue("cash","15000");
    Server.updateValue("gold","3");
    PlayerPrefs.SetInt("Tutor",2);
    Server.updateValue("articles","61|51");
    Server.updateValue("scoreOnLevelMission","400");
    Server.updateValue("bestScoreMission","100");
    Server.updateValue("countMission","0");
    // The local values match what was just sent to the server.
    Player.cash=15000;
    Player.gold=3;
    // setStringBArticle writes by position and kept the articles bought past the first two: cleared first.
    Player.bArticle.Clear();
    Player.setStringBArticle("61|51");
    Player.completedMission=0;
    // All seven bikes (BIKE_7 too, as Player and FirstSplash keep it); p<7 left bike 7 worn.
    for(int p=1;p<8;p++)
	PlayerPrefs.SetString("BIKE_"+p,Crypt.Encrypt("100"));
    Player.scoreUpdate=0;
    Player.buyItemByCash(0);
    Application.LoadLevel(1);
    }
}

using UnityEngine;
using UnityEngine.UI;
using System;


[Serializable]
public class UIDailyBonus : MonoBehaviour{
public prize[] bonus;
public GameObject[] completeDay;
public GameObject[] daysObject;
public Text[] textDays;
public int curDays;
// Use this for initialization
public UIDailyBonus() {
curDays = 1;
}//end public 

public virtual void Start () {

   DateTime now= DateTime.Now;
	
Debug.Log("Delta Time for start Pc "+(Environment.TickCount/1000 - PlayerPrefs.GetInt("DayilyLastUpTime")));

// Skips the bonus when it was already given on this day of the month, or when less than 12 hours
// (43200 s) have passed on the uptime clock since the last one. The clock checks need a saved
// uptime, the uptime to have grown since that save and to be over one hour.
if(PlayerPrefs.GetInt("DayilyLastDay") == now.Day || 
   PlayerPrefs.HasKey("DayilyLastUpTime") && 
   Environment.TickCount/1000 - PlayerPrefs.GetInt("DayilyLastUpTime") <= 43200 && 
   Environment.TickCount/1000 > PlayerPrefs.GetInt("DayilyLastUpTime") && 
   Environment.TickCount/1000 > 3600)
 {

   Destroy(gameObject);
    }else
    { 
    // The streak resets to day 1 unless the last claim was on the previous day number. Day numbers
    // wrap at the month's end, so the 31st followed by the 1st also resets.
    if(PlayerPrefs.GetInt("DayilyLastDay")+1 != now.Day || !PlayerPrefs.HasKey("DayBonus"))
    PlayerPrefs.SetInt("DayBonus",1);

    PlayerPrefs.SetInt("DayilyLastDay",now.Day);
    PlayerPrefs.SetInt("DayilyLastUpTime",Environment.TickCount/1000);
    curDays = PlayerPrefs.GetInt("DayBonus");
    // The streak cycles 1 to 5 and then starts again at 1.
    if(curDays != 5)PlayerPrefs.SetInt("DayBonus",curDays+1); else PlayerPrefs.SetInt("DayBonus",1);
 
      // Marks all days up to and including today, so completeDay and textDays need at least five
      // entries.
      for(int i = 0; i < curDays; i++)
      {

          completeDay[i].SetActive(true);
          textDays[i].color = new Color32(128,236,236,255);

        }//end for


     // Type 0 is cash only, type 1 is gold only, type 2 is both.
     int bonusType = bonus[curDays-1].type;

	if(bonusType == 0)
         { 
             daysObject[0].SetActive(true);
             Text valueText = (Text)daysObject[0].transform.GetChild(0).GetComponent(typeof(Text));
             valueText.text = ""+bonus[curDays-1].cash;

         }else if(bonusType == 1)
         {
            daysObject[1].SetActive(true);
            Text valueText = (Text)daysObject[1].transform.GetChild(0).GetComponent(typeof(Text));
             valueText.text = ""+bonus[curDays-1].gold;

         }else if(bonusType == 2)
         {
             daysObject[2].SetActive(true);
             Text valueText = (Text)daysObject[2].transform.GetChild(0).GetComponent(typeof(Text));
             valueText.text = ""+bonus[curDays-1].gold;
             Text cashText = (Text)daysObject[2].transform.GetChild(1).GetComponent(typeof(Text));
             cashText.text = ""+bonus[curDays-1].cash;

         }//end if else


          // The bonus is credited by spending a negative amount.
          Player.buyItemByCash(-(bonus[curDays-1].cash));
    	    Player.buyItemByGold(-(bonus[curDays-1].gold)); 
     
    }//end if

}//end start

}//end

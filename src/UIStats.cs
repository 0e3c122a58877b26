/*
 * UpdateValue copies the play statistics from Stats into the txt labels as text. Each value has a
 * fixed index, so txt needs at least eight entries.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;

[Serializable]
public class UIStats : MonoBehaviour 
{
	public Text[] 	txt;

	public virtual void UpdateValue()
	{
		// timePlayed is in seconds, shown in whole hours and minutes: 5400 shows "1 h 30 m".
		txt[0].text = "" + (int)(Stats.timePlayed/60/60) + " h " + (int)(Stats.timePlayed/60%60) + " m";
		txt[1].text = "" + Stats.gamePlayed;
		txt[2].text = "" + Stats.crash;
		txt[3].text = "" + Stats.spendCash;
		txt[4].text = "" + Stats.spendGold;
		txt[5].text = "" + Stats.damageBike;
		// Index 7 receives the average best score and index 6 the average level score.
		txt[7].text = "" + Stats.GetAvaregeBestScore();
		txt[6].text = "" + Stats.GetAvaregeLevelScore();
	}

}

/*
 * Static bot-game state, kept across scene loads, that GOB.getInfo copies seat by seat when the
 * bot is enabled; currentTrick is "NULL" or trick numbers joined by "|".
 */
using System;
using UnityEngine;

[System.Serializable]
public class BOT : MonoBehaviour
{
	
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array players = new UnityScript.Lang.Array();
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array logins = new UnityScript.Lang.Array();
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array scores = new UnityScript.Lang.Array(new object[]{0, 0});
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array agree = new UnityScript.Lang.Array();
	
	[System.NonSerialized]
	public static int countResult;
	
	[System.NonSerialized]
	public static int run;
	
	[System.NonSerialized]
	public static string currentTrick;
}

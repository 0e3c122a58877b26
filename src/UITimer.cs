/*
 * Counts a duration down in hour, minute and second labels and records its start in PlayerPrefs.
 * startTimer keys the record by the selected bike, and startTimerType keys it by type. When
 * interval runs out, Update finishes the timer of that kind, which deletes its keys. Nothing
 * counts until one of the start methods runs or active is set.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;

[Serializable]
public class UITimer : MonoBehaviour 
{
	public int 		type;
	public double 	interval;
	public bool 	isEnd;
	public bool 	active;
	public int 		id;
	
	public Text 	H;
	public Text 	M;
	public Text 	S;
	
	
	public virtual void Start()
	{

	}
	
	public virtual void startTimer(int value)
	{
		interval = value;
		active   = true;
		isEnd    = false;

		int bike = PlayerPrefs.GetInt("Bike");

		PlayerPrefs.SetInt("timer_"+bike+"_interval", value);
		// The start is stored as seconds of system uptime taken from TickCount, not as wall-clock
		// time.
		PlayerPrefs.SetInt("timer_"+bike+"_start", getUpTime());
	}
	
	public virtual void startTimerType(int value)
	{
		interval = value;
		active   = true;
		isEnd    = false;
		
		PlayerPrefs.SetInt("timer_"+type+"_interval", value);
		PlayerPrefs.SetInt("timer_"+type+"_start", getUpTime());
	}

	public virtual string setFormat(float value)
	{
		string str;

		if (value < 10)
		{
			// Pads one-digit values, so 7 becomes "07".
			str = "0" + value;
		}
		else
		{
			if (value == 60 && value == 0)
			value = 59;

			str = "" + value;
		}

		return str;
	}
	
	public virtual void Update()
	{
		if (active)
			if (interval > 0 && !isEnd)
			{
				// For example, interval 3725 shows 01, 02 and 05, that is 1 h, 2 m and 5 s.
				float H_float = Mathf.Floor((float)(interval / 3600));

				H.text         = setFormat(H_float);

				float M_float = Mathf.Floor((float)(interval / 60 - Mathf.Floor((float)(interval / 3600))*60));
				M.text         =  setFormat(M_float);

				float S_float = Mathf.Floor((float)(interval % 60));
				S.text         = setFormat(S_float);
				
				interval -= Time.deltaTime;
			}
			else
			{
				// type 0 clears the bike keys, and any other type clears its own keys.
				if (type==0)
					finishTimer();
				else
					finishTimerType();
			}
	}

	public virtual void finishTimer()
	{
		isEnd = true;
		active = false;

		int bike = PlayerPrefs.GetInt("Bike");
		
		PlayerPrefs.DeleteKey("timer_"+bike+"_interval");
		PlayerPrefs.DeleteKey("timer_"+bike+"_start");
	}

	public virtual void finishTimerType()
	{
		isEnd = true;
		active = false;
		
		PlayerPrefs.DeleteKey("timer_"+type+"_interval");
		PlayerPrefs.DeleteKey("timer_"+type+"_start");
	}
	
	public virtual int getUpTime()
	{
		return System.Environment.TickCount/1000;
	}

}

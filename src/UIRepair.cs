/*
 * Prices a bike repair from the player's current strength and runs the repair on a timer. check
 * computes the cash cost, a gold price for skipping the wait and the timer length. Repair charges
 * the cash and starts the timer, and buyByGold ends the timer early.
 */
using System;
using UnityEngine;
using Random = System.Random;
using UnityEngine.UI;

[Serializable]
public class UIRepair : MonoBehaviour 
{
	public Text 				costText;
	public Text 				goldCost;
	public UITimer 				timer;
	public GameObject	 		timerPanel;
	public int 					costRepair;
	public NotifEndRepair 		notifRepaired;
	int 						costRepairGold;

	bool						isRepairing;
	int 						time;

	public virtual void Start()
	{
		check();
	}
	
	public virtual void OnApplicationFocus()
	{
	}

	public virtual void check()
	{
		int 	bike = PlayerPrefs.GetInt("Bike");
		float 	dur = Player.GetCurrentStrength();
		// koef always falls between 0.5 and 1. Strength 40 gives 0.4 % 0.5 + 0.5 = 0.9, so cash is
		// 600/0.9 = 666 and gold is floor(25.8/5) = 5. Time is 120 + 343.7, rounded and doubled,
		// which gives 928.
		float 	koef = dur / 100%0.5f + 0.5f;

		costRepair 		 = (int)((100 - Player.GetCurrentStrength())*10 / koef);
		costRepairGold 	 = (int)Mathf.Floor(Mathf.Sqrt(costRepair)/ 5);

		time 			 = Mathf.RoundToInt(120 + Mathf.Sqrt((float)costRepair*costRepair*costRepair)/50);
		time 			*= 2;
		goldCost.text = costRepairGold + "";	

		if (PlayerPrefs.GetInt("Launguage") == 1)
			costText.text = "Repair bike: " + costRepair + "?";
		else if (PlayerPrefs.GetInt("Launguage") == 0)
			costText.text = "Починить байк за " + costRepair + "?";
	}

	public virtual void buyByGold()
	{
		if(Player.buyItemByGold(costRepairGold))
			timer.finishTimer();
	}

	public virtual void Repair()
	{
		if (Player.cash >= costRepair)
		{
			Player.buyItemByCash(costRepair);
			isRepairing = true;

			timer.startTimer(Mathf.RoundToInt(time));
			goldCost.text = costRepairGold + "";	
			Player.changeBikeStatus(-100+Player.GetCurrentStrength());
		}
	}

	public virtual string NameBike()
	{
		int bike = PlayerPrefs.GetInt("Bike");

		switch (bike)
		{
			case 1: return "MTB";
			case 2: return "BMX";
			case 3: return "ROCKER BMX";
			case 4: return "SS MTB";
			case 5: return "SCOOTER";
			case 6: return "CRAZY MTB";
		}
		return null;
	}  
}

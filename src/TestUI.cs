/*
 * Runs a test menu that picks a level, leg and bike, saves the choices to PlayerPrefs and loads
 * the splash scene. Start fills any missing keys, then replays the saved choices through the Chose
 * methods so the colours and the bike model match them. Dropdown indexes are zero-based, while the
 * stored Bike and Leg values are one-based.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[Serializable]
public class TestUI : MonoBehaviour
{
	public GameObject[] bikes;
	public GameObject gobObject;
	public int level;
	public int bike;
	public int leg;
	public Dropdown dropdownBike;
	public Dropdown dropdownLeg;
	public Dropdown dropdownLevel;
	public Text UICash;
	public Text UIGold;
	public Text UILoginText;
	public Text textVersion;
	public Text UIbestResult;
	public Text[] levelText;
	public Text[] legText;
	public Toggle lowQuality;

	/// <summary>
	/// Leg defaults to 1 until Start reads the saved value.
	/// </summary>
	public TestUI () {
		leg = 1;
	}

	public virtual void Start()
	{
		UILoginText.text = UILoginText.text + Player.login;
		textVersion.text = textVersion.text + Application.version;
		// Must run before the Chose calls below, which read Bike, Leg and CurrentLevel.
		FirstSetPrefs();
		if (PlayerPrefs.GetInt("GOBPlay") == 1)
		{
			UILoginText.transform.parent.gameObject.SetActive(false);
			gobObject.SetActive(true);
		}
		ChoseLevel(PlayerPrefs.GetInt("CurrentLevel"));
		ChoseLeg(PlayerPrefs.GetInt("Leg") - 1);
		ChangeCash();
		ChoseBike(PlayerPrefs.GetInt("Bike") - 1);
	}

	public virtual void ChangeCash()
	{
		UICash.text = "Cash: " + Player.cash + " $";
		UIGold.text = "Gold: " + Player.gold;
	}

	public virtual void AddCash()
	{
		StartCoroutine(AddCashCor());
	}

	public virtual IEnumerator AddCashCor()
	{
		Server.checkConnect();
		if (Server.isConnect)
		{
			UnityAds ads = (UnityAds) GameObject.Find("Ads").GetComponent("UnityAds");
			ads.ShowRewardedAd();
			// After a one-second wait, 100 cash is credited only if an ad is still showing; with
			// no connection nothing happens.
			yield return new WaitForSeconds(1);
			if (Advertisement.isShowing)
			{
				Player.buyItemByCash(-100);
				ChangeCash();
			}
		}
	}

	public virtual void ChoseLevel( int i )
	{
		// The level loaded is two above the dropdown index: index 0 loads level 2, and the default
		// CurrentLevel of 1 loads level 3.
		level = i + 2;
		PlayerPrefs.SetInt("LevelForLoad", i + 2);
		PlayerPrefs.SetInt("CurrentLevel", i);
		Debug.Log(PlayerPrefs.GetInt("LevelForLoad"));
		VisibleLevel(i);
	}

	public virtual void ChoseBike( int j )
	{
		this.bike = j + 1;
		PlayerPrefs.SetInt("Bike", this.bike);
		int i;
		// Hides every bike, then shows the chosen one, so j must be a valid index into bikes.
		for (i = 0; i < bikes.Length; i++)
		{
			bikes[i].SetActive(false);
		}
		bikes[j].SetActive(true);
	}

	public virtual void ChoseLeg( int m )
	{
		leg = m + 1;
		PlayerPrefs.SetInt("Leg", leg);
		VisibleLeg(PlayerPrefs.GetInt("Leg") - 1);
	}

	public virtual void ChoseQuality()
	{
		if (lowQuality.isOn)
		{
			PlayerPrefs.SetInt("Quallity", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Quallity", 0);
		}
	}

	public virtual void Play()
	{
		PlayerPrefs.SetInt("Leg", leg);
		PlayerPrefs.SetInt("Bike", this.bike);
		Application.LoadLevelAsync("splash");
	}

	public virtual void LoadLevel( int i )
	{
		PlayerPrefs.SetInt("LevelForLoad", i);
		Application.LoadLevelAsync("splash");
	}

	public virtual void VisibleLevel( int j )
	{
		int i;
		for (i = 0; i < levelText.Length; i++)
		{
			if (j != i)
			{
				levelText[i].color = Color.red;
			}
			else
			{
				levelText[i].color = Color.green;
			}
		}
	}

	public virtual void VisibleLeg( int j )
	{
		int i;
		for (i = 0; i < legText.Length; i++)
		{
			if (j != i)
			{
				legText[i].color = Color.red;
			}
			else
			{
				legText[i].color = Color.green;
			}
		}
	}

	public virtual void FirstSetPrefs()
	{
		// LevelForLoad is reset to 2 on every call, while the other keys are set only when
		// missing.
		PlayerPrefs.SetInt("LevelForLoad", 2);
		if (!PlayerPrefs.HasKey("Bike"))
		{
			PlayerPrefs.SetInt("Bike", 1);
		}
		if (!PlayerPrefs.HasKey("Leg"))
		{
			PlayerPrefs.SetInt("Leg", 1);
		}
		if (!PlayerPrefs.HasKey("CurrentLevel"))
		{
			PlayerPrefs.SetInt("CurrentLevel", 1);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * While the lock object is hidden, shows the selected bike's name and resizes the panel, making it
 * wider when the repair button is visible. When the selected bike changes, it asks UIRepair to
 * recompute the price. While the lock is shown, it hides its first child.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using UnityEngine.UI;

[Serializable]
public class UIStrengthRect : MonoBehaviour 
{
	public Text namedBike;
	public RectTransform rect;
	public GameObject buttonRepair, @lock;
	public int currentBike;
	public UIRepair repair;
	

	public virtual void Start()
	{
		namedBike.text = NameBike();
	}
	
	public virtual void Update()
	{
		if (@lock != null)
		{
			if (@lock.active == false)
			{
				if (currentBike != PlayerPrefs.GetInt("Bike"))
				{
					repair.check();
					currentBike = PlayerPrefs.GetInt("Bike");
					Debug.Log("A");
				}
				transform.GetChild(0).gameObject.SetActive(true);

				if (buttonRepair.active == true)
					rect.sizeDelta = Vector2.Lerp(rect.sizeDelta, new Vector2(260,54), Time.deltaTime*6);
				else
					rect.sizeDelta = Vector2.Lerp(rect.sizeDelta, new Vector2(160,54), Time.deltaTime*6);

				namedBike.text = NameBike();
			}
			else
			{
				transform.GetChild(0).gameObject.SetActive(false);
			}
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
			case 7: return "BMX 24";
		}
		return null;
	}  
}

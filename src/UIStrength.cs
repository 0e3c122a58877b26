/*
 * Shows bike strength as a bar of up to eight segments and starts a repair timer. The whole object
 * is destroyed when the stored NoRepair value equals the encrypted "yes".
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;

[Serializable]
public class UIStrength : MonoBehaviour 
{
	public GameObject[] 	line_elements;
	public GameObject 		repair_btn;
	public GameObject 		timer_panel;
	

	public virtual void Start()
	{
		if (PlayerPrefs.GetString("NoRepair") == Crypt.Encrypt("yes"))
			GameObject.Destroy(gameObject);
	}

	public virtual void CheckIAP()
	{
		if (PlayerPrefs.GetString("NoRepair") == Crypt.Encrypt("yes"))
			GameObject.Destroy(gameObject);
	}
	
	public virtual void repair ()
	{
		repair_btn.active 	= false;
		timer_panel.active 	= true;
		float dur 			= UnityBuiltins.parseFloat(Player.GetCurrentStrength());
		float koef 			= dur /100 % 0.5f + 0.5f;
		
		// For example, strength 40 gives koef 0.9 and a cost of 666.7, so the interval is 3600 −
		// 666.7·3.6 = 1200.
		float interval 		= 3600 - UnityBuiltins.parseFloat((100-Player.GetCurrentStrength()) * 10 / koef)*3.6f;
		
		((UITimer)timer_panel.GetComponent(typeof(UITimer))).interval 		= interval;
		// UITimer.Update counts only an active timer; without this the repair timer never ran.
		((UITimer)timer_panel.GetComponent(typeof(UITimer))).active 		= true;
	}

	public virtual void goldFast()
	{

	}

	public virtual void Update()
	{

		// Each segment stands for 12.5 strength: 100 lights all 8 and 40 lights 3. The repair
		// button shows only on scene 1 when the count is not 8.
		float 		lines 		= Mathf.Floor(UnityBuiltins.parseFloat(Player.GetCurrentStrength()) / 12.5f);

		if (repair_btn != null)
			if (lines != 8  && Application.loadedLevel == 1)
				repair_btn.active 	= true;
			else
				repair_btn.active 	= false;

		for ( int i = 0; i < line_elements.Length; i ++ )
			 line_elements[i].active  = false;

		for ( int i = 0; i < lines; i ++ )
			line_elements[i].active = true;
		
	}

}

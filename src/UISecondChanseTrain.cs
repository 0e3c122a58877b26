/*
 * Counts down a ten-second offer, with the fill set to (interval % 60 − 1)/10, which is 0.9 at the
 * start. At zero it opens cont's end-level panel and destroys this object.
 */
using System;
using UnityEngine;
using Random = System.Random;
using UnityEngine.UI;

[Serializable]
public class UISecondChanseTrain : MonoBehaviour 
{
	public Image 			img;
	public float 			interval;
	public ControllerStates cont;

	public UISecondChanseTrain()
	{
		interval = 10;
	}
	
	virtual public void Update()
	{
		float curSecond = interval%60-1;
		interval -= Time.deltaTime;
		
		img.fillAmount = curSecond/10;
		
		if (interval <=0)
		{
			cont.endLevelRect.SetActive(true);
			GameObject.Destroy(gameObject);
		}
	}

}

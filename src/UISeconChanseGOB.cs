/*
 * Counts down a ten-second second-chance offer on a shrinking fill image. At zero it reports a
 * decline to the Score on cont's object and destroys itself.
 */
using System;
using UnityEngine;
using Random = System.Random;
using UnityEngine.UI;

[Serializable]
public class UISeconChanseGOB : MonoBehaviour 
{
	public Image 			img;
	public float 			interval;
	public ControllerStates cont;

	public UISeconChanseGOB()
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
			Score score = (Score)cont.gameObject.GetComponent("Score");
			score.GOBSecondChance_DontAgree();
			GameObject.Destroy(gameObject);
		}
	}

}

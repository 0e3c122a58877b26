/*
 * Each frame, sets the mask active exactly when the profile object is active.
 */
using System;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class UIProfileMenuMask : MonoBehaviour 
{
	public GameObject mask;
	public GameObject profile;


	public virtual void Update()
	{
		if (profile.activeSelf)
			mask.SetActive(true);
		else
			mask.SetActive(false);
	}

}

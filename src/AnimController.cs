/*
 * Starts UI animation groups by index and lets only one run at a time. A group that is still
 * running is snapped to its end positions and stopped before the requested group starts.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AnimController : MonoBehaviour 
{
	public AnimManager[] 	anim;

	public int 				curPlayed;

	public virtual void Start()
	{

	}
	
	public virtual void Update()
	{

	}

	public virtual void Enable(int num)
	{
		if (!Played())
			anim[num].Enable();
		else
			ForcedCurAnim(num);
	}

	/// <summary>
	/// Also sets curPlayed to the last group found with an enabled element, which ForcedCurAnim
	/// then stops.
	/// </summary>
	public virtual bool Played()
	{
		bool played = false;

		for (int i = 0; i < anim.Length; i++)
		{

			for (int j = 0; j < anim[i].anim.Length; j++)
				if (anim[i].anim[j].enable)
				{
					played = true;
					curPlayed = i;
				}
		}

		return played;
	}

	public virtual void ForcedCurAnim(int num)
	{
		for (int i = 0; i < anim[curPlayed].anim.Length; i++)
		{
			anim[curPlayed].anim[i].objectAnimation.anchoredPosition = anim[curPlayed].anim[i].endPosition;
			anim[curPlayed].anim[i].enable = false;
		}
		anim[num].Enable();
	}

}

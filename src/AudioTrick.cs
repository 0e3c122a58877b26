/*
 * Plays a sound each time the trick code read through a ControllerStates field changes. Each
 * listed code maps to a clip slot, and codes that are not listed play nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioTrick : MonoBehaviour {
	public ControllerStates cont;
	public AudioSource source;
	public AudioClip[] trickClip;
	/// <summary>
	/// Holds the last trick code seen; a sound plays only when the code changes, so holding one
	/// trick plays its clip once.
	/// </summary>
	public int lastTrick = 0;
	
	public void  Update (){
		var trick = cont.tr.trick;
		if (trick != lastTrick)
		{
			// Paired codes share a clip: 5 and 51 use slot 2, and 6 and 61 use slot 3. The array
			// needs at least 15 clips.
			if (trick == 1)
				source.PlayOneShot(trickClip[0], 1);
			else if (trick == 3)
				source.PlayOneShot(trickClip[1], 1);
			else if (trick == 5)
				source.PlayOneShot(trickClip[2], 1);
			else if (trick == 51)
				source.PlayOneShot(trickClip[2], 1);
			else if (trick == 6)
				source.PlayOneShot(trickClip[3], 1);
			else if (trick == 61)
				source.PlayOneShot(trickClip[3], 1);
			else if (trick == 7)
				source.PlayOneShot(trickClip[4], 1);
			else if (trick == 9)
				source.PlayOneShot(trickClip[5], 1);
			else if (trick == 10)
				source.PlayOneShot(trickClip[6], 1);
			else if (trick == 11)
				source.PlayOneShot(trickClip[7], 1);
			else if (trick == 12)
				source.PlayOneShot(trickClip[8], 1);
			else if (trick == 13)
				source.PlayOneShot(trickClip[9], 1);
			else if (trick == 14)
				source.PlayOneShot(trickClip[10], 1);				
			else if (trick == 15)
				source.PlayOneShot(trickClip[11], 1);
			else if (trick == 16)
				source.PlayOneShot(trickClip[12], 1);
			else if (trick == 50)
				source.PlayOneShot(trickClip[13], 1);
			else if (trick == 60)
				source.PlayOneShot(trickClip[14], 1);		
			lastTrick = cont.tr.trick;
		}
	}
}

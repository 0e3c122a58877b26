/*
 * Shows the error panel whenever its text is non-empty; this script never hides it again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class UIRedrror : MonoBehaviour {
	public Text txtEr;
	public GameObject rect;
	
	public void  Start (){
	}
	
	public void  Update (){
		if (txtEr.text != string.Empty)
			rect.SetActive(true);
	}
}

/*
 * When the application pauses during a started run outside the tutorial, toggles the controller's
 * pause and shows the first two pause objects while hiding the third.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class PauseGame : MonoBehaviour
{
	public GameObject[] pauseObjects;
	public ControllerStates cont;
	
	public virtual void  OnApplicationPause ()
	{
		if(cont.START && PlayerPrefs.GetInt("Tutor") != 1){
			cont.SwitchPause();
			pauseObjects[0].SetActive(true);
			pauseObjects[1].SetActive(true);
			pauseObjects[2].SetActive(false);
		}
	}
	public virtual void Main() {}
}

/*
 * On Start, appends to the Text on this object Player.raiting, then the missions done past earlier
 * ratings over 2*raiting+1: rating 2 with 5 done appends "2 (2/5)".
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIRaiting : MonoBehaviour
 {
	private Text raitingText;

	public virtual void Start () {
	raitingText = gameObject.GetComponent<Text>();
	VisibleRaiting();
	}

	public virtual void VisibleRaiting () {
	float completedOnRaiting = Player.completedMission-(3+(Player.raiting-2))*(Player.raiting-1);
	if(completedOnRaiting<0)
	    completedOnRaiting = Player.completedMission;
	raitingText.text += Player.raiting+" ("+completedOnRaiting+"/"+(3+2*Player.raiting-2)+")";
	}
}

/*
 * Shows the rating and progress within the current level. Earlier levels took
 * (raiting+1)*(raiting-1) missions, and this level needs 2*raiting+1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevel: MonoBehaviour {
	public Image line;

	public Text value;

	public UILevel() {
	}

	public virtual void Start() {
		Player.UpdatePlayerRaiting();
		float fill = Player.completedMission - (3 + (Player.raiting - 2)) * (Player.raiting - 1);
		if (!(fill >= 0)) fill = Player.completedMission;
		this.line.fillAmount = fill / (3 + 2 * Player.raiting - 2);
		this.value.text = "" + Player.raiting;
	}
}

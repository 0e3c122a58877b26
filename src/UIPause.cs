/*
 * Shows the contest or training panel depending on whether a contest id key exists. It also shows
 * progress within the current level as a count, a percentage and a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause: MonoBehaviour {
	public GameObject contests;

	public GameObject training;

	public MissionOnLevel script;

	public Text procent;

	public Image progress;

	public Text countCompletedMission;

	public UIPause() {
	}

	public virtual void Start() {
		if (PlayerPrefs.HasKey("ContestID") || PlayerPrefs.HasKey("IContestID")) this.contests.SetActive(true);
		else this.training.SetActive(true);
		float fill = Player.completedMission - (3 + (Player.raiting - 2)) * (Player.raiting - 1);
		if (!(fill >= 0)) fill = Player.completedMission;
		this.countCompletedMission.text = "" + fill + "/" + (3 + 2 * Player.raiting - 2);
		// For example, raiting 3: earlier levels took 8 missions, and this level needs 7. With 11
		// completed, that shows 3/7 and 43%.
		this.procent.text = "" + Mathf.RoundToInt(fill / (3 + 2 * Player.raiting - 2) * 100) + "%";
		this.progress.fillAmount = fill / (3 + 2 * Player.raiting - 2);
	}
}

/*
 * Fills the pause info for the running contest. A local contest (ContestID) shows its stage and
 * target score; a global contest (IContestID) shows the best result and place. "Launguage" value 0
 * selects the first text set, and any other value selects the English text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseContest: MonoBehaviour {
	public Text typeContest;

	public Text infoContest;

	public UIPauseContest() {
	}

	public virtual void Start() {
		if (PlayerPrefs.HasKey("ContestID")) {
			string stage = null;
			if (PlayerPrefs.GetInt("Launguage") == 0) {
				// Progress 1, 2 or 3 names the qualification, semifinal or final. Other values
				// leave stage null, which concatenates as empty text.
				var pr = PlayerPrefs.GetInt("Contest_" + PlayerPrefs.GetInt("ContestID") + "_PROGRESS");
				if (pr == 1) stage = "Квалификация";
				else if (pr == 2) stage = "Полуфинал";
				else if (pr == 3) stage = "Финал";
				this.infoContest.text = stage + "\nВаша цель: " + PlayerPrefs.GetInt("Contest_" + PlayerPrefs.GetInt("ContestID") + "_TARGET") + " очков";
			}
			else {
				var pr = PlayerPrefs.GetInt("Contest_" + PlayerPrefs.GetInt("ContestID") + "_PROGRESS");
				if (pr == 1) stage = "Qualification";
				else if (pr == 2) stage = "Semifinal";
				else if (pr == 3) stage = "Final";
				this.infoContest.text = stage + "\nYour target: " + PlayerPrefs.GetInt("Contest_" + PlayerPrefs.GetInt("ContestID") + "_TARGET") + " scores";
			}
			this.typeContest.text = "Contest";
		}
		else if (PlayerPrefs.HasKey("IContestID")) {
			// This is reached only without ContestID, so local contests take precedence. Place is
			// stored as a string.
			if (PlayerPrefs.GetInt("Launguage") == 0) this.infoContest.text = "Ваш лучший результат: " + PlayerPrefs.GetInt("IContest_" + PlayerPrefs.GetInt("IContestID") + "_BESTRESULT") + " очков\n" + "Вы на " + PlayerPrefs.GetString("IContest_" + PlayerPrefs.GetInt("IContestID") + "_PLACE") + " месте";
			else this.infoContest.text = "Your best result: " + PlayerPrefs.GetInt("IContest_" + PlayerPrefs.GetInt("IContestID") + "_BESTRESULT") + " scores\n" + "You are in " + PlayerPrefs.GetString("IContest_" + PlayerPrefs.GetInt("IContestID") + "_PLACE") + "th place";
			this.typeContest.text = "Global contest";
		}
	}
}

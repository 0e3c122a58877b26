/*
 * Stores the chosen level in LevelForLoad, then loads the splash scene asynchronously.
 */
using UnityEngine;

public class UIPlayLevelTraining: MonoBehaviour {
	public UIPlayLevelTraining() {
	}

	public virtual void Play(int level) {
		PlayerPrefs.SetInt("LevelForLoad", level);
		Application.LoadLevelAsync("splash");
	}
}

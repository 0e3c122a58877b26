using UnityEngine;

public class UIPlayLevelTraining: MonoBehaviour {
	public UIPlayLevelTraining() {
	}

	public virtual void Play(int num) {
		PlayerPrefs.SetInt("LevelForLoad", num);
		Application.LoadLevelAsync("splash");
	}
}

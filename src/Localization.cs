using UnityEngine;
using SmartLocalization;

// The component on the GameObject "Localization": its language manager, in the language chosen
// by Launguage (0 Russian, 1 English), gives TextLocalization and the dialogs their texts.
[System.Serializable]
public class Localization : MonoBehaviour {

	public LanguageManager mng;

	// Settings turns this object off and on after a change, so the language is chosen here.
	public virtual void OnEnable () {
	mng = LanguageManager.Instance;
	if(PlayerPrefs.GetInt("Launguage")==0)
	    mng.ChangeLanguage("ru");
	else
	    mng.ChangeLanguage("en");
	}
}

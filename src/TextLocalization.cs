/*
 * Sets its text to the entry for key from the Localization object found by name. It retries the
 * lookup in Start and OnEnable while the reference is null, so the text refreshes each time the
 * object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TextLocalization : MonoBehaviour {

	public Localization mng;
	
	public string key;

	public Text textBox;

	public virtual void Awake ()
	{
	mng = (Localization)GameObject.Find("Localization").GetComponent("Localization");
	if(mng.mng!=null)
		textBox.text=mng.mng.GetTextValue(key);
	}

	public virtual void  Start (){
	if(mng==null)
	    mng = GameObject.Find("Localization").GetComponent<Localization>();
	if(mng!=null)
	if(mng.mng!=null)
		textBox.text=mng.mng.GetTextValue(key);
	}

	public virtual void  OnEnable (){
	if(mng==null)
	    mng = GameObject.Find("Localization").GetComponent<Localization>();
	if(mng!=null)
	if(mng.mng!=null)
		textBox.text=mng.mng.GetTextValue(key);
	}

}

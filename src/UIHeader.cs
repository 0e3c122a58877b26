using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;


[System.Serializable]
public class UIHeader : MonoBehaviour{
public Text UICash;
public Text UIGold;

public virtual void Start () {
 
}

// Update is called once per frame
public virtual void Update () {

// The labels refresh every frame, so any change to the balance shows at once.
UICash.text = ""+Player.cash;
UIGold.text = ""+Player.gold;
}//end

public virtual void Analitics () {

	Dictionary<string, object> parameters = new Dictionary<string,object>();
	parameters.Add("IAP",1);
	Analytics.CustomEvent("Open magazine",parameters);

}//end function

}//end UIHeader

using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UICountSkillScore : MonoBehaviour{
// Use this for initialization

public virtual void Start () {
UpdateValue();
}//end

public virtual void UpdateValue () {
// Nothing to show when no score was gained, so the object removes itself.
if(Player.scoreUpdate > 0){
Text t = (Text)(transform.GetChild(0)).GetComponent(typeof(Text));
t.text = "+"+Player.scoreUpdate;
}else Destroy(gameObject);

}//end update value

}//end

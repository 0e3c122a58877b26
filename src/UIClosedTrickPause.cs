using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIClosedTrickPause : MonoBehaviour{
public SkillOnGame skill;
public Transform content;
public GameObject[] guideObj;

// Use this for initialization
public virtual void Start () {

}//end

public virtual void Open()
{
    // Takes the saved control scheme as the index into guideObj, so guideObj needs one entry per
    // scheme value.
    guideObj[PlayerPrefs.GetInt("GameControllers")].SetActive(true);

}//end open

public virtual void CloseTrick(int trick)
{
   // The fifth child of each trick entry is its closed overlay.
   content.GetChild(trick).GetChild(4).gameObject.SetActive(true);
}//end close trick

}//end uiclosedtrickpause

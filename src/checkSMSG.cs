/*
 * Handles any "Smsg" entry in PlayerPrefs each frame, then deletes it. The part before the first
 * underscore picks the action; for example, "AC_500" calls buyItemByCash(-500).
 */
using UnityEngine;

[System.Serializable]
public class checkSMSG : MonoBehaviour
 {
	public UIGOB GOB;

	public virtual void Start () {
	}

	public virtual void completeAction (string action) {
	string[] parts = action.Split(new string[]{"_"}, System.StringSplitOptions.None);
	switch(parts[0]){
	case "IG":
	GOB.invite(action);
	break;
	case "UG":
	GOB.UpdateRoom(parts[1]);
	break;
	case "AG":
	Player.buyItemByGold(int.Parse(parts[1])*-1);
	break;
	case "AC":
	Player.buyItemByCash(int.Parse(parts[1])*-1);
	break;
	}
	}

	public virtual void Update () {
	if(PlayerPrefs.HasKey("Smsg"))
	    {
	    completeAction(PlayerPrefs.GetString("Smsg"));
	    PlayerPrefs.DeleteKey("Smsg");
	    }
	}
}

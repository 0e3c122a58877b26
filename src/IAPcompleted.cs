using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class IAPcompleted : MonoBehaviour
 {

	public virtual void Update () {
		if(PlayerPrefs.HasKey("GoldIAP"))
		    {
		    Player.buyItemByGold(-PlayerPrefs.GetInt("GoldIAP"));
		    PlayerPrefs.DeleteKey("GoldIAP");
		    Debug.Log("GoldIAP");
		    }
		if(PlayerPrefs.HasKey("CashIAP"))
		    {
		    Player.cash=Player.cash+PlayerPrefs.GetInt("CashIAP");
		    // Saves the cash and sends it to the server; the gold call here sent the gold and left the server's cash behind.
		    Player.buyItemByCash(0);
		    PlayerPrefs.DeleteKey("CashIAP");
		    Debug.Log("CashIAP");
		    }
		if(PlayerPrefs.HasKey("NoAds"))
		    {
		    PlayerPrefs.SetString("NoAds",Crypt.Encrypt("yes"));
		    }
		if(PlayerPrefs.HasKey("DoubleCash"))
		    {
		    PlayerPrefs.SetString("DoubleCash",Crypt.Encrypt("yes"));
		    }
		if(PlayerPrefs.HasKey("NoRepair"))
		    {
		    PlayerPrefs.SetString("NoRepair",Crypt.Encrypt("yes"));
		    }
		if(PlayerPrefs.HasKey("BMX24"))
		    {
		    PlayerPrefs.SetString("BMX24",Crypt.Encrypt("yes"));
		    }
		}
}

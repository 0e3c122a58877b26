/*
 * Runs a panel that sells extra energy for cash or gold so the ride can continue. A continued run
 * (ResetDeath 1) skips it at Start; otherwise Buy or NotBuy resumes the ride and starts close, and
 * Update destroys the panel once close.enable reads false.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class obj {
	public int value;
	public int typeBuy;
	public int cost;
}

[System.Serializable]
public class DoubleEnergy : MonoBehaviour {
	
	public ControllerStates cont;
	public Text curCash;
	public Text curGold;
	public AnimUI close;
	public obj[] energytics;
	private bool end;
	public void Start () {
		curCash.text="" + Player.cash;
		curGold.text="" + Player.gold;
		if(PlayerPrefs.GetInt("ResetDeath")==1){
			cont.ContinueRide ();
			Destroy(this.gameObject);
		}
		
	}
	
	public virtual void Buy(int num){
		// typeBuy 0 charges cash and 1 gold; any other value or a failed charge buys nothing and
		// leaves the panel open.
		var bought=((energytics[num].typeBuy == 0 && Player.buyItemByCash (energytics[num].cost)) ||  (energytics[num].typeBuy == 1 && Player.buyItemByGold (energytics[num].cost)));
		if(bought){
			cont.E.EnableDoubleEnergy(energytics[num].value);
			cont.ContinueRide();
			end=true;
			close.enable=true;
		}
		}
	
	public virtual void NotBuy(){
			cont.ContinueRide ();
			end=true;
			close.enable=true;
		}
		
	public void Update () {
		if(!close.enable && end)Destroy(this.gameObject);
		curCash.text="" + Player.cash;
		curGold.text="" + Player.gold;
		}
}

/*
 * Fills the end-of-ride panel once Start has found the controller, score and damage components on
 * the GUI-tagged object. A crash shows a score panel, with damage updated only when NoRepair is
 * off; a finish awards cash from the score, shows level-up and ad offers, and keeps the amount in
 * money for AddMoney.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UIResults : MonoBehaviour {
	private ControllerStates cont;
	private Score score;
	private Damage damage;
	public GameObject crashRect;
	public GameObject crashRectNoRepair;
	public Text scrDeath;
	public Text scrDeathNoRepair;
	[Space(10)]
	public GameObject parent;
	public GameObject[] newLevel;
	public Text scoreText;
	public Text bestScore;
	public Text addMoney;
	public GameObject reklamaDouble;
	public Text reklamaDoubleAddCash;
	public GameObject reklamaAddCash;
	private bool resultsBuilt;
	private int money;
		
	public void Start () {
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
		score=(Score)GameObject.FindWithTag("GUI").GetComponent("Score");
		damage=(Damage)GameObject.FindWithTag("GUI").GetComponent("Damage");
		Visible();
	}
		
	public virtual void Visible(){
		// Any trigger except 3 is treated as a crash result; otherwise results are built once,
		// guarded by resultsBuilt.
		if(cont.trigger!=3&&!cont.GOB){
			// NoRepair is stored encrypted, so it is compared with the encrypted "yes".
			if(PlayerPrefs.GetString("NoRepair")==Crypt.Encrypt("yes")){
					scrDeathNoRepair.text=""+Mathf.RoundToInt(score.curScore);
					crashRectNoRepair.SetActive(true);
				}
			else {
				damage.UpdateDamage();
				scrDeath.text=""+Mathf.RoundToInt(score.curScore);
				crashRect.SetActive(true);
			}
		}
		else if(!resultsBuilt && !cont.GOB){
				addMoney.text="0";
				if(Player.UpdatePlayerRaiting()){
					newLevel[0].SetActive (true);
					Player.buyItemByGold (-3);
					Player.buyItemByCash (-500);
					for(var i=1;i<newLevel.Length;i++)newLevel[i].SetActive (false);
					addMoney.text="500";
				}
				parent.SetActive(true);
				scoreText.text=""+Mathf.RoundToInt(score.curScore);
				bestScore.text=""+Mathf.RoundToInt(score.bestScore);
				// addMoney.text carries the running total as plain digits until "$" is appended,
				// so int.Parse works; e.g. score 1234.6 rounds to 1235 and adds 61, and the cash
				// call passes (int)(−61.73) = −61.
				addMoney.text=""+(int.Parse(addMoney.text)+Mathf.RoundToInt(score.curScore)/20);
				Player.buyItemByCash((int)(-score.curScore/20));
				if(PlayerPrefs.HasKey("DoubleCash")){
					if(Crypt.Decrypt(PlayerPrefs.GetString("DoubleCash"))=="yes")addMoney.text=""+(int.Parse(addMoney.text)*2);
				}
				else{
					// gamePlayed 0 passes both tests; a multiple of 15 shows the double offer
					// before the every-third-game offer is checked.
					if(Stats.gamePlayed % 15==0 && !newLevel[0].active){
						reklamaDouble.SetActive(true);
						reklamaDoubleAddCash.text=""+(int.Parse(addMoney.text)*2);
					}
					else{
						if(Stats.gamePlayed % 3==0 && !newLevel[0].active)reklamaAddCash.SetActive(true);
					}
				}
				money=int.Parse(addMoney.text);
				addMoney.text=addMoney.text+"$";
				damage.UpdateDamage();
				resultsBuilt=true;
			}
	}
	
	public virtual void AddMoney(){
		money+=200;
		addMoney.text=money+"$";
	}
}

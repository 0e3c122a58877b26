/*
 * Drives the energy bar: difEnergy is the level other callers move, currentEnergy eases toward it
 * each started fixed step and the bar shows it as a fraction of startEnergy, while Low flashes a
 * red overlay for one second.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Energy : MonoBehaviour {
	
	public ControllerStates cont;
	public bool bonusEnergy;
	public int startEnergy=100;
	private float currentEnergy=100;
	public float difEnergy=100;
	public bool low;
	public Image image;
	public Image imageRed;
	private int flashTick;
	private float startTime;
	public void Start () {
		if(bonusEnergy)startEnergy=200;
		currentEnergy=startEnergy;
		difEnergy=startEnergy;
		if(PlayerPrefs.GetInt("ResetDeath")==1){
			// currentEnergy keeps the full value set above, so the bar eases down to the restored
			// level.
			difEnergy=PlayerPrefs.GetInt("PrevioseEnergy");
			startEnergy=PlayerPrefs.GetInt("PrevioseStartEnergy");
			}
		}
		
	public virtual void EnableDoubleEnergy(int value){
		startEnergy=100+value;
		currentEnergy=startEnergy;
		difEnergy=startEnergy;
	}
	
	public void FixedUpdate () {
		if(cont.START){
			currentEnergy=Mathf.Lerp(currentEnergy,difEnergy,5*Time.deltaTime);
			image.fillAmount = (currentEnergy/startEnergy);
			imageRed.fillAmount=image.fillAmount;
			if(cont.RGround && cont.FGround){
				// Regain per step is 0.06% of startEnergy on both wheels, 0.04% airborne with no
				// trick; e.g. startEnergy 100 at 50 steps a second gives 3 a second.
				if(!(difEnergy >= startEnergy)) difEnergy+=0.06f*startEnergy/100;
				}
			else{
				if(cont.num_trick==0 && cont.tr.trick ==0 && !(difEnergy >= startEnergy))	difEnergy+=0.04f*startEnergy/100;
				}
			if(low && !(Time.time-startTime<=1)){
					imageRed.gameObject.SetActive(false);
					low=false;
				}
			else{
					if(low){
						// Blinks five fixed steps on, five off, until a second after Low.
						if(flashTick % 10==0)imageRed.gameObject.SetActive(true);
						else if(flashTick % 5==0)imageRed.gameObject.SetActive(false);
						flashTick++;
						}
				}
		}
	}
	
	public virtual void Low(){
		low=true;
		startTime=Time.time;
	}
}

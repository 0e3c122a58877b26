/*
 * Pays out a rewarded-ad bonus and runs a cooldown timer. OpenVideo records which reward was asked
 * for and starts the ad, and Update waits for the ad to set stateAd before paying gold (type 0) or
 * cash (type 1). After gold, the "FG" flag and the timer are set. Start and OnApplicationFocus
 * resume the saved timer through CheckTimer, which clears the flag once the interval has run out.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FreedGold : MonoBehaviour
{
    public UnityAds ads;
    public UITimer goldTimer;
    private bool startShow;
    private int type;
	
    public virtual void Start(){
    if(!Server.isConnect)
	Destroy(gameObject);
    if(PlayerPrefs.GetInt("FG")==1)
    if(goldTimer!=null)
    if(Server.isConnect)
    if(Player.deltaGoldAds!=0)
	CheckTimer();
    }
    public virtual void OnApplicationFocus(){
	if(PlayerPrefs.GetInt("FG")==1)
	if(goldTimer!=null)
	if(Server.isConnect)
    	if(Player.deltaGoldAds!=0)
	    CheckTimer();
    }
    public virtual void Update(){
	if(startShow)
	    {
	    if(ads.stateAd)
		{
		ads.stateAd=false;
		startShow=false;
		if(type==0) Gold();
		if(type==1) Cash();
		}
	    }
	if(Server.isConnect)
	if(Player.deltaGoldAds!=0)
	if(goldTimer!=null)
	if(goldTimer.transform.parent.gameObject.active)
	if(goldTimer.isEnd)
	    goldTimer.transform.parent.gameObject.SetActive(false);
    }
    public virtual void OpenVideo(int typ){
	startShow=true;
	type=typ;
	ads.ShowRewardedAd();
    }
    public virtual void CheckTimer(){
		if(PlayerPrefs.HasKey("timer_"+goldTimer.type+"_start")){
		int startTime=PlayerPrefs.GetInt("timer_"+goldTimer.type+"_start");
		int upTime=goldTimer.getUpTime();
		int interval=PlayerPrefs.GetInt("timer_"+goldTimer.type+"_interval");

		// Remaining time is the interval minus the uptime elapsed since the start; for example,
		// start 1000, now 1300 and interval 600 leave 300.
		if((interval-(upTime-startTime))>0){
		goldTimer.startTimerType(interval-(upTime-startTime));
		
		goldTimer.transform.parent.gameObject.SetActive(true);
		}
		else
		{
		goldTimer.finishTimerType();
		PlayerPrefs.SetInt("FG",0);
		}
	}	
    }
    public virtual void Gold(){
	// The negative amount matches the sign used by the other buyItemByGold calls in these files.
	Player.buyItemByGold(-1);
	if(goldTimer!=null)
        if(Server.isConnect)
	if(Player.deltaGoldAds!=0)
	    {
	    // Only the day of the month is stored, not the full date.
	    System.DateTime currentTime = System.DateTime.Now;
	    int currentDay = currentTime.Day;
	    PlayerPrefs.SetInt("FGData",currentDay);
	    PlayerPrefs.SetInt("FG",1);
            goldTimer.transform.parent.gameObject.SetActive(true);
	    goldTimer.startTimerType(Player.deltaGoldAds);
	    }
    }
	
     public virtual void Cash(){
	Player.buyItemByCash(-500);
    }

}

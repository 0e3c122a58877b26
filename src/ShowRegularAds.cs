/*
 * In scene 1, shows an ad when the time since startup and the time since the last ad (or no
 * recorded ad) both exceed Player.deltaAds, more than four games have been played, and the server
 * is connected. An encrypted "yes" stored under "NoAds" removes the object instead.
 */
using UnityEngine;

[System.Serializable]
public class ShowRegularAds : MonoBehaviour
 {
	public UnityAds ads;
	public AndroidGoogleAdsExample adMob;
	public bool noAds;

	public virtual void Awake () {
	if((PlayerPrefs.HasKey("NoAds"))&&(Crypt.Decrypt(PlayerPrefs.GetString("NoAds"))=="yes"))
	    Destroy(gameObject);   
	}



	public virtual void Start () {
	if((PlayerPrefs.HasKey("NoAds"))&&(Crypt.Decrypt(PlayerPrefs.GetString("NoAds"))=="yes"))
	    Destroy(gameObject);   
	if(Application.loadedLevel==1)
	    Check();
	}


	public virtual void Check () {
	int adD_Delta=Player.deltaAds;
	 if(((Time.time>adD_Delta)&&((Time.time-PlayerPrefs.GetFloat("lastTimeAd"))>adD_Delta))||((Time.time>adD_Delta)&&(!PlayerPrefs.HasKey("lastTimeAd"))))
	    if(Stats.gamePlayed>4)
		Show();
	}

	 private void Show()
	{
	   if(Server.isConnect)
	    {	
		ads.ShowAd();
		PlayerPrefs.SetFloat("lastTimeAd",Time.time);
	    }
	}
	
}

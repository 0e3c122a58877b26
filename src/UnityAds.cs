using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Advertisements;

// The component on the GameObject "Ads": interstitials through AdsManager, and rewarded videos
// whose reward the caller takes when stateAd turns true.
[Serializable]
public class UnityAds : MonoBehaviour {
	public AdsManager manager;
	// True once a rewarded video has been watched to the end; the reader sets it back.
	public bool stateAd;

	public virtual void ShowAd () {
	StartCoroutine(manager.ShowAds());
	}

	public virtual void ShowRewardedAd () {
	stateAd = false;
	StartCoroutine(ShowRewarded());
	}

	private IEnumerator ShowRewarded () {
	if(!Advertisement.isInitialized && Advertisement.isSupported)
		Advertisement.Initialize(manager.gameId, manager.enableTestMode);
	while (!Advertisement.isInitialized || !Advertisement.IsReady("rewardedVideo"))
		yield return new WaitForSeconds(0.5f);
	ShowOptions options = new ShowOptions();
	options.resultCallback = Result;
	Advertisement.Show("rewardedVideo", options);
	}

	private void Result (ShowResult result) {
	if(result == ShowResult.Finished)
		stateAd = true;
	}
}

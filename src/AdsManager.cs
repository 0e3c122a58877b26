/*
 * Shows one ad as a coroutine that callers must start: it initializes the ads service when
 * supported, waits until an ad is ready, shows it, then reports the view.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;

[Serializable]
public class AdsManager : MonoBehaviour {
	public string gameId;
	public bool enableTestMode = true;
		
	public IEnumerator ShowAds (){
		if(Advertisement.isSupported)
			Advertisement.Initialize(gameId, enableTestMode);
			
		// Checked every half second, so the ad can appear up to that long after it becomes ready.
		while (!Advertisement.isInitialized || !Advertisement.IsReady())
			yield return new WaitForSeconds(0.5f);
		
		Advertisement.Show();
		
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("View simple ads", 1);
		if (Application.isMobilePlatform)
			Analytics.CustomEvent("Ads", parameters);
	}
}

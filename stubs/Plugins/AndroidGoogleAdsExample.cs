// Stand-in for the ad network plugin's component, which ShowRegularAds holds as a field and never calls.
using UnityEngine;

public class AndroidGoogleAdsExample : MonoBehaviour { }

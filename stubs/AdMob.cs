// Stand-in for the AdMob interstitial ad component of the Main scene: shows nothing, reports the ad.
using UnityEngine;

public class AdMob : MonoBehaviour
{
	public void ShowInterstitial() { EngineHost.Report("interstitial ad shown"); }
}

// Stands in for the AdMob ad service: no ad is fetched; a requested interstitial is only remembered and logged when shown.
using UnityEngine;

public static class AdMobAndroid
{
	static bool requested;

	public static void init(string publisherId) { }

	public static void requestInterstital(string adUnitId) => requested = true;

	public static void displayInterstital()
	{
		if (!requested) return;
		requested = false;
		Debug.Log("AdMob shows an interstitial");
	}
}

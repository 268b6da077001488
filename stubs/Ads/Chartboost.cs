// Stands in for the Chartboost ad service: no ad is fetched; an impression is only remembered and logged.
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		internal static bool visible;

		public static void showInterstitial(CBLocation location) => Show("an interstitial", location);
		public static void showMoreApps(CBLocation location) => Show("more apps", location);
		public static bool isImpressionVisible() => visible;

		static void Show(string impression, CBLocation location)
		{
			visible = true;
			Debug.Log("Chartboost shows " + impression + " at " + location);
		}
	}

	public static class CBExternal
	{
		/// <summary>Closes a visible impression; false when none is visible.</summary>
		public static bool onBackPressed()
		{
			bool closed = Chartboost.visible;
			Chartboost.visible = false;
			return closed;
		}
	}
}

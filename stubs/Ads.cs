// Stand-ins for the ad services (Chartboost's SDK, the AdController plug-in and the admobnew
// script), which can't be had here: they log what they were asked and show nothing.
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) => Debug.Log ("Ad: cache interstitial at " + location);
		public static void showInterstitial (CBLocation location) => Debug.Log ("Ad: show interstitial at " + location);
	}
}

public static class AdController
{
	public const int TYPE_DISPLAY = 0;
	public static void initAdWithSectionId (string sectionId, int type) => Debug.Log ("Ad: init section " + sectionId);
	public static void loadAd () => Debug.Log ("Ad: load");
}

public static class admobnew
{
	public static void showinerstial () => Debug.Log ("Ad: show interstitial");
}

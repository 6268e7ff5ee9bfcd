// Stand-in for the Tapjoy native plug-in, the ad and offer-wall service. No ad or offer is
// fetched: each call is logged, and the offer wall's opening is kept. No points are ever earned,
// so GetTapPoints reports nothing back.
using UnityEngine;

public static class TapjoyPlugin
{
	public static bool offersShown;

	public static void MoveDisplayAd(int x, int y) { Debug.Log("Tapjoy: banner moved to " + x + ", " + y); }
	public static void RefreshDisplayAd(bool enable) { Debug.Log("Tapjoy: banner refresh " + enable); }
	public static void GetDisplayAd() { Debug.Log("Tapjoy: banner requested"); }
	public static void HideDisplayAd() { Debug.Log("Tapjoy: banner hidden"); }
	public static void ShowOffers() { offersShown = true; Debug.Log("Tapjoy: offer wall opened"); }
	public static void GetTapPoints() { Debug.Log("Tapjoy: points requested"); }
	public static void SpendTapPoints(int points) { Debug.Log("Tapjoy: spend " + points + " points"); }
	public static void GetFeaturedApp() { Debug.Log("Tapjoy: featured app requested"); }
}

// Stand-in for the game's ad services (Unity Ads and AdMob), which are not rebuilt here: it only
// logs which ad would show.
using UnityEngine;

public static class AdManager
{
	public static void showUnityAd () { Debug.Log ("Unity ad shown"); }
	public static void showAdMobAd () { Debug.Log ("AdMob ad shown"); }
}

// Stand-in for the ads, analytics and in-app purchase plugin: ads go to the console, purchases answer unpaid.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string id);
	void PurchaseCanceled (string id);
}

public static class GSSInAppPurchases
{
	internal static bool paid;

	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		if (paid)
			listener.PurchaseSuccessful (id);
		else
			listener.PurchaseCanceled (id);
	}
}

public static class ConsoliGSSUtills
{
	public static void showBanner ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") != 1)
			Debug.Log ("ads: banner");
	}

	public static void showExitAd () { Debug.Log ("ads: exit ad"); }
	public static void logScreen (string screen) { Debug.Log ("analytics: " + screen); }
	public static void removeAds () { PlayerPrefs.SetInt ("RemoveAds", 1); }
}

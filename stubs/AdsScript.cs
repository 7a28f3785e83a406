// Stand-in for the game's ad service. It shows no ads: each banner or native-ad Show adds its
// placement to the set showing and each Remove takes it off; the interstitials print a line.
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps placements in one shared sorted set: a repeated Show keeps one entry, an absent Remove
/// does nothing, and the player clears it and lists it in sorted order.
/// </summary>
public static class AdsScript
{
	public static readonly SortedSet<string> Showing = new SortedSet<string> ();

	static void Show (string placement) => Showing.Add (placement);
	static void Remove (string placement) => Showing.Remove (placement);
	static void Interstitial (string name) => Console.WriteLine ("Ad: " + name + " (no ad shown)");

	public static void ShowTopLeftBanner () => Show ("TopLeftBanner");
	public static void ShowTopRightBanner () => Show ("TopRightBanner");
	public static void ShowBottomLeftBanner () => Show ("BottomLeftBanner");
	public static void ShowCenterNativeAd () => Show ("CenterNativeAd");
	public static void ShowTopRightNativeAd () => Show ("TopRightNativeAd");
	public static void RemoveTopLeftBanner () => Remove ("TopLeftBanner");
	public static void RemoveTopRightBanner () => Remove ("TopRightBanner");
	public static void RemoveBottomLeftBanner () => Remove ("BottomLeftBanner");
	public static void RemoveBottomRightBanner () => Remove ("BottomRightBanner");
	public static void RemoveCenterNativeAd () => Remove ("CenterNativeAd");
	public static void RemoveTopRightNativeAd () => Remove ("TopRightNativeAd");
	public static void RemoveBottomRightNativeAd () => Remove ("BottomRightNativeAd");

	public static void RemoveBothBottomNativeAds ()
	{
		Remove ("BottomLeftNativeAd");
		Remove ("BottomRightNativeAd");
	}

	public static void ShowAdmob () => Interstitial ("ShowAdmob");
	public static void ShowAdOnLevelFail () => Interstitial ("ShowAdOnLevelFail");
	public static void ShowAdOnLevelCompleteOrPause () => Interstitial ("ShowAdOnLevelCompleteOrPause");
}

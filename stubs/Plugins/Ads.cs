// Stand-ins for the ad networks (MoPub banner, Chartboost interstitial, NADS more-games page): they
// print what would show. The screen density is the device stand-in's screen scale.
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public static class MoPubAndroid
{
	/// <summary>"none", "shown" or "hidden".</summary>
	public static string banner = "none";

	/// <summary>
	/// This stub only records and prints the banner, and fires the loaded event on a later frame.
	/// The real plug-in requests an ad from MoPub, which can fail to load.
	/// </summary>
	public static void createBanner(string adUnitId, int x, int y)
	{
		banner = "shown";
		Console.WriteLine("[ad] banner created at " + x + "," + y);
		Engine.Post(() => MoPubManager.adViewDidLoadAdEvent?.Invoke());
	}

	public static void destroyBanner()
	{
		if (banner == "none")
			return;
		banner = "none";
		Console.WriteLine("[ad] banner destroyed");
	}

	public static void hideBanner(bool shouldHide)
	{
		string state = shouldHide ? "hidden" : "shown";
		if (banner == "none" || banner == state)
			return;
		banner = state;
		Console.WriteLine("[ad] banner " + state);
	}

	[DllImport("__Internal")]
	static extern float npScreenScale();

	public static float getScreenDensity()
	{
		return npScreenScale();
	}
}

public static class MoPubManager
{
	public static Action adViewDidLoadAdEvent;
	public static Action adViewDidFailToLoadAdEvent;
	public static Action interstitialDidLoadAdEvent;
	public static Action interstitialDidFailToLoadAdEvent;
}

public class ChartboostManager
{
	static readonly ChartboostManager instance = new ChartboostManager();
	bool shouldDisplay;

	public static ChartboostManager Instance { get { return instance; } }

	public void SetShouldDisplayInterstitial(bool display) { shouldDisplay = display; }

	public void DisplayInterstitial()
	{
		if (shouldDisplay)
			Console.WriteLine("[ad] interstitial shown");
	}
}

public static class NADSBanner
{
	public static void LaunchMoreGames(string customImage)
	{
		Console.WriteLine("[ad] more games page (" + customImage + ")");
	}
}

// Stand-in for the Heyzap ad SDK: an ad service is not rebuilt. Each call prints one line and shows nothing.
using System;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) => Console.WriteLine("ad: start " + publisherId);
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Console.WriteLine("ad: interstitial shown");
}

// Stand-in for the Heyzap ad SDK: an interstitial is printed, not shown.
using System;

public static class HZInterstitialAd
{
	public static void show(string tag) { Console.WriteLine("[ad] interstitial " + tag); }
}

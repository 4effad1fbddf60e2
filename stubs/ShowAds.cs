// Stand-in for the ad service: it shows no ad, it only says that an interstitial would show now.
using System;

public static class ShowAds
{
    public static void ShowInterstitial()
    {
        Console.WriteLine("ad: an interstitial would show now");
    }
}

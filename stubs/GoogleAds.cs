// Stand-in for the interstitial ad service (not to be had here): shows no ad, logs that one would show.
using UnityEngine;

public static class GoogleAds
{
    public static void ShowInterstitial()
    {
        Debug.Log("ad interstitial");
    }
}

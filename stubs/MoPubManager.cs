// Stand-in for the MoPub ad service: it shows no ad. Each call is logged; a rewarded video counts as
// loaded once it was loaded and until it is shown.
using System.Collections.Generic;
using UnityEngine;

public static class MoPubManager
{
    public static string interstitial_GO = "interstitial_GO", interstitial_MM = "interstitial_MM";
    public static readonly List<string> calls = new();
    static bool rewardedVideoLoaded;

    static void Log(string call)
    {
        calls.Add(call);
        Debug.Log("MoPubManager." + call);
    }

    public static void Load_RewardedVideo()
    {
        Log("Load_RewardedVideo");
        rewardedVideoLoaded = true;
    }

    public static bool IsLoaded_RewardedVideo() => rewardedVideoLoaded;

    public static void Show_RewardedVideo()
    {
        Log("Show_RewardedVideo");
        rewardedVideoLoaded = false;
    }

    public static void Load_Interstitial(string adUnit) => Log("Load_Interstitial " + adUnit);

    public static void Show_Interstitial(string adUnit) => Log("Show_Interstitial " + adUnit);

    public static void ShowBanner() => Log("ShowBanner");

    public static void HideBanner() => Log("HideBanner");
}

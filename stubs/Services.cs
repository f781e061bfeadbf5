// Stand-ins for the outside services that src/ calls: the ad networks (AdmobAd, AdsHandler,
// UnityAdsHelper) and analytics (GoogleAnalytics). None is reached from here; each prints what it
// was asked to do.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }
    public void LoadInterstitialAd(bool hidden) { Engine.Print("ad: interstitial loaded"); }
    public void ShowInterstitialAd() { Engine.Print("ad: interstitial shown"); }
}

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();

    public void LoadAd() { Engine.Print("ad: video loaded"); }
}

public static class UnityAdsHelper
{
    public static void ShowAd() { Engine.Print("ad: video shown"); }
}

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();

    public void LogScreen(string title) { Engine.Print("analytics: screen " + title); }
}

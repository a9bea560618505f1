// Stand-in for the Adsorb ads SDK's AdsorbAds (ad network not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Answers on the next frame: a load is ready, a rewarded ad is granted then dismissed; if !Available, loads and shows fail.</summary>
public class AdsorbAds : MonoBehaviour
{
    public static bool Available = true;
    public static readonly List<string> Shown = new List<string>();

    private static readonly List<Action> pending = new List<Action>();
    private static AdsorbAds runner;

    public static void LoadNeutralAd(string title, string message, bool autoShow)
    {
        Later(() => Raise(Available ? AdsorbEvents.adsorbOnNeutralRewardedAdReady : AdsorbEvents.adsorbOnNeutralRewardedAdUnavailable, "neutral"));
    }

    public static void ShowNeutralAd()
    {
        ShowRewarded("neutral", AdsorbEvents.adsorbOnNeutralRewardGranted, AdsorbEvents.adsorbOnNeutralRewardedAdDismissed, AdsorbEvents.adsorbOnNeutralRewardedAdFailed);
    }

    public static void LoadHelperAd(string title, string message, string reward, string button, bool autoShow)
    {
        Later(() => Raise(Available ? AdsorbEvents.adsorbOnHelperRewardedAdReady : AdsorbEvents.adsorbOnHelperRewardedAdUnavailable, "helper"));
    }

    public static void ShowHelperAd()
    {
        ShowRewarded("helper", AdsorbEvents.adsorbOnHelperRewardGranted, AdsorbEvents.adsorbOnHelperRewardedAdDismissed, AdsorbEvents.adsorbOnHelperRewardedAdFailed);
    }

    public static void LoadSuccessAd(string title, string message, bool autoShow)
    {
        Later(() => Raise(Available ? AdsorbEvents.adsorbOnSuccessRewardedAdReady : AdsorbEvents.adsorbOnSuccessRewardedAdUnavailable, "success"));
    }

    public static void ShowSuccessAd()
    {
        ShowRewarded("success", AdsorbEvents.adsorbOnSuccessRewardGranted, AdsorbEvents.adsorbOnSuccessRewardedAdDismissed, AdsorbEvents.adsorbOnSuccessRewardedAdFailed);
    }

    public static void ShowInterstitialAd()
    {
        bool ok = Show("interstitial");
        Later(() => { Action a = ok ? AdsorbEvents.adsorbOnInterstitialAdDismissed : AdsorbEvents.adsorbOnInterstitialAdFailed; if (a != null) a(); });
    }

    private static void ShowRewarded(string kind, Action<string> granted, Action<string> dismissed, Action<string> failed)
    {
        if (Show(kind))
            Later(() => { Raise(granted, kind); Raise(dismissed, kind); });
        else
            Later(() => Raise(failed, kind));
    }

    private static bool Show(string kind)
    {
        if (Available) Shown.Add(kind);
        return Available;
    }

    private static void Raise(Action<string> e, string filterName)
    {
        if (e != null) e(filterName);
    }

    private static void Later(Action a)
    {
        pending.Add(a);
        if (runner == null)
        {
            GameObject go = new GameObject("AdsorbAds");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<AdsorbAds>();
        }
    }

    void Update()
    {
        Action[] now = pending.ToArray();
        pending.Clear();
        foreach (Action a in now) a();
    }
}

// Stand-in for the Adsorb ads SDK's AdsorbEvents (ad network not available here).
using System;

/// <summary>The SDK's callbacks; AdsorbAds raises them.</summary>
public static class AdsorbEvents
{
    public static Action adsorbOnInterstitialAdsAvailable;
    public static Action adsorbOnInterstitialAdDismissed;
    public static Action adsorbOnInterstitialAdFailed;

    public static Action<string> adsorbOnSuccessRewardedAdReady;
    public static Action<string> adsorbOnSuccessRewardedAdUnavailable;
    public static Action<string> adsorbOnSuccessRewardedAdDismissed;
    public static Action<string> adsorbOnSuccessRewardedAdFailed;
    public static Action<string> adsorbOnSuccessRewardGranted;

    public static Action<string> adsorbOnHelperRewardedAdReady;
    public static Action<string> adsorbOnHelperRewardedAdUnavailable;
    public static Action<string> adsorbOnHelperRewardedAdDismissed;
    public static Action<string> adsorbOnHelperRewardedAdFailed;
    public static Action<string> adsorbOnHelperRewardGranted;

    public static Action<string> adsorbOnNeutralRewardedAdReady;
    public static Action<string> adsorbOnNeutralRewardedAdUnavailable;
    public static Action<string> adsorbOnNeutralRewardedAdDismissed;
    public static Action<string> adsorbOnNeutralRewardedAdFailed;
    public static Action<string> adsorbOnNeutralRewardGranted;

    public static Action<int> adsorbOnVirtualCurrencyGranted;
    public static Action<int> adsorbOnMultiplayerGameStarted;
    public static Action adsorbOnMultiplayerGameEnded;
    public static Action<string> adsorbOnCommandResultReceived;
    public static Action adsorbOnShowMoreGamesDismissed;
}

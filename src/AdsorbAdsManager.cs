/*
 * Connects the game to the AdsorbAds calls and the AdsorbEvents callbacks for three rewarded ad
 * flows (neutral, helper, success) and for interstitials. Static methods start a load or a show,
 * and instance handlers react to the events that follow; OnEnable subscribes those handlers and
 * OnDisable removes them. Each rewarded flow keeps a static flag that its granted callback sets
 * and its dismissed callback reads and then clears, so a reward is paid only when a grant arrives
 * before dismissal. The helper and success flows show their ad as soon as its ready event fires.
 * When one of them is unavailable, fails or is dismissed without a grant, PopUps.Instance.EndGame
 * is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsorbAdsManager : MonoBehaviour
{
    public enum SuccessType
    {
        CHALLENGE,
        HIGHSCORE
    }

    /// <summary>
    /// Public readiness flag for the neutral ad, so callers can check it before calling
    /// ShowNeutralAd. Only the neutral ready event sets it to true; loading, showing,
    /// unavailability and dismissal all clear it.
    /// </summary>
    public static bool HasNeutralAds = false;
    
    /// <summary>
    /// Set by the helper grant event, then read and reset by the helper dismissed handler; a helper
    /// failure also clears it.
    /// </summary>
    private static bool ShuffleRewardSucessful;

    /// <summary>
    /// Set by the neutral grant event and read when the neutral ad is dismissed, which decides
    /// whether a coin or power-up reward is paid.
    /// </summary>
    private static bool NeutralAdSuccess = false;

    /// <summary>
    /// Success-flow counterpart of NeutralAdSuccess, read in adsorbOnSuccessRewardedAdDismissed.
    /// </summary>
    private static bool SuccessAdSuccess = false;

    /// <summary>
    /// Records which success prompt ShowSuccess last requested.
    /// </summary>
    private static SuccessType successType;

    public static void LoadNeutralAd()
    {
        Debug.Log("ADSORB - LoadNeutralAd");

        //no ads on Editor for now
        if(Application.isEditor)
        {
            return;
        }

        // Both flags are cleared before the load, so a grant or readiness left over from an
        // earlier ad cannot carry over. HasNeutralAds turns true again only when the ready event
        // fires.
        NeutralAdSuccess = false;
        HasNeutralAds = false;
        AdsorbAds.LoadNeutralAd("Earn Coins","Watch an offer in a minute or less and earn coins!",false);
    }

    public static void ShowNeutralAd()
    {
        Debug.Log("ADSORB - ShowNeutralAd");

        // Unlike the other entry points, this has no editor check. After the show call, both flags
        // are cleared, so the same ready state cannot trigger a second show; the grant event that
        // follows sets NeutralAdSuccess again.
        AdsorbAds.ShowNeutralAd();
        NeutralAdSuccess = false;
        HasNeutralAds = false;
    }

    public void adsorbOnNeutralRewardedAdReady(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnNeutralRewardedAdReady");
        HasNeutralAds = true;
    }

    public void adsorbOnNeutralRewardedAdUnavailable(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnNeutralRewardedAdUnavailable");
        HasNeutralAds = false;
    }

    public void adsorbOnNeutralRewardedAdDismissed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnNeutralRewardedAdDismissed");
        // A dismissal with no prior grant pays nothing and only resets the flags below.
        if(NeutralAdSuccess)
        {
            // Allows only the two portrait orientations and then switches to auto-rotation, so the
            // screen can turn back only to portrait after the ad.
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToPortrait = true;
            Screen.orientation = ScreenOrientation.AutoRotation;

            // The two visibility checks are independent: if both menus are visible, both rewards
            // are paid, and if neither is, the grant has no effect.
            if (MorePowerupUI.Instance.IsVisible())
            {
                MorePowerupUI.Instance.EarnPowerUp();
            }

            if (GameOverMenu.Instance.IsVisible())
            {
                StartCoroutine(GameOverMenu.Instance.EarnCoins());
            }
        }
        
        // Cleared on every dismissal, so a new LoadNeutralAd and ready event are needed before
        // HasNeutralAds is true again.
        NeutralAdSuccess = false;
        HasNeutralAds = false;
    }

    public void adsorbOnNeutralRewardedAdFailed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnNeutralRewardedAdFailed");
        // A failure drops any grant but leaves HasNeutralAds as it was.
        NeutralAdSuccess = false;
    }

    public void adsorbOnNeutralRewardGranted(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnNeutralRewardGranted");
        NeutralAdSuccess = true;
    }

    public static void ShowInterstitail()
    {
        Debug.Log("ADSORB - ShowInterstitail");

        //no ads on Editor for now
        if(Application.isEditor)
        {
            return;
        }

        AdsorbAds.ShowInterstitialAd();
    }

    public void adsorbOnInterstitialAdsAvailable()
    {
        Debug.Log("ADSORB - adsorbOnInterstitialAdsAvailable");
    }

    public void adsorbOnInterstitialAdDismissed()
    {
        Debug.Log("ADSORB - adsorbOnInterstitialAdDismissed");
    }

    public void adsorbOnInterstitialAdFailed()
    {
        Debug.Log("ADSORB - adsorbOnInterstitialAdFailed");
    }

    //////HELPER///////
    public static void ShowHelper()
    {
        Debug.Log("ADSORB - ShowHelper");
        //no ads on Editor for now
        if(Application.isEditor)
        {
            return;
        }

        // Only loads the helper ad; it is shown later from adsorbOnHelperRewardedAdReady, so this
        // prompt appears without another call.
        AdsorbAds.LoadHelperAd("Free Shuffle Boost!","Watch a short message to get an extra","shuffle boost","Tap to get a free shuffle",false);
    }

    public void adsorbOnHelperRewardedAdReady(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnHelperRewardedAdReady");
        AdsorbAds.ShowHelperAd();
    }

    public void adsorbOnHelperRewardedAdUnavailable(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnHelperRewardedAdUnavailable");
        // With no helper ad to offer, the game ends straight away.
        PopUps.Instance.EndGame();
    }

    public void adsorbOnHelperRewardedAdDismissed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnHelperRewardedAdDismissed");
        // The free shuffle is applied only if the grant event arrived before dismissal; otherwise
        // the game ends.
        if(ShuffleRewardSucessful)
        {
            StartCoroutine(FreeShuffle());
        }
        else
        {
            PopUps.Instance.EndGame();
        }

        // Reset after either branch, so the next helper ad must earn its own grant.
        ShuffleRewardSucessful = false;
    }

    public void adsorbOnHelperRewardedAdFailed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnHelperRewardedAdFailed");
        ShuffleRewardSucessful = false;
        // A failure ends the game without waiting for a dismissal.
        PopUps.Instance.EndGame();
    }

    public void adsorbOnHelperRewardGranted(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnHelperRewardGranted");
        ShuffleRewardSucessful = true;
    }

    IEnumerator FreeShuffle() 
    {
        Debug.Log("ADSORB - FreeShuffle");
        // Selects the shuffle slot and adds one to its remaining count, then waits for
        // GameLogic.ApplyPowerUp to finish before reading its result.
        PowerUpSlot.CurrentSelection = PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_SHUFFLE);
        PowerUpSlot.CurrentSelection.RemainingPowerUps++;
        yield return StartCoroutine(GameLogic.ApplyPowerUp());

        // The turn is advanced and the state recorded only when the apply reports success.
        if (GameLogic.ApplyPowerUpSucessful)
        {
            GameStat.ProgressTurn();
            GameStateManager.AddState();
        }

        // The selection is cleared whether or not the apply succeeded.
        PowerUpSlot.CurrentSelection = null;

        // If the board has no empty slot left after the shuffle, the game is marked over.
        if (Board.Instance.GetEmptySlotCount() == 0)
        {
            GameLogic.MarkGameOver();
        }
    }

////SUCCESS/////

    public static void ShowSuccess(SuccessType type)
    {
        Debug.Log("ADSORB - ShowSuccess");

        //no ads on Editor for now
        if(Application.isEditor)
        {
            return;
        }

        // The type is stored and any old grant is dropped before the load begins.
        successType = type;
        SuccessAdSuccess = false;
        
        // SuccessType has two values, so exactly one of these two loads runs for any value passed
        // in.
        if(type == SuccessType.CHALLENGE)
        {
            AdsorbAds.LoadSuccessAd("Completed Challenge!","Get 50 Free Coins",false);
        }

        if(type == SuccessType.HIGHSCORE)
        {
            AdsorbAds.LoadSuccessAd("High Score!","Get 50 Free Coins",false);
        }
    }

    public void adsorbOnSuccessRewardedAdReady(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnSuccessRewardedAdReady");
        // The grant flag is cleared again just before showing, so only a grant for this showing is
        // counted.
        SuccessAdSuccess = false;
        AdsorbAds.ShowSuccessAd();
    }

    public void adsorbOnSuccessRewardedAdUnavailable(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnSuccessRewardedAdUnavailable");
        PopUps.Instance.EndGame();
    }

    public void adsorbOnSuccessRewardedAdDismissed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnSuccessRewardedAdDismissed");
        // With a grant, the reward panel opens; without one, the game ends.
        if(SuccessAdSuccess)
        {
            PanelRewardSuccess.Show();
        }
        else
        {
            PopUps.Instance.EndGame();
        }

        // Cleared after either branch so the next success ad starts with no grant.
        SuccessAdSuccess = false;
    }

    public void adsorbOnSuccessRewardedAdFailed(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnSuccessRewardedAdFailed");
        // The game ends on failure; the flag is left as it is, but ShowSuccess and the ready
        // handler both clear it before the next showing.
        PopUps.Instance.EndGame();
    }

    public void adsorbOnSuccessRewardGranted(string filterName)
    {
        Debug.Log("ADSORB - adsorbOnSuccessRewardGranted");
        SuccessAdSuccess = true;
    }

    /// <summary>
    /// These subscriptions must mirror OnDisable exactly, so that a disabled object receives no
    /// callbacks. Several handlers start coroutines, which need this component to be active.
    /// </summary>
    void OnEnable()
    {
        AdsorbEvents.adsorbOnInterstitialAdsAvailable += adsorbOnInterstitialAdsAvailable;
        AdsorbEvents.adsorbOnInterstitialAdDismissed += adsorbOnInterstitialAdDismissed;
        AdsorbEvents.adsorbOnInterstitialAdFailed += adsorbOnInterstitialAdFailed;

        AdsorbEvents.adsorbOnSuccessRewardedAdReady += adsorbOnSuccessRewardedAdReady;
        AdsorbEvents.adsorbOnSuccessRewardedAdUnavailable += adsorbOnSuccessRewardedAdUnavailable;
        AdsorbEvents.adsorbOnSuccessRewardedAdDismissed += adsorbOnSuccessRewardedAdDismissed;
        AdsorbEvents.adsorbOnSuccessRewardedAdFailed += adsorbOnSuccessRewardedAdFailed;
        AdsorbEvents.adsorbOnSuccessRewardGranted += adsorbOnSuccessRewardGranted;

        AdsorbEvents.adsorbOnHelperRewardedAdReady += adsorbOnHelperRewardedAdReady;
        AdsorbEvents.adsorbOnHelperRewardedAdUnavailable += adsorbOnHelperRewardedAdUnavailable;
        AdsorbEvents.adsorbOnHelperRewardedAdDismissed += adsorbOnHelperRewardedAdDismissed;
        AdsorbEvents.adsorbOnHelperRewardedAdFailed += adsorbOnHelperRewardedAdFailed;
        AdsorbEvents.adsorbOnHelperRewardGranted += adsorbOnHelperRewardGranted;

        AdsorbEvents.adsorbOnNeutralRewardedAdReady += adsorbOnNeutralRewardedAdReady;
        AdsorbEvents.adsorbOnNeutralRewardedAdUnavailable += adsorbOnNeutralRewardedAdUnavailable;
        AdsorbEvents.adsorbOnNeutralRewardedAdDismissed += adsorbOnNeutralRewardedAdDismissed;
        AdsorbEvents.adsorbOnNeutralRewardedAdFailed += adsorbOnNeutralRewardedAdFailed;
        AdsorbEvents.adsorbOnNeutralRewardGranted += adsorbOnNeutralRewardGranted;

        AdsorbEvents.adsorbOnVirtualCurrencyGranted += adsorbOnVirtualCurrencyGranted;
        
        AdsorbEvents.adsorbOnMultiplayerGameStarted += adsorbOnMultiplayerGameStarted;
        AdsorbEvents.adsorbOnMultiplayerGameEnded += adsorbOnMultiplayerGameEnded;
        AdsorbEvents.adsorbOnCommandResultReceived += adsorbOnCommandResultReceived;
        AdsorbEvents.adsorbOnShowMoreGamesDismissed += adsorbOnShowMoreGamesDismissed;
    }
    void OnDisable()
    {
        // Each handler added in OnEnable is removed here, so re-enabling the object does not
        // subscribe any handler twice.
        AdsorbEvents.adsorbOnInterstitialAdsAvailable -= adsorbOnInterstitialAdsAvailable;
        AdsorbEvents.adsorbOnInterstitialAdDismissed -= adsorbOnInterstitialAdDismissed;
        AdsorbEvents.adsorbOnInterstitialAdFailed -= adsorbOnInterstitialAdFailed;

        AdsorbEvents.adsorbOnSuccessRewardedAdReady -= adsorbOnSuccessRewardedAdReady;
        AdsorbEvents.adsorbOnSuccessRewardedAdUnavailable -= adsorbOnSuccessRewardedAdUnavailable;
        AdsorbEvents.adsorbOnSuccessRewardedAdDismissed -= adsorbOnSuccessRewardedAdDismissed;
        AdsorbEvents.adsorbOnSuccessRewardedAdFailed -= adsorbOnSuccessRewardedAdFailed;
        AdsorbEvents.adsorbOnSuccessRewardGranted -= adsorbOnSuccessRewardGranted;

        AdsorbEvents.adsorbOnHelperRewardedAdReady -= adsorbOnHelperRewardedAdReady;
        AdsorbEvents.adsorbOnHelperRewardedAdUnavailable -= adsorbOnHelperRewardedAdUnavailable;
        AdsorbEvents.adsorbOnHelperRewardedAdDismissed -= adsorbOnHelperRewardedAdDismissed;
        AdsorbEvents.adsorbOnHelperRewardedAdFailed -= adsorbOnHelperRewardedAdFailed;
        AdsorbEvents.adsorbOnHelperRewardGranted -= adsorbOnHelperRewardGranted;

        AdsorbEvents.adsorbOnNeutralRewardedAdReady -= adsorbOnNeutralRewardedAdReady;
        AdsorbEvents.adsorbOnNeutralRewardedAdUnavailable -= adsorbOnNeutralRewardedAdUnavailable;
        AdsorbEvents.adsorbOnNeutralRewardedAdDismissed -= adsorbOnNeutralRewardedAdDismissed;
        AdsorbEvents.adsorbOnNeutralRewardedAdFailed -= adsorbOnNeutralRewardedAdFailed;
        AdsorbEvents.adsorbOnNeutralRewardGranted -= adsorbOnNeutralRewardGranted;

        AdsorbEvents.adsorbOnVirtualCurrencyGranted -= adsorbOnVirtualCurrencyGranted;
        
        AdsorbEvents.adsorbOnMultiplayerGameStarted -= adsorbOnMultiplayerGameStarted;
        AdsorbEvents.adsorbOnMultiplayerGameEnded -= adsorbOnMultiplayerGameEnded;
        AdsorbEvents.adsorbOnCommandResultReceived -= adsorbOnCommandResultReceived;
        AdsorbEvents.adsorbOnShowMoreGamesDismissed -= adsorbOnShowMoreGamesDismissed;
    }

////UNUSED////

    public void adsorbOnVirtualCurrencyGranted(int amount)
    {
        // This handler and the four below it only log, so these events leave game state unchanged.
        Debug.Log("ADSORB - adsorbOnVirtualCurrencyGranted");
    }

    public void adsorbOnMultiplayerGameStarted(int randomSeed)
    {
        Debug.Log("ADSORB - adsorbOnMultiplayerGameStarted");
    }

    public void adsorbOnMultiplayerGameEnded()
    {
        Debug.Log("ADSORB - adsorbOnMultiplayerGameEnded");
    }

    public void adsorbOnCommandResultReceived(string result)
    {
        Debug.Log("ADSORB - adsorbOnCommandResultReceived");
    }

    public void adsorbOnShowMoreGamesDismissed()
    {
        Debug.Log("ADSORB - adsorbOnShowMoreGamesDismissed");
    }
}

/*
 * A scene-wide singleton that wraps the HeyZapHelper ad calls and hands out rewards afterwards.
 * PlayRewardVideoAd checks that a video is available, pauses sound and shows it; otherwise it
 * shows an error popup and resumes recording. EarnReward limits auto-rotation to portrait, then
 * rewards whichever of MorePowerupUI or GameOverMenu is visible and runs any pending tile-destroy
 * request. Update runs two countdowns that, once armed with a positive value, call EarnReward or
 * PopUps.EndGame when they expire.
 */
using UnityEngine;

public class ADS : MonoBehaviour
{
	// This instance is initialized during Awake
	public static ADS Instance;

    public bool AlreadyWatchedVideoAds;

    private bool rewardSuccessful;
    /// <summary>
    /// Read and cleared in EarnReward, so the meteor effect runs once for each time the flag is
    /// raised.
    /// </summary>
    public bool RequestDestroySomeTiles;

    /// <summary>
    /// Countdown in seconds. While positive, Update subtracts frame time and fires once when it
    /// reaches zero or below. It then stays non-positive, so it does not fire again until it is set
    /// again.
    /// </summary>
    private float QueueEarnReward = 0f;
    private float QueueEndGame = 0f;

    // Check Availability of Videos
    public static bool IsVideoEnable()
    {
        return HeyZapHelper.HasVideo();
	}

    // Check availability of Interstitials
    public static bool IsInterstitialEnable()
    {

        return HeyZapHelper.HasInterstitial();
	}

	void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
	}

	void OnDestroy()
	{
	}

    void Update()
    {
        if(QueueEarnReward > 0f)
        {
            QueueEarnReward -= Time.deltaTime;
            if(QueueEarnReward <= 0)
            {
                EarnReward();
            }
        }

        if (QueueEndGame > 0f)
        {
            QueueEndGame -= Time.deltaTime;
            if (QueueEndGame <= 0)
            {
                PopUps.Instance.EndGame();
            }
        }
    }

	// when video ad finish we need to reward the player
	public void EarnReward()
    {
        // Only the two portrait orientations are allowed before AutoRotation is switched on, so
        // the screen can rotate between portrait and upside-down portrait only.
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToPortrait = true;

        Screen.orientation = ScreenOrientation.AutoRotation;

        // The two checks are independent: if both panels are visible, both rewards are granted.
        if(MorePowerupUI.Instance.IsVisible())
        {
            MorePowerupUI.Instance.EarnPowerUp();
        }

        if(GameOverMenu.Instance.IsVisible())
        {
            StartCoroutine(GameOverMenu.Instance.EarnCoins());
        }

        if (RequestDestroySomeTiles)
        {
            EveryplayHelper.ResumeRecording();
            GameOverMenu.Instance.StartDistaterSomeMeteor();
            RequestDestroySomeTiles = false;
        }
	}

	public void PlayRewardVideoAd()
    {
        if (IsVideoEnable())
		{
		    SoundManager.Instance.Pause();

            // Sound is paused and the tracking flag is raised before the video is shown, so both
            // are in place when it starts.
            MixPanelHelper.IgnorePauseResumeTracking_EarningPowerup = true;

            ShowRewardedVideos();
		}
		else
		{
			// With no video there is no reward, only the popup. Recording resumes here because no
			// ad will take over the screen.
			PopUps.ShowAdErrorPopup ();
            EveryplayHelper.ResumeRecording();
		}
	}

    public void ShowInterstitail()
    {
        HeyZapHelper.ShowInterstitial();
    }

    public void LoadInterstitials()
    {
        HeyZapHelper.LoadInterstitial();
    }

    public void ShowRewardedVideos()
    {
        HeyZapHelper.ShowVideo();
    }

    public void LoadRewardedVideos()
    {
        HeyZapHelper.LoadVideo();
    }
}

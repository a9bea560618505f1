/*
 * Drives the end-of-game panel. Show fills in the score, bonus, tip and the destroy-or-rebuild
 * choice; then, while the panel is active, Update animates the experience bar and keeps the
 * free-gift timer and reward buttons in step. UI buttons call OnButtonPressed with a command
 * string, which can hide the panel behind OpenButton, start a disaster coroutine, reload a scene,
 * or start an ad or a share. Once a disaster sets CityDestroyed, later opens go to the
 * GameOverShareMenu newspaper instead of back to this panel. The static ShowExp, ShowLevel and
 * tipIndex outlive the instance, so the bar animation and the last tip carry across scene reloads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;

using System.Collections.Generic;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

public class GameOverMenu : MonoBehaviour
{
	/// <summary>
	/// Shown while the panel is hidden so the player can look at the board; pressing it, or Escape,
	/// sends "Open".
	/// </summary>
	public GameObject OpenButton;
	public GameObject Panel;
    public GameOverShareMenu PanelShare;

	public Text Body;
	public Button ButtonViewReplay;
	public Button ButtonShareEveryplay;

	public Button ButtonRebuild;
	public Button ButtonDestroy;
	public Button ButtonEarnCoins;
	public Button ButtonFreeGift;

	public Text TipText;
	public Text TextBonus;
	public Text TextLevel;
	public Text BestScoreText;

	public ConfetteSpawner confetteSpawner;

	/// <summary>
	/// Static, so the level and experience shown on the bar persist between games, and UpdateExp
	/// resumes counting from them rather than from zero.
	/// </summary>
	public static int ShowExp;
	public static int ShowLevel = 0;

	public ImageFlashing DestroyButtonFlash;
	public GameObject BarPivot;

	[HideInInspector]
	public static GameOverMenu Instance;

	private static int tipIndex = 0;

        public Text FreeCoinTimerText;

	/// <summary>
	/// Each tip ends in a newline and uses embedded breaks to fit TipText; ShowNewTip picks among
	/// these by index.
	/// </summary>
	private string[] tips = new string[] {
	"Mountains can be removed using \nthe bulldozer in Arcade mode.\n",
	"Save the Star powerup for \nhigh numbered matches.\n",
	"Keep each of the colors \nseparate.\n",
	"Higher numbered matches give \na higher score.\n",
	"Use the parking lot \nright away.\n",
	"Use the UNDO to go back 1 move.  \nIt's free!\n",	
	"Use the Church landmark \nto have a second parking lot.\n",
	"Store tiles that are not useful \nright now in the parking lot.\n",
	"Use the SHUFFLE powerup when \nmost of the board is filled.\n",
	"The Pirate Ship landmark \nis great for Arcade mode.\n",
	"Don't leave any powerups \nat the end of the game.\n",
	"Get advanced strategies under \nVideo Tips in the Settings Menu.\n"
	};

	/// <summary>
	/// Bar steps taken per frame, set in Show from the number of turns played so long games do not
	/// animate for too long.
	/// </summary>
	private int ShownExpGainSpeed = 1;


	/// <summary>
	/// Set once a coin video or free gift has been started, which keeps the earn-coins button
	/// hidden for the rest of this game-over screen.
	/// </summary>
	private bool EarnReward = false;
	/// <summary>
	/// Decides between the Destroy and Rebuild buttons in Show and whether "Open" returns to this
	/// panel or to the newspaper.
	/// </summary>
	public bool CityDestroyed = false;

	void Awake(){
		Instance = this;

		Panel.gameObject.SetActive (true);
		OpenButton.gameObject.SetActive (false);
		Panel.gameObject.SetActive (false);
	}


	void Update(){
		if (IsVisible ()) {
			
			ButtonShareEveryplay.interactable = EveryplayHelper.HasRecording ();
		}

		if (IsVisible () && Application.isEditor && Input.GetKeyDown (KeyCode.L)) {
            GameStat.AddExp(GameStat.GetExpTillNextLevel());
		}

        if (IsVisible())
        {
            if (GameStat.Levels >= 3)
            {

                // The stored timestamp marks when the next free gift becomes available; with none
                // saved, the fallback is five seconds in the past, so the gift shows as ready.
                DateTime currentTime = UnbiasedTime.Instance.Now();
                DateTime savedTime = UnbiasedTime.ReadTimestamp("_free_gift_time_new_", UnbiasedTime.Instance.Now().AddSeconds(-5));

				// Positive while the gift is still pending; for example, 90 seconds remaining
				// gives h 0, m 1, s 30, shown as "01:30" because the hour part is dropped when it
				// is zero.
				TimeSpan diff = savedTime - currentTime;

				int h = diff.Hours;
				int m = diff.Minutes;
				int s = diff.Seconds;

				if (diff.TotalMilliseconds >= 0)
                {
					FreeCoinTimerText.text = localize.Get(TextType._103_Free_gift_in) + " " + (h > 0 ? h.ToString("D2") + ":" : string.Empty) + m.ToString("D2") + ":" + s.ToString("D2");
                    FreeCoinTimerText.gameObject.SetActive(true);

                    // Which ad source decides whether a video is ready depends on the GameManager
                    // flag; the same flag picks the player in the "EarnCoin" command.
                    if (GameManager.SHOW_GOOGLE_ADS)
                    {
                        ButtonEarnCoins.gameObject.SetActive(ADS.IsVideoEnable() && !EarnReward);
                        
                    } else
                    {
                        ButtonEarnCoins.gameObject.SetActive(AdsorbAdsManager.HasNeutralAds && !EarnReward);
                    } 

                    ButtonFreeGift.gameObject.SetActive(false);



                }
                else
                {
                    // Gift is ready, so the timer and the coin video give way to the gift button.
                    ButtonFreeGift.gameObject.SetActive(true);
                    ButtonEarnCoins.gameObject.SetActive(false);
                    FreeCoinTimerText.gameObject.SetActive(false);
                }
            } else
            {
				ButtonFreeGift.gameObject.SetActive(false);
				ButtonEarnCoins.gameObject.SetActive(false);
				FreeCoinTimerText.gameObject.SetActive(false);
            }
        }

		// The bar animation is paused while an interstitial ad covers the screen, so the player
		// still sees it count up afterwards.
		bool bNotShowingInterstitialAD = !Tapdaq.showingInterstitial;

		if (IsVisible () && bNotShowingInterstitialAD) {
			UpdateExp ();
		}

		// Escape reopens the panel only while it is hidden behind OpenButton, that is, after
		// "View" or "Share".
		if (OpenButton.gameObject.activeSelf == true)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnButtonPressed("Open");
			}
		}
	}

	/// <summary>
	/// Called when a destruction sequence finishes; it skips this panel and shows the newspaper.
	/// </summary>
	public void OnDestroyDone () {
		OpenButton.SetActive (false);
        PanelShare.Show();
        CityDestroyed = true;
	}

    /// <summary>
    /// Clears saved undo states before undoing the game over, so the player continues on the
    /// damaged board without being able to step back past the disaster.
    /// </summary>
    public void OnDisasterSomeMeteor(){
        CityDestroyed = true;
        GameStateManager.ClearPreviousStates();
        Panel.SetActive(false);
        GameLogic.UndoGameOver();
    }

    public void StartDistaterSomeMeteor()
    {
        Panel.SetActive(false);
        StartCoroutine(GameLogic.DisasterSomeMeteor());

    }

	/// <summary>
	/// Every command is tested with its own if, so an unknown string does nothing and each known
	/// one runs only its own block.
	/// </summary>
	public void OnButtonPressed (string str){
		
		if (str.Equals ("Open")) {
		    // After a disaster there is nothing left to rebuild here, so the newspaper is shown
		    // instead of the score panel.
		    if (CityDestroyed)
            {
                OpenButton.SetActive(false);
                PanelShare.Show();

            } else
            {
                Show();
                Panel.GetComponent<FadeScript>().StartFadeIn();
            }

        }

		if (str.Equals ("View")) {
            HudManager.Instance.BottomButtonBar.SetActive(false);
            OpenButton.gameObject.SetActive(true);
			Panel.SetActive(false);
		}
		
		// A finished tutorial game switches the mode to Normal before the reload, so the player is
		// not dropped back into the tutorial.
		if (str.Equals ("Rebuild")) {
			if (MainMenu.SelectedMode.Contains("Tutorial") && GameStat.SimpleTutorialCompleted) {
				MainMenu.SelectedMode = "Normal";
			}
			Application.LoadLevel (GameManager.GAME_NAME);
			GameManager.Clear ();
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
		}

        if (str.Equals("DestroySomeTiles"))
        {
            PopUps.ShowWatchVideoPopup();

        }

        // Only the dinosaur and meteor disasters start a coroutine; any other value just hides the
        // panel and marks the city destroyed.
        if (str.Equals ("Destroy")) {
			Panel.SetActive (false);
            if (NewCityStorePanelDisasters.CurrentDisaster == DISASTERS.DINO)
                StartCoroutine(GameLogic.DistasterDino());
            if (NewCityStorePanelDisasters.CurrentDisaster == DISASTERS.METEOR)
                StartCoroutine(GameLogic.DistasterMeteor());

            SoundManager.Play (SoundManager.Instance.ClipButtonClick);
            CityDestroyed = true;
		}
		
		if (str.Equals ("New")) {
			if (GameStat.ActiveGame) MixPanelHelper.TrackGameComplete();
			MixPanelHelper.TrackMenuClicked();
			if (MainMenu.SelectedMode.Contains("Tutorial") && GameStat.SimpleTutorialCompleted) {
				MainMenu.SelectedMode = "Normal";
			}
			GameManager.Clear();
            Application.LoadLevel("GameSimple");
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
		}
		
		if (str.Equals ("Feedback")) {
			ShareManager.SendFeedback();
		}
		
		if (str.Equals ("ShareReplay")) {
			EveryplayHelper.ShareRecording();
		}

		if (str.Equals ("ForcedGG")) {
			GameLogic.MarkGameOver();
		}
		
		if (str.Equals ("Tip")) {
			SoundManager.Play (SoundManager.Instance.ClipClickUp);
			ShowNewTip();
		}

		if (str.Equals ("Share")) {
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
            OpenButton.gameObject.SetActive(true);
            Panel.SetActive(false);
			ShareManager.SetOnShareComplete (OnShareCompleted);
			ShareManager.OnButtonPressed_Share ();
			MixPanelHelper.TrackStartedSharing();
		}

		if (str.Equals ("ShareEveryplay")) {
            Debug.Log("ShareEveryplay");
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
			EveryplayHelper.ShareRecording();
		}
		
		// EarnReward is set as soon as the ad is requested, whether or not it is then watched, so
		// the button cannot be pressed twice.
		if (str.Equals ("EarnCoin")) {
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
            if (GameManager.SHOW_GOOGLE_ADS)
            {
                ADS.Instance.PlayRewardVideoAd();
            } else
            {
                AdsorbAdsManager.ShowNeutralAd();
            } 

			EarnReward = true;
		}

		if (str.Equals ("FreeGift")) {
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);

			PanelFreeGift.Show();
			SoundManager.Play (SoundManager.Instance.ClipCombine);

			EarnReward = true;
		}
	}
	
	public void OnShareCompleted(DiffusionPlatform platform){
		MixPanelHelper.TrackSharedCompleted (platform.ToString() );
	}
	
	/// <summary>
	/// Must run with the city's final stats in place, because it reads the score, turns, coins and
	/// experience from GameStat.
	/// </summary>
	public void Show()
	{
        HudManager.Instance.BottomButtonBar.SetActive(true);
	    BestScoreText.text = string.Empty + GameStat.GetHigestScoreMode(GameLogic.currentGameMode);
		ADS.Instance.LoadRewardedVideos ();

        PanelReviewPrompt.Show();
		confetteSpawner.Explode ();

		// Exactly one of Destroy and Rebuild is visible, chosen by CityDestroyed.
		ButtonDestroy.gameObject.SetActive(!this.CityDestroyed);
		ButtonRebuild.gameObject.SetActive(this.CityDestroyed);

		int turns = GameStat.Turns;
		int TotalExp = GameStat.GetExtraExp();
		int ExpEarned = turns + TotalExp;
		if(GameManager.IS_FULL_GAME){
            Body.text = "Population: " +  GameStat.Scores + "\nYears in Office: " + GameStat.Turns + "\nCoins Earned: " + GameStat.CoinsEarnedDuringSingleGame;

		} else {
			Body.text = string.Empty + GameStat.Scores;
		}

		// The bonus fraction is shown as a percentage; for example, 0.15 becomes "15% " followed
		// by the localized word.
		TextBonus.text = (LevelUnlocksManager.GetResBonus () * 100).ToString () + "% " + localize.Get(TextType._95_Bonus);

		// Integer division: 30 turns gives 0 and is raised to 1 step per frame, while 200 turns
		// gives 5 steps per frame.
		ShownExpGainSpeed = Mathf.Max (1, GameStat.Turns / 40);
		UpdateExp ();

		OpenButton.gameObject.SetActive (false);
		Panel.SetActive (true);
		SoundManager.Play (SoundManager.Instance.ClipCityComplete);

		// The destroy button flashes only for players with at most one recorded game, drawing a
		// newcomer's eye to it.
		DestroyButtonFlash.ShouldFlash = (GameStat.GetGamePlayedTotal(0) <= 1);

		ShowNewTip();

        AdsorbAdsManager.LoadNeutralAd();
	}

	/// <summary>
	/// Advances the shown experience by up to ShownExpGainSpeed points toward the real GameStat
	/// values, carrying over into a new level whenever a level's requirement is reached.
	/// </summary>
	private void UpdateExp(){
		for(int i = 0; i < ShownExpGainSpeed; i ++){
			// Keeps stepping while either the shown level or the shown experience is behind the
			// real one, so a level gained with little leftover experience is still reached.
			if (ShowLevel < GameStat.Levels || ShowExp < GameStat.Exp) {
				int reqExp = GameStat.CalculateRequireExpForLevel (ShowLevel + 1);
				ShowExp ++;
				
				// On reaching the requirement the count restarts at zero for the next level; for
				// example, if level 3 needs 50, then 49 plus one gives level 3 with 0 experience.
				if (ShowExp >= reqExp) {
					ShowExp = 0;
					ShowLevel ++;
				}
				
				// Bar fill is progress toward the next level, used as the x scale of BarPivot,
				// from 0 to just under 1.
				float p = (float)ShowExp / (float)GameStat.CalculateRequireExpForLevel (ShowLevel + 1);
				TextLevel.text = string.Empty + ShowLevel;
				BarPivot.transform.localScale = new Vector3 (p, 1, 1);
			}
		}
	}

	/// <summary>
	/// Grants a single 20-coin payout with a popup and a sound, waits briefly, then refreshes the
	/// panel with the reward marked as taken.
	/// </summary>
	public IEnumerator EarnCoins(){
		int earnAmount = 20;
		int timeEarn = 1;

		float delay = 0.11f;
		for(int i = 0; i < timeEarn; i ++){
			GameStat.AddMoney(earnAmount, false);
			TextPopupManager.Instance.SpawnMoneyCollect(ButtonEarnCoins.gameObject, "+" + earnAmount, Color.yellow, 0.8f);
			SoundManager.Play (SoundManager.Instance.ClipCombine);
			yield return new WaitForSeconds(delay);
		}

		EarnReward = true;
		Show ();
	}

	/// <summary>
	/// Picks a random tip different from the one shown last; with a single tip the loop is skipped
	/// and it stays the same.
	/// </summary>
	private void ShowNewTip (){
		int temp = tipIndex;
		if (tips.Length > 1) {
			while (temp == tipIndex) {
				temp = UnityEngine.Random.Range(0, tips.Length);
			}
		}
		tipIndex = temp;
		
		TipText.text = tips [tipIndex];
	}

	/// <summary>
	/// Visibility is the active state of Panel itself, so the panel hidden behind OpenButton counts
	/// as not visible.
	/// </summary>
	public bool IsVisible (){
		return Panel.activeSelf;
	}
}

/*
 * Runs the daily challenge panel. StartChallenge derives a mode, a goal kind and a target from the
 * current day. Awake turns those static choices into the mode label, the help button and a score
 * or match section, and Update redraws the countdown and progress bar each frame. Progress comes
 * from GameStat, and TryRewardMoney pays once per calendar day, keeping a PlayerPrefs key built
 * from day of year and year. StartChallenge should run before Awake; otherwise both indices are
 * still 0 and Arcade with the score goal is shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
	
public class ChallengeMenu : MonoBehaviour {

	/// <summary>
	/// Target for slide down animation to appear
	/// </summary>
	public RectTransform OpenPanel;

    /// <summary>
    /// Button to open this panel
    /// </summary>
	public RectTransform OpenButton;
	/// <summary>
	/// Whole panel object; IsVisible reports its active state, and Open and Close switch it.
	/// </summary>
	public GameObject Root;
	
	/// <summary>
	/// "0" For arcade, "1" for QuickTap, and "2" for ZenMode
	/// </summary>
	public static int ChallengeModeIndex;

	/// <summary>
	/// "0" For Score, and "1" for CreateMatches
	/// </summary>
	public static int ChallengeGoalIndex;

	public Text textEndTimer;
	public Text textGameMode;
	public Text textReward;

	public Text textGoal_Create;
	public Text textStatus_Create;
	public GameObject progressPivot_Create;
    public GameObject ProgressGameObject_Create;
	public GameObject ModeGameObject_Create;

	public Text textGoal_Score;
	public Text textStatus_Score;
	public GameObject progressPivot_Score;
	public GameObject ProgressGameObject_Score;
	public GameObject ModeGameObject_Score;

	/// <summary>
	/// For debugging, change the challenges
	/// </summary>
	[HideInInspector]
	public static int dayOffset;

	public static ChallengeMenu Instance;

	//Help buttons
	public GameObject ButtonHelpZen;
	public GameObject ButtonHelpArcade;
	public GameObject ButtonHelpQuickTap;
	
	//Help panels
	public GameObject PanelHelpZen;
	public GameObject PanelHelpArcade;
	public GameObject PanelHelpQuickTap;

	//Reward notification icon
	public GameObject IconCompleteNotification;

	//Timer for hiding the help panel
	private float hideHelpDelay = -1f;

	//save which day our challenge started from using Day Of Year
	private static int start_day = -1;

	/// <summary>
	/// Target for whichever goal is active: a score for the score goal, a match count for the
	/// create goal. It stays 9000 until StartChallenge overwrites it, and 9000 matches none of the
	/// goal labels in Update.
	/// </summary>
	public static int GoalScore = 9000;
	/// <summary>
	/// Coins paid once per day on reaching the goal; textReward also shows this value.
	/// </summary>
	private int rewardAmt = 100;

	public bool IsVisible()
	{
		return Root.activeSelf;
	}

	public void Update()
	{
		// Outside challenge mode nothing runs here, including the reward check.
		if (!MainMenu.IsChallenge)
		{
			return;
		}

		//for showing help tooltip only
		if (hideHelpDelay > 0)
		{
			// Counts down the 4 seconds set by Help; on the frame it crosses zero, every help
			// panel is hidden.
			hideHelpDelay -= Time.deltaTime;
			if (hideHelpDelay <= 0)
			{
				OnButtonPressed("HideTooltip");
			}
		}

		if (Root.activeSelf)
		{
			DateTime now = DateTime.Now;

			int hourLeft = 0;
			int minLeft = 0;
			int secLeft = 0;

			// hourLeft works out to 23 minus the hour. At 20:15:30 it gives 7 - 3 - 1 = 3, minLeft
			// 44 and secLeft 29, shown as 03:44:29; at 10:00:00 it shows 13:59:59.
			hourLeft = 7 
					   - (now.Hour - 17) 
					   - 1;
			minLeft = (60 - now.Minute) - 1;
			secLeft = (60 - now.Second) -1;

			string endTimeString = string.Empty 
								   + hourLeft.ToString("D2") 
								   + ":" + minLeft.ToString("D2") 
								   + ":" + secLeft.ToString("D2");

			textEndTimer.text = localize.Get(TextType._77_Challenge_ends_in) + " " + endTimeString;

			//score challenge goal
			if (ModeGameObject_Score.activeSelf)
			{
				// The shown value is clamped to the goal so the bar never passes full width, but
				// TryRewardMoney gets the unclamped score.
				var curValSC = Mathf.Min(GameStat.Scores, GoalScore);
				TryRewardMoney(GameStat.Scores);

				DateTime timeKeyScc = DateTime.Now;
				// Same per-day key that TryRewardMoney writes; once today's reward is paid, the
				// bar shows full even if GameStat.Scores later falls below the goal.
				var rewardScTimeKey = "Notification_" + timeKeyScc.DayOfYear + "__" + timeKeyScc.Year;
				var rewardedSucc = PlayerPrefs.GetInt(rewardScTimeKey, 0);
				if (rewardedSucc != 0)
				{
					curValSC = GoalScore;
				}

				// Only the four score targets StartChallenge can pick have a label; any other
				// GoalScore leaves the text unchanged.
				if (GoalScore == 10000)
				{
					textGoal_Score.text = localize.Get(TextType._131_Score_10000);
				}
				if (GoalScore == 20000)
				{
					textGoal_Score.text = localize.Get(TextType._132_Score_20000);
				}
				if (GoalScore == 50000)
				{
					textGoal_Score.text = localize.Get(TextType._133_Score_50000);
				}
				if (GoalScore == 100000)
				{
					textGoal_Score.text = localize.Get(TextType._134_Score_100000);
				}

				textStatus_Score.text = string.Empty + Mathf.Min(curValSC, GoalScore) + "/" + GoalScore;
				// Bar width is the fraction reached, e.g. 2500 of 10000 scales x to 0.25.
				progressPivot_Score.transform.localScale = new Vector3((float)curValSC / (float)GoalScore, 1f, 1f);
			}

			//create challenge goal
			if (ModeGameObject_Create.activeSelf)
			{
				// Match progress follows the same clamp, reward call and per-day override as the
				// score goal.
				int curValCR = Mathf.Min(GameStat.NumberOfMatches, GoalScore);
				TryRewardMoney(GameStat.NumberOfMatches);

				DateTime timeKeyCR = DateTime.Now;
				var rewardCRTimeKey = "Notification_" + timeKeyCR.DayOfYear + "__" + timeKeyCR.Year;
				var rewardedCR = PlayerPrefs.GetInt(rewardCRTimeKey, 0);
				if (rewardedCR != 0)
				{
					curValCR = GoalScore;
				}

				if (GoalScore == 50)
				{
					textGoal_Create.text = localize.Get(TextType._129_Create_50_matches);
				}
				if (GoalScore == 100)
				{
					textGoal_Create.text = localize.Get(TextType._89_Create_100_matches);
				}
				if (GoalScore == 200)
				{
					textGoal_Create.text = localize.Get(TextType._83_Create_200_matches);
				}
				if (GoalScore == 500)
				{
					textGoal_Create.text = localize.Get(TextType._130_Create_500_matches);
				}

				// Below the goal the status reads e.g. 40/100; at or over it, including when
				// today's key forced curValCR to the goal, it reads Completed!.
				if (curValCR < GoalScore)
				{
					textStatus_Create.text = string.Empty + curValCR + "/" + GoalScore;
				}
				else
				{
					//goal reached
					textStatus_Create.text = "Completed!";
				}

				progressPivot_Create.transform.localScale = new Vector3((float)curValCR / (float)GoalScore, 1f, 1f);
			}

			textReward.text = string.Empty + rewardAmt;
		}
		else if (ModeGameObject_Score.activeSelf)
		{
			// With the panel hidden the reward is still checked every frame, and the section Awake
			// activated decides whether score or match count is used.
			TryRewardMoney(GameStat.Scores);
		}
		else
		{
			TryRewardMoney(GameStat.NumberOfMatches);
		}

		// Esc goes through the same path as the Close button.
		if (IsVisible() && Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonPressed("Close");
		}

	}

	/// <summary>
	/// Below the goal this returns at once. At or above it, the beat flag and theme unlock are set
	/// on every call. Payment, sounds, popup and fireworks happen only while today's key is 0 and
	/// input is not disabled. A frame with input disabled leaves the key at 0, so a later frame
	/// pays instead.
	/// </summary>
	private void TryRewardMoney(int progress)
	{
		if (progress < GoalScore)
		{
			return;
		}
		GameLogic.BeatDailyChallenge = true;
		PlayerPrefs.SetInt("_unlocked_space_theme_daily_challenge_", 1);

		DateTime rewardKey = DateTime.Now;
		string rewardDay = "Notification_" + rewardKey.DayOfYear + "__" + rewardKey.Year;
		var rewarded = PlayerPrefs.GetInt(rewardDay, 0);

		if (rewarded == 0 && !InputManager.ShouldDisableInput())
		{
			IconCompleteNotification.SetActive(true);
			GameStat.AddMoney(rewardAmt);
			SoundManager.Play(SoundManager.Instance.ClipCityComplete);
			PlayerPrefs.SetInt(rewardDay, 1);
			TextPopupManager.Instance.SpawnMoneyCollect(HudManager.Instance.ButtonGoal.gameObject, "+" + rewardAmt, Color.yellow, 0.8f);
			SoundManager.Play(SoundManager.Instance.ClipTutorialComplete);

			//Spawn fireworks
			for (int i = 0; i < Board.Instance.Cols; i++)
			{
				for (int j = 0; j < Board.Instance.Rows; j++)
				{
					BoardSlot boardSlot = Board.boardInfo.boardSlots[i, j];

					int roll = UnityEngine.Random.Range(0, 3);
					string path = string.Empty;

					if (roll == 0) { path = "Prefabs/FireWorkBlue"; }
					if (roll == 1) { path = "Prefabs/FireWorkGreen"; }
					if (roll == 2) { path = "Prefabs/FireWorkYellow"; }

					var fireWork = GameObjectSpawner.Spawn(path, boardSlot.transform.position + new Vector3(0, 0, -1));
					fireWork.AddComponent<DestroyOnAnimatorDone>();
					fireWork.transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));

					TSHelper.Play(78);
				}
			}
		}
	}

	/// <summary>
	/// Response to button retrieved from InspectorMethodProxy button callback
	/// </summary>
	public void OnButtonPressed(string type)
	{
		if (type.Equals("Open")) //from Button_Challenge
		{
			PopUps.HideWarnings();
			SoundManager.Play(SoundManager.Instance.ClipClickDown);

			//hide and reshow to avoid flicking
			ProgressGameObject_Score.SetActive(true);
			ProgressGameObject_Create.SetActive(true);

			Root.gameObject.SetActive(true);
			// Opening clears the completion badge.
			IconCompleteNotification.SetActive(false);
		}

		if (type.Equals("Close")) //from Button_Close
		{
			SoundManager.Play(SoundManager.Instance.ClipClickDown);
            // The exit runs as a coroutine, so Root stays active until PlayExit's first animation
            // finishes.
            StartCoroutine(PlayExit());
			OnButtonPressed("HideTooltip");

			// Only the first Close ever, tracked by a PlayerPrefs flag, turns the badge back on.
			if (PlayerPrefs.GetInt("_extra_notifiy3", 0) == 0)
			{
				PlayerPrefs.SetInt("_extra_notifiy3", 1);
				Instance.IconCompleteNotification.SetActive(true);
			}
		}

        if (type.Equals("Help")) //from Button_Help
        {
			// Update hides the panel again after four seconds; pressing Help again restarts the
			// count.
			hideHelpDelay = 4f;

			if (ChallengeModeIndex == 0)
			{
				this.PanelHelpArcade.SetActive(true);
			}
			if (ChallengeModeIndex == 1)
			{
				this.PanelHelpQuickTap.SetActive(true);
			}
			if (ChallengeModeIndex == 2)
			{
				this.PanelHelpZen.SetActive(true);
			}
        }

		if (type.Equals("HideTooltip"))
		{
			this.PanelHelpZen.SetActive(false);
			this.PanelHelpArcade.SetActive(false);
			this.PanelHelpQuickTap.SetActive(false);
		}
	}

    /// <summary>
    /// Waits for FadeInLerp to end, then sets CloseQuestMenu and deactivates Root, then plays
    /// FlyOutLerp.
    /// </summary>
    private IEnumerator PlayExit()
    {
        yield return StartCoroutine(ChangeAnimation.FadeInLerp(OpenPanel, OpenButton));
        TutorialWalkthrough.CloseQuestMenu = true;

        Root.gameObject.SetActive(false);

        yield return StartCoroutine(ChangeAnimation.FlyOutLerp(OpenPanel, OpenButton));
    }


	/// <summary>
	/// This is initiated at the start of game to determine the game mode
	/// </summary>
	public static void StartChallenge()
	{
		DateTime timeKey = DateTime.Now;

		// Summing day and year makes consecutive days within a year step the mode by one, so modes
		// cycle 0, 1, 2, and dayOffset shifts that cycle; e.g. a sum of 10 gives 10 % 3 = 1,
		// QuickTap.
		start_day = timeKey.DayOfYear + dayOffset 
					//sum with the current year to differntiate challenge from different year
					+ timeKey.Year; 

		ChallengeModeIndex = start_day % 3;

		// Seeding with the day value makes the goal index and the roll below the same for every
		// call on that day.
		UnityEngine.Random.seed = start_day;
		ChallengeGoalIndex = UnityEngine.Random.Range(0, 2);

		// Each mode has two score targets and two match targets, chosen by a second seeded roll:
		// Arcade 20000/50000 or 100/200, QuickTap 10000/20000 or 50/100, Zen 50000/100000 or
		// 200/500.
		if (ChallengeModeIndex == 0) // ARCADE
		{
			if (ChallengeGoalIndex == 0) // Score
			{
				int roll = UnityEngine.Random.Range(0, 2);
				
				if (roll == 0)
				{
					GoalScore = 20000;
				}
				
				if (roll == 1)
				{
					GoalScore = 50000;
				}
			}

			if (ChallengeGoalIndex == 1) // Create
			{
				int roll = UnityEngine.Random.Range(0, 2);

				if (roll == 0)
				{
					GoalScore = 100;
				}

				if (roll == 1)
				{
					GoalScore = 200;
				}
			}
		}

		if (ChallengeModeIndex == 1) // QUICK
		{
			if (ChallengeGoalIndex == 0) // Score
			{
				int roll = UnityEngine.Random.Range(0, 2);

				if (roll == 0)
				{
					GoalScore = 10000;
				}
				
				if (roll == 1)
				{
					GoalScore = 20000;
				}
			}
			
			if (ChallengeGoalIndex == 1) // Create
			{
				int roll = UnityEngine.Random.Range(0, 2);

				if (roll == 0)
				{
					GoalScore = 50;
				}
				
				if (roll == 1)
				{
					GoalScore = 100;
				}
			}
		}

		if (ChallengeModeIndex == 2) // ZEN
		{
			if (ChallengeGoalIndex == 0) // Score
			{
				int roll = UnityEngine.Random.Range(0, 2);

				if (roll == 0)
				{
					GoalScore = 50000;
				}
				
				if (roll == 1)
				{
					GoalScore = 100000;
				}
			}
			
			if (ChallengeGoalIndex == 1) // Create
			{
				int roll = UnityEngine.Random.Range(0, 2);

				if (roll == 0)
				{
					GoalScore = 200;
				}
				
				if (roll == 1)
				{
					GoalScore = 500;
				}
			}
		}
	}

	void Awake()
	{
        // All three help buttons are hidden first, so only the current mode's button ends up
        // visible.
        ButtonHelpZen.SetActive(false);
        ButtonHelpQuickTap.SetActive(false);
        ButtonHelpArcade.SetActive(false);

		if (ChallengeModeIndex == 0) // ARCADE
		{
			textGameMode.text = localize.Get(TextType._79_Arcade);
			ButtonHelpArcade.SetActive(true);
		}

		if (ChallengeModeIndex == 1) // QUICK
		{
			textGameMode.text = localize.Get(TextType._80_QuickTap);
            ButtonHelpQuickTap.SetActive(true);
		}

		if (ChallengeModeIndex == 2) // ZEN
		{
			textGameMode.text = localize.Get(TextType._5_Zen);
            ButtonHelpZen.SetActive(true);
		}

		// Exactly one of the score and match sections stays active, and Update reads which one to
		// choose its progress source.
		if (ChallengeGoalIndex == 0) 
		{
			ModeGameObject_Score.SetActive(true);
			ModeGameObject_Create.SetActive(false);
		}

		if (ChallengeGoalIndex == 1) 
		{
			ModeGameObject_Score.SetActive(false);
			ModeGameObject_Create.SetActive(true);
		}

		// Close reaches the badge through this instance.
		Instance = this;

		// Progress bars stay hidden until Open turns them on.
		ProgressGameObject_Score.SetActive(false);
		ProgressGameObject_Create.SetActive(false);

		// Root is shown at start only in challenge mode.
		Root.gameObject.SetActive(MainMenu.IsChallenge);
	}
}

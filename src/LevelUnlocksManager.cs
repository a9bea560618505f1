/*
 * Gates tutorials, modes, power-ups and UI on the player's level from GameStat.Levels, stores
 * tutorial completion as PlayerPrefs ints, and runs a level-progress panel. IsUnlocked compares
 * the current level with GetRequiredLevel, and TryAutoTutorial combines it with the finished flags
 * to write the next tutorial into MainMenu.SelectedMode. OnTutorialCompleted sets the flag for the
 * tutorial mode that just ended. The panel registers itself as Instance in Awake and starts
 * hidden; Show and Hide toggle its Root together with all input.
 */
using UnityEngine;
using System.Collections;

public class LevelUnlocksManager : MonoBehaviour 
{
	/////////////////
	//Tutorial-related feature
	/////////////////
	public static string tutorialStr0 = "_Finished_tutorial_0_";
	public static string tutorialStr1 = "_Finished_tutorial_1_";
	public static string tutorialStr2 = "_Finished_tutorial_2_";
	public static string tutorialStr3 = "_Finished_tutorial_3_";
	public static string tutorialStr4 = "_Finished_tutorial_4_";
	/// <summary>
	/// The non-full game records its first tutorial under tutorialStr0 and the full game under
	/// tutorialStr1, so the two are tracked apart.
	/// </summary>
	public static bool FinishedTutorialA1()
	{
		return IsFinished(GameManager.IS_FULL_GAME ? tutorialStr1 : tutorialStr0);
	}
	public static bool IsFinished(string str)
	{
		// A missing key reads as 0, so a tutorial counts as finished only once MarkFinish has
		// stored 1.
		return PlayerPrefs.GetInt(str, 0) == 1;
	}
	public static void MarkFinish(string str)
	{
		PlayerPrefs.SetInt(str, 1);
	}
	//Call every game over
	public static void OnTutorialCompleted()
	{
		// Outside the full game only TutorialA1 is recorded; any other mode leaves every flag
		// unchanged.
		if (!GameManager.IS_FULL_GAME) 
		{
			if(MainMenu.SelectedMode == "TutorialA1")
			{
				MarkFinish(tutorialStr0);
			}
		}
		else
		{
			if(MainMenu.SelectedMode == "TutorialA1")
			{
				MarkFinish(tutorialStr1);
			}
			if(MainMenu.SelectedMode == "TutorialB2")
			{
				MarkFinish(tutorialStr2);
			}
			if(MainMenu.SelectedMode == "TutorialB3")
			{
				MarkFinish(tutorialStr3);
			}
			if(MainMenu.SelectedMode == "TutorialB4")
			{
				MarkFinish(tutorialStr4);
			}
		}
	}

	//Call when perform "play-replay"
	public static void TryAutoTutorial()
	{
		// Tutorials are tried in the order A1, B3, B2, B4, and B3 is ahead of B2 because it
		// unlocks at level 2 rather than 4. If nothing matches, SelectedMode is left as it was.
		if (!GameManager.IS_FULL_GAME) 
		{
			if(!IsFinished(tutorialStr0))
			{
				MainMenu.SelectedMode = "TutorialA1";
				return;
			}
		}
		else
		{
			if(IsUnlocked(UNLOCK_FEATURES.Tutorial_1) && !IsFinished(tutorialStr1))
			{
				MainMenu.SelectedMode = "TutorialA1";
				return;
			}
			if(IsUnlocked(UNLOCK_FEATURES.Tutorial_3) && !IsFinished(tutorialStr3))
			{
				MainMenu.SelectedMode = "TutorialB3";
				return;
			}
			if(IsUnlocked(UNLOCK_FEATURES.Tutorial_2) && !IsFinished(tutorialStr2))
			{
				MainMenu.SelectedMode = "TutorialB2";
				return;
			}
			if(IsUnlocked(UNLOCK_FEATURES.Tutorial_4) && !IsFinished(tutorialStr4))
			{
				// When Tutorial4b4 coins were already earned, Normal mode is chosen instead of
				// TutorialB4.
				if(Tutorial4b4.AlreadyEarnedCoins())
				{
					MainMenu.SelectedMode = "Normal";
				}
				else
				{
					MainMenu.SelectedMode = "TutorialB4";
				}
				return;
			}
		}
	}

	/////////////////
	//Core: return true if feature is unlocked
	/////////////////
	public static bool IsUnlocked(UNLOCK_FEATURES type)
	{
		// At level 3, for example, Tutorial_3 (requires 2) is unlocked but Tutorial_2 (requires 4)
		// is not.
		int current = GameStat.Levels;
		int requireLevel = GetRequiredLevel(type);
		return current >= requireLevel;
	}
	
	/////////////////
	//Return required level defined by feature type.
	/////////////////
	public static int GetRequiredLevel(UNLOCK_FEATURES type)
	{
		if (!GameManager.IS_FULL_GAME)
		{
			return 1;
		}
		
		// PocketGamer mode inside a scene whose name contains "Game" drops every requirement to
		// level 1.
		if (MainMenu.SelectedMode.Equals("PocketGamer") && Application.loadedLevelName.Contains("Game")) 
		{
			return 1;
		}
		
		//Default is always unlocked
		if (type == UNLOCK_FEATURES.None) 
		{
			return 1;
		}
		
		// ===================================  Tutorials ====================================
		if (type == UNLOCK_FEATURES.Tutorial_2)
		{
			return 4;
		}
		if (type == UNLOCK_FEATURES.Tutorial_3)
		{
			return 2;
		}
		if (type == UNLOCK_FEATURES.Tutorial_4)
		{
			return 7;
		}
		// ===================================  Modes ====================================
		if (type == UNLOCK_FEATURES.Mode_Blitz)
		{
			return 8;
		}
		if (type == UNLOCK_FEATURES.Extra_Parkinglot_2)
		{
			return 10;
		}
		if (type == UNLOCK_FEATURES.Mode_Zen)
		{
			return 12;
		}
		if (type == UNLOCK_FEATURES.Extra_Billboard)
		{
			return 13;
		}
		if (type == UNLOCK_FEATURES.Mode_Arcade)
		{
			return 15;
		}
		// ===================================  PowerUp ====================================
		if (type == UNLOCK_FEATURES.PowerUp_Wild)
		{
			return 2;
		}
		if (type == UNLOCK_FEATURES.PowerUp_Crane)
		{
			return 2;
		}
		if (type == UNLOCK_FEATURES.PowerUp_Bulldozer)
		{
			return 2;
		}
		if (type == UNLOCK_FEATURES.PowerUp_Shuffle)
		{
			return 2;
		}
		// ===================================  UI ====================================
		if (type == UNLOCK_FEATURES.UI_Cityhall)
		{
			return 7;
		}
		if (type == UNLOCK_FEATURES.UI_ParkingSpace)
		{
			return 4;
		}
		
		// Types not listed, such as Tutorial_1, require level 0 and so are unlocked from the
		// start.
		return 0;
	}
	
	/////////////////
	//Provide bonus increment for resource building if condition conditions 
	/////////////////
	public static float GetResBonus()
	{
		int current = GameStat.Levels;
		// Level 2 gives 0.015 + 0.005 = 0.02, which matches the level-1 value, and level 4 gives
		// 0.025.
		if (current <= 1) 
		{
			return 0.02f;
		}
		else
		{
			return 0.015f + current * 0.0025f;
		}
	}

	/////////////////
	//Provide bonus increment for commercial building if condition conditions 
	/////////////////
	public static int GetComBonus()
	{
		int current = GameStat.Levels;
		// Integer division: levels 0 to 4 give 0, levels 5 to 9 give 1, and level 12 gives 2.
		return current / 5;
	}

	void Start()
	{
	}

	void Update () 
	{
		
	}
	
	//UI Button Pressed
	public void OnButtonPressed(string type)
	{
		// "Show" has no effect; only "Hide" plays the click and starts the exit animation, and
		// other strings are ignored.
		if (type.Equals("Show")) 
		{
		}
		if (type.Equals("Hide")) 
		{
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
			OnButtonPressed_Exit();
		}	
	}

	public void Show()
	{
		Root.gameObject.SetActive(true);
		
		InputManager.SetEnabledAllInput(false, false);
		
		// Fills the experience bar along x with the fraction of exp toward the next level, so 50
		// of 200 gives a scale of 0.25.
		float scale = (float) GameStat.Exp / (float)GameStat.CalculateRequireExpForLevel(GameStat.Levels + 1);
		ExpPivot.transform.localScale = new Vector3(scale, 1f,1f);
	}
	
	public void Hide()
	{
		Root.gameObject.SetActive(false);
		
		InputManager.SetEnabledAllInput(true, true);
	}
	
	public static bool IsVisible()
	{
		// Reads the static Instance, so a panel must have run Awake first.
		return Instance.Root.activeSelf;
	}
	
	public void OnButtonPressed_Exit()
	{
		StartCoroutine(PlayExit());
	}
	
	public IEnumerator PlayExit()
	{
		yield return StartCoroutine(ChangeAnimation.FadeInLerp(OpenPanel, OpenButton));
		// Hide runs only after FadeInLerp finishes and before FlyOutLerp starts, which restores
		// input partway through the exit.
		Hide();
		yield return StartCoroutine(ChangeAnimation.FlyOutLerp(OpenPanel, OpenButton));
	}

	public RectTransform OpenPanel;
	public RectTransform OpenButton;
	public GameObject Root;
	public GameObject ExpPivot;

	[HideInInspector]
	public static LevelUnlocksManager Instance;
	
	void Awake() 
	{
		// Instance points to the most recently awoken panel. Hiding here starts it invisible and
		// turns all input on.
		Instance = this;
		
		Hide();
	}
}

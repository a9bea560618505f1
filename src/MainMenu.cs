/*
 * Drives the main menu scene. Awake loads player stats, the city-store theme and disasters, picks
 * background sprites for the theme, and sets the city-store notification badge; Start then queues
 * the menu music. Each frame Update redraws the daily challenge countdown, sets the challenge
 * button's dim and flash state, and hides a timed lock popup. Button presses arrive as strings in
 * OnButtonPressed, which writes the chosen mode into the static SelectedMode and loads the game
 * scene. The mode, challenge and tutorial flags are static so they are still readable after the
 * scene change.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Mode name read after the game scene loads. It is set here to "Normal", "Zen", "Arcade",
    /// "Blitz" or "QuickTap", and to "TutorialA1" by the options panel.
    /// </summary>
    public static string SelectedMode = string.Empty;
    public static bool IsMultiplyer = false;

    public UnityEngine.UI.Image BackgroundBack;
    public UnityEngine.UI.Image BackgroundFront;

    public static bool IsChallenge = false;
    public UnityEngine.UI.Text challengeCountdown;
    public UnityEngine.UI.Image panel1;
    public UnityEngine.UI.Image panel2;
    public Button ButtonChallenge;

    public float ChallengeLockPopupTimer = 0.0f;
    public GameObject ChallengeLockPopup;
    public GameObject ChallengeLockImage;
    public ImageFlashing ButtonChallengeFlashing;

    /// <summary>
    /// PlayerPrefs key; a stored 1 means the tutorial was completed, and a missing key reads as 0.
    /// </summary>
    public static string completedTutorial = "CompletedTutorial";

    public static MainMenu Instance;

    private bool ShouldPlayBGM = true;
    /// <summary>
    /// Cleared by the options panel's NewGame button before it reloads the menu.
    /// </summary>
    public static bool AutoSelectModeOnce = true;
    /// <summary>
    /// Player level at which the challenge button unlocks; below it the button shows a lock and
    /// neither dims nor flashes.
    /// </summary>
    public static int CHALLENGE_UNLOCK_LEVEL = 8;
    /// <summary>
    /// Level from which the city-store notification badge may appear.
    /// </summary>
    private static int NotificationLevel = 8;

    public static void CompleteTutorial()
    {

        PlayerPrefs.SetInt(completedTutorial, 1);
    }
    public static bool GetCompletedTutorial()
    {
        return PlayerPrefs.GetInt(completedTutorial, 0) == 1;
    }

    private void Awake()
    {
        Instance = this;
        IsChallenge = false;
        GameStat.Load();
        // The badge shows only from level 8 on, and only until the player opens the city store at
        // or above that level, which stores 1 under this key.
        CityStoreNotification.SetActive(GameStat.Levels >= NotificationLevel && PlayerPrefs.GetInt("CLICKED_ON_CITY_STORE_MENU_AFTER_LEVEL", 0) == 0);

        ShouldPlayBGM = true;
        // The flag is static, so the theme loads once per run even though Awake runs each time the
        // menu scene reloads; disasters below reload every time.
        if (!alreadyLoadTheme)
        {
            NewCityStorePanelThemes.LoadTheme();
            alreadyLoadTheme = true;
        }
        NewCityStorePanelDisasters.LoadDisasters();

        LoadSprite();
        // Called here so the countdown text and lock image are filled in before the first frame
        // draws.
        Update();
    }

    public static bool alreadyLoadTheme = false;

    public GameObject CityStoreNotification;

    private void Start()
    {

        IsChallenge = false;
        if (ShouldPlayBGM)
        {
            // Replaces whatever was queued with only the menu track.
            SoundManager.JunkBox.Clear();
            SoundManager.JunkBox.Add(SoundManager.Instance.BGM_MENU);
            SoundManager.PlayJunkBox();
        }
        Update();
    }

    private void Update()
    {
        // Editor-only shortcut: pressing L grants exactly the experience still needed for the next
        // level.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.L))
        {
            GameStat.AddExp(GameStat.GetExpTillNextLevel());
        }

        

        // The challenge window is local time from 17:00 to midnight; before 17:00 the text counts
        // down to the start, and after it to the end.
        DateTime now = DateTime.Now;
        if (now.Hour < 17)
        {
            int countdown_hour = 0;
            int countdown_minute = 0;
            int countdown_seconds = 0;

            // Subtracting 1 from each part counts to the next whole boundary: at 14:20:30 this
            // gives 02:39:29.
            countdown_hour = (17 - now.Hour) - 1;
            countdown_minute = (60 - now.Minute) - 1;
            countdown_seconds = (60 - now.Second) - 1;

            challengeCountdown.text = localize.Get(TextType._2_Starts_in) + " \n" + countdown_hour.ToString("D2") + ":" + countdown_minute.ToString("D2") + ":" + countdown_seconds.ToString("D2");

            ButtonChallengeFlashing.ShouldDim = true;
            ButtonChallengeFlashing.ShouldFlash = false;
        }
        else
        {
            int countdown_hour = 0;
            int countdown_minute = 0;
            int countdown_seconds = 0;

            // This equals 23 minus the hour, so the target is midnight: at 18:10:00 the text reads
            // 05:49:59.
            countdown_hour = (7 - (now.Hour - 17)) - 1;
            countdown_minute = (60 - now.Minute) - 1;
            countdown_seconds = (60 - now.Second) - 1;

            challengeCountdown.text = localize.Get(TextType._9_Ends_in) + " \n" + countdown_hour.ToString("D2") + ":" + countdown_minute.ToString("D2") + ":" + countdown_seconds.ToString("D2");

            ButtonChallengeFlashing.ShouldDim = false;

            DateTime now2 = DateTime.Now;
            // The key changes each calendar day; its default of 1 keeps the button flashing until
            // the challenge is started that day, which writes 0.
            string challenge_pref = "ChallengeFlash_" + now2.DayOfYear + "__" + now2.Year;
            ButtonChallengeFlashing.ShouldFlash = PlayerPrefs.GetInt(challenge_pref, 1) == 1;
        }

        // Runs after both branches so a locked player never sees dimming or flashing.
        if (GameStat.Levels < CHALLENGE_UNLOCK_LEVEL)
        {
            ButtonChallengeFlashing.ShouldDim = ButtonChallengeFlashing.ShouldFlash = false;
        }

        // The timer is set to 3 seconds when a locked player taps Challenge; the popup hides once
        // it runs out.
        if (ChallengeLockPopupTimer > 0.0f)
        {
            ChallengeLockPopupTimer -= Time.deltaTime;
            if (ChallengeLockPopupTimer <= 0.0f)
            {
                ChallengeLockPopup.SetActive(false);
            }
        }

        ChallengeLockImage.SetActive(GameStat.Levels < CHALLENGE_UNLOCK_LEVEL);
    }

    /// <summary>
    /// Converts 0–255 channel values to Unity's 0–1 range: 255, 128, 0 gives 1, about 0.502, 0.
    /// </summary>
    private Color HexColor(int r, int g, int b, float a)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a);
    }

    public void LoadSprite()
    {
        // Each theme sets both layers; the space theme has a single image and hides the front
        // layer. Any other theme leaves the images as they were.
        if (NewCityStorePanelThemes.CurrentTheme == THEME.DEFAULT)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(true);
            BackgroundBack.sprite = Resources.Load<Sprite>("Skins/Default/trees_top");
            BackgroundFront.sprite = Resources.Load<Sprite>("Skins/Default/trees_bottom");
        }
        if (NewCityStorePanelThemes.CurrentTheme == THEME.WINTER)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(true);

            BackgroundBack.sprite = Resources.Load<Sprite>("Skins/Winter/winter_top");
            BackgroundFront.sprite = Resources.Load<Sprite>("Skins/Winter/winter_bottom");
        }
        if (NewCityStorePanelThemes.CurrentTheme == THEME.SPACE)
        {
            BackgroundBack.gameObject.SetActive(true);
            BackgroundFront.gameObject.SetActive(false);

            BackgroundBack.sprite = Resources.Load<Sprite>("Skins/Space/space");
        }
    }
    
    /// <summary>
    /// Each check is a separate if rather than else-if, and the click sound at the end plays on
    /// every call, including unmatched strings.
    /// </summary>
    public void OnButtonPressed(string str)
    {
        // Reset first so that only the Challenge branch can leave it true when the game scene
        // loads.
        IsChallenge = false;

        if (str.Equals("Normal"))
        {
            SelectedMode = "Normal";
            Application.LoadLevel(GameManager.GAME_NAME);
        }
        if (str.Equals("Zen"))
        {
            SelectedMode = "Zen";
            Application.LoadLevel(GameManager.GAME_NAME);
        }
        if (str.Equals("Challenge"))
        {
            if (GameStat.Levels >= CHALLENGE_UNLOCK_LEVEL)
            {
                DateTime now = DateTime.Now;
                // Unlocked players tapping before 17:00 get only the click sound; no scene loads.
                if (now.Hour >= 17)
                {
                    DateTime now2 = DateTime.Now;
                    string challenge_pref = "ChallengeFlash_" + now2.DayOfYear + "__" + now2.Year;
                    // Stops today's flashing on the challenge button.
                    PlayerPrefs.SetInt(challenge_pref, 0);

                    IsChallenge = true;
                    // Called before ChallengeModeIndex is read, since that index picks the mode
                    // below.
                    ChallengeMenu.StartChallenge();

                    int challenge_type = ChallengeMenu.ChallengeModeIndex;

                    if (challenge_type == (int)CHALLENGE_TYPE.ARCADE) SelectedMode = "Arcade";
                    if (challenge_type == (int)CHALLENGE_TYPE.QUICKTAP) SelectedMode = "QuickTap";
                    // The multiplier challenge runs in Zen mode.
                    if (challenge_type == (int)CHALLENGE_TYPE.MULTIPLIER) SelectedMode = "Zen";

                    Application.LoadLevel(GameManager.GAME_NAME);
                }
            }
            else
            {
                ChallengeLockPopupTimer = 3.0f;
                ChallengeLockPopup.SetActive(true);
            }
        }
        if (str.Equals("Arcade"))
        {
            SelectedMode = "Arcade";
            Application.LoadLevel(GameManager.GAME_NAME);
        }
        if (str.Equals("Blitz"))
        {
            SelectedMode = "Blitz";
            Application.LoadLevel(GameManager.GAME_NAME);
        }
        if (str.Equals("Feedback"))
        {
            ShareManager.SendFeedback();
        }
        if (str.Equals("Leaderboard"))
        {
            Debug.Log("Show Score");
            CrossLeaderboard.ShowScores();
        }
        if (str.Equals("LanguageChange"))
        {
            localize.ForceNext();
            // Reloading the menu scene redraws every text in the newly selected language.
            Application.LoadLevel("Menu");
        }
        if (str.Equals("CityStore"))
        {
            // Below the notification level the badge is not shown, so the flag stays unset and the
            // badge can still appear later.
            if (GameStat.Levels >= NotificationLevel)
            {
                PlayerPrefs.SetInt("CLICKED_ON_CITY_STORE_MENU_AFTER_LEVEL", 1);
                CityStoreNotification.SetActive(false);
            }
            
            NewCityStore.Instance.OnButtonPressed("Open");
        }
        SoundManager.Play(SoundManager.Instance.ClipButtonClick);
    }
}

/*
 * Keeps the player's sound, music, vibration and numbers settings in static flags that other code
 * reads. Each setting is stored in PlayerPrefs as 1 or 0 and mirrored onto a toggle widget. Awake
 * loads the settings, and Open reloads them before drawing the toggles. OnButtonPressed also
 * handles menu actions from this panel: tutorial, new game, feedback, leaderboard, restoring
 * purchases and opening how-to-play.
 */
using UnityEngine;
using System;

public class PanelOptions : MonoBehaviour
{
    /// <summary>
    /// Shared settings flags, overwritten from PlayerPrefs by LoadSettings on Awake and on every
    /// Open.
    /// </summary>
    public static bool IsSFXEnable = true;
    public static bool IsBGMEnable = true;
    public static bool IsVibration = true;
    public static bool IsNumbersEnable = false;

    public GameObject Panel;
    
    public ToggleUI toggleMusic;
    public ToggleUI toggleSound;
    public ToggleUI toggleNumbers;
    public ToggleUI toggleVibration;

    string SFX_Save_String = "_match_city_sfx_enabled_";
    string BGM_Save_String = "_match_city_bgm_enabled_";
    string Vibration_Save_String = "_match_city_vibration_enabled_";
    string Numbers_Save_String = "_match_city_number_enabled_";
    
    public static PanelOptions Instance;
    public static bool IsVisible()
    {
        // Reads Instance directly, so an options panel must have run Awake first.
        return Instance.Panel.activeSelf;
    }

    public void Awake()
    {
        Instance = this;
        LoadSettings();
    }

    public void Update()
    {
        if (IsVisible() && Input.GetKeyDown(KeyCode.Escape))
        {
            OnButtonPressed("Exit");
        }
    }

    public void OnButtonPressed(string type)
    {
        if (type.Equals("Open"))
        {
            // Hides any warning popups before the panel appears.
            PopUps.HideWarnings();

            LoadSettings();
            UpdateUI();
            Panel.SetActive(true);
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Exit"))
        {
            Panel.SetActive(false);
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Sound"))
        {
            ToggleSFX();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Music"))
        {
            ToggleBGM();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Numbers"))
        {
            ToggleNumbers();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Vibration"))
        {
            ToggleVibration();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Tutorial"))
        {
            MainMenu.IsChallenge = false;
            // The tutorial runs inside the normal game scene under this mode name, with challenge
            // mode off.
            MainMenu.SelectedMode = "TutorialA1";
            Application.LoadLevel(GameManager.GAME_NAME);
            GameManager.Clear();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Feedback"))
        {
            ShareManager.SendFeedback();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("NewGame"))
        {
            // Recording stops and analytics are sent before leaving the game scene; the completion
            // event is sent only when a game is active.
            EveryplayHelper.StopRecording();
            if (GameStat.ActiveGame)
                MixPanelHelper.TrackGameComplete();

            MixPanelHelper.TrackMenuClicked();

            // Tells the menu not to pick a mode on its own after returning.
            MainMenu.AutoSelectModeOnce = false;
            Application.LoadLevel("Menu");
            GameManager.Clear();
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Leaderboard"))
        {
            CrossLeaderboard.ShowScores();
        }
        if (type.Equals("RestorePurchase"))
        {
            // Closes the options panel first so it does not stay open under the restore popup.
            OnButtonPressed("Exit");
            IAPHelper.Restore();
            PanelPopup.Show(POPUP_TYPE.RESTORED_PURCHASE);
        }
        if (type.Equals("HowToPlay"))
        {
            OnButtonPressed("Exit");
            // The how-to-play panel's Escape handler reopens this panel.
            PanelHowToPlay.Show();
        }
    }

    /// <summary>
    /// Each toggle flips its flag, saves it at once and redraws the widgets; all four follow this
    /// pattern.
    /// </summary>
    private void ToggleSFX()
    {
        IsSFXEnable = !IsSFXEnable;
        PlayerPrefs.SetInt(SFX_Save_String, IsSFXEnable ? 1 : 0);
        UpdateUI();
    }
    private void ToggleBGM()
    {
        IsBGMEnable = !IsBGMEnable;
        PlayerPrefs.SetInt(BGM_Save_String, IsBGMEnable ? 1 : 0);
        UpdateUI();
    }
    private void ToggleNumbers()
    {
        IsNumbersEnable = !IsNumbersEnable;
        PlayerPrefs.SetInt(Numbers_Save_String, IsNumbersEnable ? 1 : 0);
        UpdateUI();
    }
    private void ToggleVibration()
    {
        IsVibration = !IsVibration;
        PlayerPrefs.SetInt(Vibration_Save_String, IsVibration ? 1 : 0);
        UpdateUI();
    }
    private void UpdateUI()
    {
        toggleMusic.IsOn = IsBGMEnable;
        toggleSound.IsOn = IsSFXEnable;
        toggleNumbers.IsOn = IsNumbersEnable;

        toggleVibration.IsOn = IsVibration;
        // Vibration is also passed to the helper that performs it, so the change applies
        // immediately.
        TSHelper.VibrationOn = IsVibration;
    }
    private void LoadSettings()
    {
        // A missing key reads as 1, so every setting, numbers included, starts on for a new
        // player.
        IsSFXEnable = PlayerPrefs.GetInt(SFX_Save_String, 1) == 1 ? true : false;
        IsBGMEnable = PlayerPrefs.GetInt(BGM_Save_String, 1) == 1 ? true : false;
        IsVibration = PlayerPrefs.GetInt(Vibration_Save_String, 1) == 1 ? true : false;
        IsNumbersEnable = PlayerPrefs.GetInt(Numbers_Save_String, 1) == 1 ? true : false;

        TSHelper.VibrationOn = IsVibration;
    }
}

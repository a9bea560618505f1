/*
 * Drives the Menu scene end to end through the Engine and Game test drivers. Each button's effect
 * is judged by the scene that ends up loaded, the objects left active, and the values kept in
 * GameStat, PlayerPrefs and the panels' static flags. Most tests begin with Menu, which reaches
 * the Menu scene the way a running game does. The name-based helpers then press buttons and read
 * labels among the active objects. Every press is followed by a fixed number of frames, so scene
 * loads, fades and timed popups have run before the asserts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Opens the Menu scene for a player at this level, as the options' NewGame button does.
    /// </summary>
    static void Menu(int level = 1)
    {
        // A game scene is loaded first because the Menu is reached here through a running game's
        // options, not loaded directly.
        Game.Start("Normal");
        // The level goes into the saved preference before the Menu loads, so the mode locks built
        // there read it; Menu(15) therefore opens with Arcade unlocked.
        PlayerPrefs.SetInt("__llleeevveeelll__", level);
        // Resets the theme static that the store tests change, so each test starts on the default
        // theme.
        NewCityStorePanelThemes.CurrentTheme = THEME.DEFAULT;
        PanelOptions.Instance.OnButtonPressed("NewGame");
        // Two frames let the scene load finish before the caller looks for objects.
        Engine.RunFrames(2);
    }

    static GameObject Find(string name)
    {
        // Only active objects count, and FirstOrDefault gives null when none matches; the
        // Assert.Null checks rely on this to show that a popup or lock is gone.
        return Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    static void Click(string name)
    {
        // Find's result is used directly, so a missing name throws here. The 30 frames afterwards
        // let the click's animation or scene change settle.
        Find(name).GetComponent<Button>().onClick.Invoke();
        Engine.RunFrames(30);
    }

    static string Text(string name)
    {
        // Unlike Find, this uses First and also requires a Text component. It picks the label
        // among several active objects with the same name, and throws when no such label is
        // active.
        return Engine.Objects().First(o => o.activeInHierarchy && o.name == name && o.GetComponent<Text>()).GetComponent<Text>().text;
    }

    [Fact]
    public void MainMenuOpensModesAndTheStoreAndLocksTheChallenge()
    {
        Menu();
        Assert.Equal("Matchy City", Text("cityName"));
        MainMenu.Instance.OnButtonPressed("Challenge");
        Engine.RunFrames(2);
        // For a level-1 player the Challenge lock popup shows at once, and 90 frames later it is
        // no longer active.
        Assert.True(MainMenu.Instance.ChallengeLockPopup.activeSelf);
        Engine.RunFrames(90);
        Assert.Null(Find("ChallengeLockPopup"));
        MainMenu.Instance.OnButtonPressed("CityStore");
        Assert.True(NewCityStore.IsVisible());
        // After the language change, the Menu is still the scene loaded.
        MainMenu.Instance.OnButtonPressed("LanguageChange");
        Engine.RunFrames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        MainMenu.Instance.OnButtonPressed("Normal");
        Engine.RunFrames(2);
        Assert.Equal("GameSimple", Application.loadedLevelName);
        Assert.Equal("Normal", MainMenu.SelectedMode);
    }

    [Fact]
    public void TheMenuAfterAChallengeGameShowsNoChallengePanel()
    {
        Game.Start("Normal");
        // The challenge flag is set before NewGame, so this checks that coming back from a
        // challenge game leaves the challenge panel hidden on the Menu.
        MainMenu.IsChallenge = true;
        PanelOptions.Instance.OnButtonPressed("NewGame");
        Engine.RunFrames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(ChallengeMenu.Instance.IsVisible());
    }

    [Fact]
    public void AModeIsLockedBelowItsLevelAndOpenFromIt()
    {
        Menu();
        Click("ArcadeLocked");
        // At level 1 the Arcade lock only shows a toast naming the level needed. The scene does
        // not change and the Blitz lock stays.
        Assert.Equal("Reach level 15 to unlock!", Text("text"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.NotNull(Find("BlitzLocked"));
        // Hiding the toast removes its Holder object, which the later Assert.Null checks look for.
        Object.FindObjectOfType<LockedLevelToast>().Hide();
        Assert.Null(Find("Holder"));

        // Reached while the Menu is open: the lock hides itself and input stays on.
        GameStat.Levels = 8;
        // Level 8 is enough for Blitz, so this click clears the lock instead of raising a toast,
        // and no Holder appears.
        Click("BlitzLocked");
        Assert.Null(Find("BlitzLocked"));
        Assert.Null(Find("Holder"));
        Assert.True(InputManager.enableHome);

        // A fresh Menu with the saved level at 15 builds Arcade without its lock, and pressing it
        // starts an Arcade game.
        Menu(15);
        Assert.Null(Find("ArcadeLocked"));
        Click("Arcade");
        Assert.Equal("GameSimple", Application.loadedLevelName);
        Assert.Equal("Arcade", MainMenu.SelectedMode);
    }

    [Fact]
    public void StoreTryAppliesAThemeWithoutSavingAndUseSavesIt()
    {
        Menu();
        MainMenu.Instance.OnButtonPressed("CityStore");
        // ThemesNext steps from the default theme to Winter, whose page offers Try.
        Click("ThemesNext");
        Assert.Equal("Winter", Text("Name"));
        Assert.NotNull(Find("SetTry"));
        NewCityStore.Instance.panelThemes.OnButtonPressed("Try");
        Engine.RunFrames(2);
        // Try loads a game scene with Winter applied in memory only; the theme preference key is
        // not written.
        Assert.Equal("GameSimple", Application.loadedLevelName);
        Assert.Equal(THEME.WINTER, NewCityStorePanelThemes.CurrentTheme);
        Assert.False(PlayerPrefs.HasKey("_current_theme_"));

        // The store is reopened inside that game. Winter is now current, so its page shows the
        // current marker, and stepping back to the default theme brings Use.
        NewCityStore.Instance.OnButtonPressed("Open");
        Click("ThemesNext");
        Assert.NotNull(Find("SetCurrent"));
        Click("ThemesPrev");
        NewCityStore.Instance.panelThemes.OnButtonPressed("Use");
        // Use writes the theme's enum name to the preference and closes the store.
        Assert.Equal("DEFAULT", PlayerPrefs.GetString("_current_theme_"));
        Assert.False(NewCityStore.IsVisible());
    }

    [Fact]
    public void AnUnpaidItemStaysLockedUntilItsFreeUnlock()
    {
        Menu();
        MainMenu.Instance.OnButtonPressed("CityStore");
        NewCityStore.Instance.OnButtonPressed("Disasters");
        Click("DisastersNext");
        Assert.Equal("Dinosaur", Text("Name"));
        // Buy reaches the connected in-app store, but with no payment made the Dinosaur stays
        // unowned and its page keeps the unpaid buy button.
        NewCityStore.Instance.panelDisasters.OnButtonPressed("Buy");
        Engine.RunFrames(2);
        Assert.True(IAPHelper.ConnectedStore);
        Assert.False(NewCityStore.Instance.panelDisasters.Owned(DISASTERS.DINO));
        Assert.NotNull(Find("SetBuyU"));

        // A new game with two level-1 residences beside (2,0) and a residence on the deck. Placing
        // it there makes a match starting from 4990 points, after which the Dinosaur's page shows
        // it owned.
        Game.Start("Normal");
        Game.Empty();
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Deck(TILE_TYPE.res, 1);
        GameStat.Scores = 4990;
        Game.Place(2, 0);
        NewCityStore.Instance.OnButtonPressed("Open");
        NewCityStore.Instance.OnButtonPressed("Disasters");
        Click("DisastersNext");
        Assert.NotNull(Find("SetOwn"));
    }

    [Fact]
    public void CoinShopShowsThePacksAndAddsNoCoinsWhenUnpaid()
    {
        Menu();
        CoinShop.Instance.OnOpenButtonPressed();
        // The second pack shows 1150 coins and a 13% saving. Buying it without payment leaves the
        // starting 200 coins, both in GameStat and on the label.
        Assert.Equal("1150", Text("coins2"));
        Assert.Equal("save 13%", Text("discount2"));
        CoinShop.Instance.OnButtonPressed_Buy(2);
        Engine.RunFrames(2);
        Assert.Equal(200, GameStat.Money);
        Assert.Equal("200", Text("MoneyText"));
    }

    [Fact]
    public void OptionsOpenTheirPanelsAndStartTheTutorial()
    {
        Menu();
        PanelOptions.Instance.OnButtonPressed("Open");
        Assert.True(PanelOptions.IsVisible());
        // Restoring purchases swaps the options panel for a popup and, with nothing bought, adds
        // no coins.
        PanelOptions.Instance.OnButtonPressed("RestorePurchase");
        Assert.False(PanelOptions.IsVisible());
        Assert.True(PanelPopup.IsVisible());
        Assert.Equal(200, GameStat.Money);
        PanelOptions.Instance.OnButtonPressed("HowToPlay");
        Assert.True(PanelHowToPlay.IsVisible());
        // Tutorial starts a game scene in the TutorialA1 mode.
        PanelOptions.Instance.OnButtonPressed("Tutorial");
        Engine.RunFrames(2);
        Assert.Equal("GameSimple", Application.loadedLevelName);
        Assert.Equal("TutorialA1", MainMenu.SelectedMode);
    }

    [Fact]
    public void ToggledOptionsAreReadBackAtTheNextStart()
    {
        Menu();
        PanelOptions.Instance.OnButtonPressed("Open");
        Assert.NotNull(Find("ButtonOn"));
        // Each press flips one option off; vibration is checked on its helper as well as on the
        // options flag.
        foreach (string t in new[] { "Sound", "Music", "Vibration", "Numbers" }) PanelOptions.Instance.OnButtonPressed(t);
        Assert.False(TSHelper.VibrationOn);
        // The flags are forced back on in memory, so the reload below can only show them off if it
        // reads the saved values.
        PanelOptions.IsSFXEnable = PanelOptions.IsBGMEnable = PanelOptions.IsVibration = PanelOptions.IsNumbersEnable = true;

        Engine.LoadScene("Menu");
        PanelOptions.Instance.OnButtonPressed("Open");
        Assert.False(PanelOptions.IsSFXEnable || PanelOptions.IsBGMEnable || PanelOptions.IsVibration || PanelOptions.IsNumbersEnable);
        // No ButtonOn object remains active, so every toggle is drawn off.
        Assert.Null(Find("ButtonOn"));
    }

    [Fact]
    public void HowToPlayTurnsItsPagesAndAboutOpensAndCloses()
    {
        Menu();
        PanelHowToPlay.Show();
        PanelHowToPlay how = Object.FindObjectOfType<PanelHowToPlay>();
        how.OnButtonPressed("Next");
        Engine.RunFrames(1);
        // After one Next, marker 1 is interactable and marker 0 is not, while Next stays enabled.
        Assert.True(how.markers[1].interactable && !how.markers[0].interactable && how.NextButton.interactable);
        how.OnButtonPressed("Next");
        how.OnButtonPressed("Next");
        Engine.RunFrames(1);
        // After three presses, marker 2 is interactable, Exit is enabled and Next is disabled.
        Assert.True(how.markers[2].interactable && how.ExitButton.interactable && !how.NextButton.interactable);

        PanelAbout about = Object.FindObjectOfType<PanelAbout>();
        // The About panel's object turns active on Open and inactive on Exit.
        about.OnButtonPressed("Open");
        Assert.True(about.Panel.activeSelf);
        about.OnButtonPressed("Exit");
        Assert.False(about.Panel.activeSelf);
    }

    [Fact]
    public void ALockedPowerUpShowsItsLevelForThreeSeconds()
    {
        Game.Start("Normal");
        // The Star slot's click handler runs directly in a fresh Normal game whose level is below
        // 5. Its lock text then shows, and 90 frames later that text object is no longer active.
        PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_STAR).GetComponent<Button>().onClick.Invoke();
        Engine.RunFrames(1);
        Assert.Equal("Unlocked at level 5", Text("PanelPowerupLockedText"));
        Engine.RunFrames(90);
        Assert.Null(Find("PanelPowerupLockedText"));
    }

    [Fact]
    public void TheFreeGiftPaysThenIsRefusedUntilItsLongerWait()
    {
        Menu();
        PanelFreeGift.Show();
        Assert.True(PanelFreeGift.IsVisible());
        // The gift pays one of three amounts on top of the starting 200 coins, and the label shows
        // the amount after an x.
        int paid = GameStat.Money - 200;
        Assert.Contains(paid, new[] { 10, 25, 50 });
        Assert.Equal("x" + paid, Text("FreeGiftCoinCountText"));
        Object.FindObjectOfType<PanelFreeGift>().OnButtonPressed("Exit");

        // A second Show straight away is refused: the panel stays hidden, no coins are added, and
        // the next gift is due 50 to 60 seconds on.
        PanelFreeGift.Show();
        Assert.False(PanelFreeGift.IsVisible());
        Assert.Equal(200 + paid, GameStat.Money);
        System.DateTime due = UnbiasedTime.ReadTimestamp("_free_gift_time_new_", System.DateTime.MinValue);
        Assert.InRange((due - System.DateTime.Now).TotalSeconds, 50, 60);

        // Moving the due time one second into the past lets the gift show again, and this time the
        // wait set is 110 to 120 seconds.
        UnbiasedTime.WriteTimestamp("_free_gift_time_new_", System.DateTime.Now.AddSeconds(-1));
        PanelFreeGift.Show();
        Assert.True(PanelFreeGift.IsVisible());
        due = UnbiasedTime.ReadTimestamp("_free_gift_time_new_", System.DateTime.MinValue);
        Assert.InRange((due - System.DateTime.Now).TotalSeconds, 110, 120);
    }

    [Fact]
    public void TheReviewPromptPaysOnceAfterNineGamesAndLeadsToTheRatePrompt()
    {
        Menu();
        // With no games played, the prompt does not show.
        PanelReviewPrompt.Show();
        Assert.False(PanelReviewPrompt.IsVisible());
        // Passing 9 raises the played-games count; ProgressionTests read the same count by passing
        // 0.
        GameStat.GetGamePlayedTotal(9);
        PanelReviewPrompt.Show();
        Assert.True(PanelReviewPrompt.IsVisible());
        // Showing the prompt pays 100 coins at once, so 200 becomes 300.
        Assert.Equal(300, GameStat.Money);
        // Yes closes the prompt and leads on to the rate prompt.
        Object.FindObjectOfType<PanelReviewPrompt>().OnButtonPressed("Yes");
        Assert.False(PanelReviewPrompt.IsVisible());
        Assert.True(PanelRateGame.IsVisible());
        Object.FindObjectOfType<PanelRateGame>().OnButtonPressed("Yes");
        Assert.False(PanelRateGame.IsVisible());

        // A second Show is refused and pays nothing more.
        PanelReviewPrompt.Show();
        Assert.False(PanelReviewPrompt.IsVisible());
        Assert.Equal(300, GameStat.Money);
    }

    [Fact]
    public void TheCityNameIsEditedAndCutTo70Characters()
    {
        Menu();
        CityName city = Object.FindObjectOfType<CityName>();
        city.OnClick();
        // Eighty characters typed are cut to 70, both on the label and in the stored name.
        TouchScreenKeyboard.Type(new string('a', 80));
        Engine.RunFrames(1);
        Assert.Equal(new string('a', 70), Text("cityName"));
        Assert.Equal(new string('a', 70), CityName.GetName());
    }
}

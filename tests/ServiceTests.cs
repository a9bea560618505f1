/*
 * Checks the game's links to outside services through recording fakes: ads, local notifications,
 * analytics events, Google Play leaderboards and achievements, sharing and sound. Begin empties
 * every recorder, marks ads available and starts a Normal game. Over then forces a game over with
 * a chosen score and level, which is where most of these services fire. The asserts compare the
 * recorded lists, including their order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// The manager comes from the plugin's singleton, whose recorded submissions and achievements
    /// the tests read.
    /// </summary>
    static GooglePlayManager Play { get { return SA_Singleton<GooglePlayManager>.Instance; } }

    static void Begin()
    {
        AdsorbAds.Available = true;
        AdsorbAds.Shown.Clear();
        NativeNotification.Scheduled.Clear();
        FB.AppEvents.Logged.Clear();
        Play.Submissions.Clear();
        Play.Achievements.Clear();
        // The notification listener's private static found flag is set back to false through
        // reflection, since a static outlives the previous test's scene.
        typeof(NativeNotificationListener).GetField("_instanceFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Game.Start("Normal");
    }

    static void Over(int score, int level)
    {
        GameStat.Scores = score;
        GameStat.Levels = level;
        // ForcedGG ends the game straight away with the score and level set just above, and five
        // frames let the game-over handlers run.
        GameOverMenu.Instance.OnButtonPressed("ForcedGG");
        Engine.RunFrames(5);
    }

    [Fact]
    public void OneFinishedGameInThreeIsFollowedByAnInterstitial()
    {
        int shown = 0;
        for (int i = 0; i < 3; i++)
        {
            Begin();
            Over(100, 1);
            // Only interstitials are counted, so other ads shown at a game over do not affect the
            // one-in-three check.
            shown += AdsorbAds.Shown.Count(k => k == "interstitial");
        }
        Assert.Equal(1, shown);
    }

    [Fact]
    public void TheFirstGameOverAt500PointsAndLevel3GivesAFreeShuffleAndPlayGoesOn()
    {
        Begin();
        // A level-3 player ending a first game at 500 points is shown the helper video. After 90
        // frames the game is not over and the menu stays closed.
        Over(500, 3);
        Engine.RunFrames(90);

        Assert.Equal(new[] { "helper" }, AdsorbAds.Shown);
        Assert.False(GameStat.GameOver);
        Assert.False(GameOverMenu.Instance.IsVisible());

        // Ending again shows the game-over menu, and the helper has still been shown only once.
        Over(500, 3);
        Assert.True(GameOverMenu.Instance.IsVisible());
        Assert.Equal(new[] { "helper" }, AdsorbAds.Shown.Where(k => k == "helper"));
    }

    [Fact]
    public void ANewBestScoreShowsTheSuccessVideoThatPaysThroughPanelRewardSuccess()
    {
        Begin();
        // A beaten best score shows the success video, which pays 50 coins through its panel
        // before the game over. Exiting the panel then shows the menu.
        GameLogic.BeatHighscore = true;
        int money = GameStat.Money;
        Over(100, 3);

        Assert.Contains("success", AdsorbAds.Shown);
        Assert.True(PanelRewardSuccess.IsVisible());
        Assert.Equal(money + 50, GameStat.Money);
        Assert.False(GameStat.GameOver);

        Object.FindObjectOfType<PanelRewardSuccess>().OnButtonPressed("Exit");
        Assert.True(GameOverMenu.Instance.IsVisible());
    }

    [Fact]
    public void TheGameOverMenusVideoPaysCoinsOnlyWhenTheAdGrantedIt()
    {
        Begin();
        // With the free gift's due time an hour ahead, the game-over menu shows its earn-coins
        // button.
        UnbiasedTime.WriteTimestamp("_free_gift_time_new_", UnbiasedTime.Instance.Now().AddHours(1));
        Over(100, 3);
        Assert.True(GameOverMenu.Instance.ButtonEarnCoins.gameObject.activeSelf);
        int money = GameStat.Money;

        // A rewarded ad dismissed without the button having started it pays nothing.
        AdsorbEvents.adsorbOnNeutralRewardedAdDismissed("neutral");
        Engine.RunFrames(10);
        Assert.Equal(money, GameStat.Money);

        // Through the button, the neutral video is shown and pays 20 coins.
        GameOverMenu.Instance.OnButtonPressed("EarnCoin");
        Engine.RunFrames(10);
        Assert.Contains("neutral", AdsorbAds.Shown);
        Assert.Equal(money + 20, GameStat.Money);
    }

    [Fact]
    public void WithAdsUnavailableTheOffersEndTheGame()
    {
        Begin();
        // With ads unavailable, the 500-point, level-3 game over shows no ad and ends the game.
        // The destroy-some-tiles offer then opens an ad error popup, and closing it leaves the
        // game-over menu up.
        AdsorbAds.Available = false;
        Over(500, 3);
        Assert.Empty(AdsorbAds.Shown);
        Assert.True(GameStat.GameOver);
        Assert.True(GameOverMenu.Instance.IsVisible());

        GameOverMenu.Instance.OnButtonPressed("DestroySomeTiles");
        PopUps.Instance.OnWatchVideoPopupClick(true);
        Assert.True(PopUps.Instance.AdErrorPopup.activeSelf);
        PopUps.Instance.CloseAdErrorPopup();
        Assert.False(PopUps.Instance.AdErrorPopup.activeSelf);
        Assert.True(GameOverMenu.Instance.IsVisible());
    }

    [Fact]
    public void TheSplashConnectsAndAGameOverSubmitsTheModesScoreAndUnlocksAchievements()
    {
        Begin();
        Engine.LoadScene("Splash");
        Engine.RunFrames(2);
        // Loading the splash connects the Google Play fake before the Arcade game starts.
        Assert.True(SA_Singleton<GooglePlayConnection>.Instance.IsConnected);
        Game.Start("Arcade");
        // A score achievement at 2500 unlocks the 1000 and 2000 ones. The game over adds the game
        // achievement and sends the final score only to the Arcade leaderboard.
        CrossLeaderboard.UnlockAchievement_Score(2500);
        Over(100, 1);

        Assert.Equal(new[] { new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID_ARCADE", GameStat.Scores) }, Play.Submissions);
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_SCORE_1000", "YOUR_ACHIEVEMENT_ID_SCORE_2000", "YOUR_ACHIEVEMENT_ID_GAME" }, Play.Achievements);
    }

    [Fact]
    public void PausingSchedulesTheGiftAndChallengeRemindersThatAreDue()
    {
        Begin();
        Engine.LoadScene("Splash");
        Engine.Pause(true);
        // With no gift counter and a low level nothing is due, so pausing schedules nothing.
        Assert.Empty(NativeNotification.Scheduled);

        // A gift counter and level 3 give reminders 1, 2 and 3. The first two are three days
        // (259200 seconds) apart, compared to the nearest second.
        PlayerPrefs.SetInt("GIFT_COUNTER", 1);
        GameStat.Levels = 3;
        GameStat.SaveLevel();
        Engine.Pause(true);
        List<int> ids = NativeNotification.Scheduled.Select(n => n.id).ToList();
        Assert.Equal(new[] { 1, 2, 3 }, ids);
        Assert.Equal(3 * 86400f, NativeNotification.Scheduled[1].delaySeconds - NativeNotification.Scheduled[0].delaySeconds, 0);

        // At the challenge unlock level, every id falls within Enumerable.Range(7, 29), that is 7
        // to 35.
        GameStat.Levels = MainMenu.CHALLENGE_UNLOCK_LEVEL;
        GameStat.SaveLevel();
        Engine.Pause(true);
        ids = NativeNotification.Scheduled.Select(n => n.id).ToList();
        Assert.Subset(new HashSet<int>(ids), new HashSet<int>(Enumerable.Range(7, 29)));

        // Resuming cancels every scheduled reminder.
        Engine.Pause(false);
        Assert.Empty(NativeNotification.Scheduled);
    }

    [Fact]
    public void TappingAGiftReminderOpensTheFreeGiftAndAChallengeReminderStartsTheDaysChallenge()
    {
        Begin();
        // The saved level reaches the challenge unlock, so the challenge reminder can start the
        // challenge.
        PlayerPrefs.SetInt("__llleeevveeelll__", MainMenu.CHALLENGE_UNLOCK_LEVEL);
        string zone = System.Environment.GetEnvironmentVariable("TZ");
        // A zone where it is 20:00 now: the challenge opens at 17:00 local time.
        int offset = (20 - System.DateTime.UtcNow.Hour + 36) % 24 - 12;
        // At UTC hour 15 the offset is (20-15+36) mod 24 - 12 = 5. Etc zone names carry the
        // inverted sign, so Etc/GMT-5 is UTC+5, where it is 20:00. The offset always lies between
        // -12 and 11.
        System.Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + System.Math.Abs(offset));
        // Cached zone data is cleared after each change so that DateTime.Now follows TZ. The
        // finally block restores the old zone even if the splash throws.
        System.TimeZoneInfo.ClearCachedData();
        try
        {
            Engine.LoadScene("Splash");
            Engine.RunFrames(1);
            // Tapping reminder 7 from the splash starts the day's challenge in a game scene within
            // 70 frames.
            NativeNotificationAgent.Click(new Dictionary<string, string> { { "id", "7" } });
            Engine.RunFrames(70);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("TZ", zone);
            System.TimeZoneInfo.ClearCachedData();
        }
        Assert.Equal("GameSimple", Application.loadedLevelName);
        Assert.True(MainMenu.IsChallenge);
        Assert.True(ChallengeMenu.Instance.IsVisible());
        // The static pushed-challenge flag is reset so it does not carry into the next tap or
        // later tests.
        SplashScene.IsPushedChallenge = false;

        // Reminder 1 opens the free gift panel inside the running game.
        NativeNotificationAgent.Click(new Dictionary<string, string> { { "id", "1" } });
        Engine.RunFrames(2);
        Assert.True(PanelFreeGift.IsVisible());

        // Closing the gift in a game asks once for notifications; the back button closes that.
        Object.FindObjectOfType<PanelFreeGift>().OnButtonPressed("Exit");
        Assert.True(PanelFreeGiftReminder.IsVisible());
        Engine.Key(KeyCode.Escape);
        Engine.RunFrames(2);
        Assert.False(PanelFreeGiftReminder.IsVisible());
    }

    [Fact]
    public void EachInstallEventIsLoggedOnce()
    {
        Begin();
        Engine.RunFrames(2);
        Over(100, 1);
        // Engine.Reset and the reload start a second game. Across both games, each install event
        // is recorded exactly once, in this order.
        Engine.Reset();
        GameManager.Clear();
        Engine.LoadScene("GameSimple");
        Engine.RunFrames(2);
        Over(100, 1);

        Assert.Equal(new[] { "played_on_day_1", "completed_tutorial" }, FB.AppEvents.Logged);
    }

    [Fact]
    public void TheNewspaperIsSharedAsItsImageThenAPlainShareSaysTheScore()
    {
        Begin();
        Over(100, 1);
        // Sharing from the newspaper sends the screenshot's file with text about the meteor; the
        // plain share menu then sends only the score line.
        GameOverShareMenu.Instance.OnButtonPressed("Share");
        Engine.RunFrames(3);

        Assert.Equal(ScreenshotManager.lastPath, ShareManager.LastSharedImage);
        Assert.Contains("destroyed by a Meteor Strike", ShareManager.LastSharedText);

        ShareMenu.Instance.OnButtonPressed("Share");
        Assert.Equal("My city scored " + GameStat.Scores + "!", ShareManager.LastSharedText);
    }

    [Fact]
    public void EffectsAndMusicStopAndStartAsTheOptionsSay()
    {
        // After Begin, SoundManager's private static loading dictionary is emptied through
        // reflection, so entries from earlier tests do not remain.
        Begin();
        ((Dictionary<string, bool>)typeof(SoundManager).GetField("loading", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Engine.LoadScene("Menu");
        Engine.RunFrames(5);
        AudioSource music = SoundManager.Instance.BGMSourceMain;
        Assert.True(music.isPlaying);

        PanelOptions.Instance.OnButtonPressed("Music");
        PanelOptions.Instance.OnButtonPressed("Sound");
        Engine.RunFrames(5);
        // Objects named with the Audio: prefix count effect sources. With sound off a click adds
        // none; with it back on the count grows.
        int effects = Engine.Objects().Count(o => o.name.StartsWith("Audio: "));
        SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        Engine.RunFrames(5);
        Assert.False(music.isPlaying);
        Assert.Equal(effects, Engine.Objects().Count(o => o.name.StartsWith("Audio: ")));

        PanelOptions.Instance.OnButtonPressed("Music");
        PanelOptions.Instance.OnButtonPressed("Sound");
        Engine.RunFrames(5);
        Assert.True(music.isPlaying);
        Assert.True(Engine.Objects().Count(o => o.name.StartsWith("Audio: ")) > effects);
        Game.Start("Normal");
        Engine.RunFrames(5);
        // Starting a game switches the main music source to the first game track.
        Assert.Equal("BGM_GAME_1", SoundManager.Instance.BGMSourceMain.clip.name);
    }
}

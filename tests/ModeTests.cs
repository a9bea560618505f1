/*
 * Plays short scripted games in the Arcade, Blitz, QuickTap, Zen and challenge modes and checks
 * each mode's own rule. These cover Arcade's disasters, the Blitz countdown, Zen's deck, and the
 * daily challenge's goal, reward and choice of mode. Board state is read through Slots, which
 * flattens the board's slot collection into one array. Challenge and Reward are used in that
 * order. Challenge loads a challenge game with a starting score; Reward then raises the score with
 * the challenge panel open and measures the coins paid once it closes.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    static BoardSlot[] Slots()
    {
        return Board.boardInfo.boardSlots.Cast<BoardSlot>().ToArray();
    }

    [Fact]
    public void ArcadeHasMountainsAndLandsAUfoOnAnEmptyCellAtItsTurn()
    {
        Game.Start("Arcade");
        Assert.True(MatchCitySettings.IsArcade);
        // A new Arcade board holds at least one mountain.
        Assert.Contains(Slots(), s => s.TileType == TILE_TYPE.mountain);
        Game.Empty();
        // A game starts at turn 1 and each placement adds one. With the disaster due at turn 3,
        // the first placement lands nothing and the second brings the UFO.
        GameLogic.NextArcadeDisaster = 3;
        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(0, 0);
        Assert.DoesNotContain(Slots(), s => s.IsUFO);

        Game.Deck(TILE_TYPE.com, 1);
        Game.Place(4, 4);

        BoardSlot ufo = Slots().Single(s => s.IsUFO);
        // The UFO takes an empty cell with a cooldown of 5. The next disaster is set 8 to 11 turns
        // after turn 3.
        Assert.True(ufo.TileType == TILE_TYPE.empty);
        Assert.Equal(5, ufo.CooldownTurn);
        Assert.InRange(GameLogic.NextArcadeDisaster, 11, 14);
    }

    [Fact]
    public void AFireBurnsItsTileAwayWhenItsCountdownRunsOut()
    {
        Game.Start("Arcade");
        Game.Empty();
        // Setting the next disaster far off keeps a UFO from landing during this test.
        GameLogic.NextArcadeDisaster = 100;
        Game.Set(4, 4, TILE_TYPE.ind, 2);
        Game.Slot(4, 4).StartFire();
        Game.Slot(4, 4).ShowCooldown(2);

        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(0, 0);
        // The fire's countdown of 2 drops by one per placement; at 1 the tile is still there, and
        // the next placement burns it away.
        Assert.Equal(1, Game.Slot(4, 4).CooldownTurn);
        Assert.Equal(TILE_TYPE.ind, Game.Slot(4, 4).TileType);

        Game.Deck(TILE_TYPE.com, 1);
        Game.Place(0, 2);
        Assert.True(Game.Slot(4, 4).IsEmpty());
    }

    [Fact]
    public void BlitzResetsItsTimeOnEachPlacementAndEndsTheGameWhenItRunsOut()
    {
        Game.Start("Blitz");
        Assert.Equal(GameModes.BLITZ, GameLogic.currentGameMode);
        Engine.RunFrames(90);
        // 90 frames take the time under 3.1 seconds. One placement lifts it past 3.5 and the game
        // goes on.
        Assert.True(GameStat.BlitzTimeRemaining < 3.1f);
        Game.Empty();
        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(0, 0);
        Assert.True(GameStat.BlitzTimeRemaining > 3.5f);
        Assert.False(GameStat.GameOver);

        // 200 frames with no placement let the time run out, which ends the game.
        Engine.RunFrames(200);
        Assert.True(GameStat.GameOver);
        Assert.False(GameStat.ActiveGame);
    }

    [Fact]
    public void BlitzTimeStandsStillWhileAPanelBlocksPlay()
    {
        Game.Start("QuickTap");
        // The open challenge panel blocks play, so after 300 frames the QuickTap time is still
        // above 5.9 seconds and the game is not over.
        MainMenu.IsChallenge = true;
        ChallengeMenu.Instance.OnButtonPressed("Open");
        Engine.RunFrames(300);
        Assert.False(GameStat.GameOver);
        Assert.True(GameStat.BlitzTimeRemaining > 5.9f);
    }

    [Fact]
    public void ZenDrawsFromItsOwnDeckOfIndustryAndCommerce()
    {
        Game.Start("Zen");
        Assert.Equal(GameModes.ZEN, GameLogic.currentGameMode);
        // Zen's queue holds 169 tiles, each industry or commerce, and one placement takes one tile
        // from it.
        Assert.Equal(169, DeckSlot.tileDeckQueue.Count);
        Assert.All(DeckSlot.tileDeckQueue, t => Assert.True(t.type == TILE_TYPE.ind || t.type == TILE_TYPE.com));
        Game.Empty();
        Game.Place(0, 0);
        Assert.Equal(168, DeckSlot.tileDeckQueue.Count);
    }

    /// <summary>
    /// A challenge game with a score goal: the goal reached pays once, and the panel then shows it done.
    /// </summary>
    static void Challenge(int score)
    {
        // The goal is set before the game scene loads, so that scene is built as a challenge with
        // a goal of 10000.
        MainMenu.IsChallenge = true;
        ChallengeMenu.ChallengeGoalIndex = 0;
        ChallengeMenu.GoalScore = 10000;
        Engine.LoadScene("GameSimple");
        Engine.RunFrames(2);
        GameStat.Scores = score;
        Engine.RunFrames(2);
    }

    [Fact]
    public void TheChallengeGoalPaysOnceADayAndThePanelShowsItDone()
    {
        Game.Start("Normal");
        Challenge(4000);
        Assert.Equal("4000/10000", ChallengeMenu.Instance.textStatus_Score.text);
        // Reaching the goal with the panel open pays 100 coins and sets the space theme's
        // daily-challenge flag to 1.
        Assert.Equal(100, Reward(10000));
        Assert.Equal(1, PlayerPrefs.GetInt("_unlocked_space_theme_daily_challenge_", 0));

        // A second challenge game the same day opens with the goal shown done, 10000/10000, and
        // reaching 12000 pays nothing.
        Challenge(500);
        Assert.Equal("10000/10000", ChallengeMenu.Instance.textStatus_Score.text);
        Assert.Equal(0, Reward(12000));
    }

    /// <summary>
    /// Reaches this score with the panel open (the reward waits while it blocks play), closes it and returns the coins paid.
    /// </summary>
    static int Reward(int score)
    {
        GameStat.Scores = score;
        Engine.RunFrames(5);
        int money = GameStat.Money;
        // Money is read before Close, so the difference counts only what closing the panel and the
        // 60 frames after it paid.
        ChallengeMenu.Instance.OnButtonPressed("Close");
        Engine.RunFrames(60);
        return GameStat.Money - money;
    }

    [Fact]
    public void TheDayPicksTheChallengeModeAndTheCheatMovesToTheNextDay()
    {
        Game.Start("Normal");
        PanelOptions.Instance.OnButtonPressed("NewGame");
        Engine.RunFrames(2);
        ChallengeMenu.dayOffset = 0;
        ChallengeMenu.StartChallenge();
        int mode = ChallengeMenu.ChallengeModeIndex;
        // The day's mode is DayOfYear plus Year modulo 3; a sum of 2125, for example, gives mode
        // 1.
        Assert.Equal((DateTime.Now.DayOfYear + DateTime.Now.Year) % 3, mode);

        // The cheat moves the challenge to the next day, so the mode steps by one and wraps from 2
        // to 0.
        Object.FindObjectOfType<MenuCheats>().OnButtonPressed("NextChallenge");
        ChallengeMenu.StartChallenge();
        Assert.Equal((mode + 1) % 3, ChallengeMenu.ChallengeModeIndex);
        // The day offset is set back to 0, so later tests get the current day's challenge.
        ChallengeMenu.dayOffset = 0;
    }
}

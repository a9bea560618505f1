/*
 * Plays games to their end and checks what follows. This covers the game-over menu with its bonus,
 * experience and level, the destroy and rebuild path with its newspaper, and the video-paid meteor
 * that lets play go on. Quest pay, the stats panel and experience spread over several levels are
 * checked as well. PlayToEnd fills the 5 by 5 board so the last placement ends the game, and most
 * tests start from it.
 */
using UnityEngine;
using Xunit;

public class ProgressionTests
{
    /// <summary>
    /// Fills the board with no three alike but (4,4), then places an unmatched tile there.
    /// </summary>
    static void PlayToEnd()
    {
        // Each cell gets type 1 + (x+y) mod 3, so orthogonal neighbours always differ: row 0 reads
        // 1, 2, 3, 1, 2.
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                Game.Set(x, y, (TILE_TYPE)(1 + (x + y) % 3), 1);
        // (4,4) is emptied and then filled from the deck, making the last move on an otherwise
        // full board.
        Game.Slot(4, 4).Reset();
        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(4, 4);
    }

    [Fact]
    public void AFullBoardShowsTheGameOverMenuWithBonusExperienceAndALevelUp()
    {
        Game.Start("Normal");
        // From 1000 points the end adds a 2% bonus for 1020. With the game's experience, 48
        // reaches level 2 with 1 point left over.
        GameStat.Scores = 1000;
        GameStat.Exp = 48;
        GameOverMenu.Instance.transform.position = new Vector3(540, 960, 0); // a screen-space canvas sits at the screen centre

        PlayToEnd();

        GameOverMenu menu = GameOverMenu.Instance;
        Assert.True(menu.IsVisible());
        Assert.Equal(1020, GameStat.Scores);
        Assert.StartsWith("Population: 1020\nYears in Office: 2", menu.Body.text);
        Assert.Equal("2% Bonus", menu.TextBonus.text);
        Assert.Equal("1020", menu.BestScoreText.text);
        Assert.Equal(2, GameStat.Levels);
        Assert.Equal(1, GameStat.Exp);
        Assert.Equal(1, GameStat.GetGamePlayedTotal(0));
        Assert.Equal(1, GameStat.GetGamePlayedMode(GameModes.NORMAL, 0));
        // Rebuild is hidden on the menu right after the game ends.
        Assert.False(menu.ButtonRebuild.gameObject.activeSelf);
        Assert.NotEqual("", menu.TipText.text);
        // The confetti bursts from the spawner itself: in its 4 s no piece flies 150 units.
        Assert.All(menu.confetteSpawner.nodes, n => Assert.InRange(n.go.transform.localPosition.magnitude, 0, 150));
    }

    [Fact]
    public void DestroyBreaksTheCityAndShowsTheNewspaperThenRebuildStartsANewGame()
    {
        Game.Start("Normal");
        PlayToEnd();

        GameOverMenu.Instance.OnButtonPressed("Destroy");
        Engine.RunFrames(200);

        // Destroy clears all 25 cells and opens the newspaper, headed with the city name and
        // ending with the meteor strike.
        Assert.Equal(25, Board.Instance.GetEmptySlotCount());
        Assert.True(GameOverShareMenu.Instance.IsVisible());
        Assert.Equal("The " + CityName.GetName() + " Journal", GameOverShareMenu.Instance.textHeader.text);
        Assert.EndsWith("DESTROYED BY METEOR STRIKE", GameOverShareMenu.Instance.textBody.text);

        GameOverMenu.Instance.OnButtonPressed("Open");
        // Reopening the menu and pressing Rebuild starts a new active game and counts a second
        // game played.
        GameOverMenu.Instance.OnButtonPressed("Rebuild");
        Engine.RunFrames(2);

        Assert.True(GameStat.ActiveGame);
        Assert.False(GameOverMenu.Instance.IsVisible());
        Assert.Equal(2, GameStat.GetGamePlayedTotal(0));

        // A city of two tiles still gets its picture taken for the newspaper.
        Texture picture = GameOverShareMenu.Instance.ren.material.mainTexture;
        Game.Empty();
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(2, 2, TILE_TYPE.com, 1);
        // ForcedGG ends the game at once without a full board, so a two-tile city is destroyed and
        // a new picture replaces the one kept above.
        GameOverMenu.Instance.OnButtonPressed("ForcedGG");
        GameOverMenu.Instance.OnButtonPressed("Destroy");
        Engine.RunFrames(200);
        Assert.Equal(25, Board.Instance.GetEmptySlotCount());
        Assert.NotSame(picture, GameOverShareMenu.Instance.ren.material.mainTexture);
    }

    [Fact]
    public void AWatchedVideoLetsAMeteorClearSixTilesAndPlayGoOn()
    {
        Game.Start("Normal");
        PlayToEnd();

        GameOverMenu.Instance.OnButtonPressed("DestroySomeTiles");
        // Accepting the video and earning its reward sends the meteor. Of the 25 full cells it
        // clears 6, and play goes on.
        PopUps.Instance.OnWatchVideoPopupClick(true);
        ADS.Instance.EarnReward();
        Engine.RunFrames(100);

        Assert.Equal(6, Board.Instance.GetEmptySlotCount());
        Assert.False(GameStat.GameOver);
        Assert.True(GameStat.ActiveGame);
        Assert.False(GameOverMenu.Instance.IsVisible());
    }

    [Fact]
    public void AMadeLevel2BuildingPaysItsQuestOnceAndChainsTheLevel3Quest()
    {
        Game.Start("Normal");
        Game.Empty();
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Deck(TILE_TYPE.res, 1);
        int money = GameStat.Money;

        Game.Place(2, 0);
        Engine.RunFrames(30);

        // Making a level-2 building pays the quest's 5 coins, and the active quests are then 1, 2
        // and 4.
        Assert.Equal(money + 5, GameStat.Money);
        Assert.Equal(new[] { 1, 2, 4 }, QuestManager.Instance.ActiveQuest.ConvertAll(q => q.index).ToArray());
    }

    [Fact]
    public void PanelStatsShowsTheGamesPlayedAndBestScoresStored()
    {
        Game.Start("Normal");
        GameStat.Scores = 300;
        PlayToEnd();
        Engine.LoadScene("Menu");
        Engine.RunFrames(2);

        PanelStats stats = Object.FindObjectOfType<PanelStats>();
        stats.OnButtonPressed("Open");

        Assert.True(stats.Panel.activeSelf);
        Assert.Equal("Games Played: 1", stats.tGamePlayed.text);
        // The 2% bonus turns 300 points into the 306 stored as the Normal best. No Arcade game was
        // played, so that best is 0.
        Assert.Equal("306", stats.tHighestNormal.text);
        Assert.Equal("0", stats.tHighestArcade.text);
    }

    [Fact]
    public void ExperienceCarriesOverSeveralLevels()
    {
        Game.Start("Normal");
        GameStat.Levels = 1;
        GameStat.Exp = 0;

        // 130 experience from level 1 with none crosses two levels and leaves 5, so the two
        // thresholds add up to 125. LoadLevel shows that the new level was saved.
        GameStat.AddExp(130);

        Assert.Equal(3, GameStat.Levels);
        Assert.Equal(5, GameStat.Exp);
        Assert.Equal(3, GameStat.LoadLevel());
    }
}

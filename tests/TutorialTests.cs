/*
 * Drives the guided TutorialA1 game and the later tutorials through real taps and clicks. The
 * tests check that each step accepts only its own input, that finishing or losing marks a tutorial
 * done, and how the menu picks a tutorial by level. The helpers share the TutorialWalkthrough
 * instance and let 60 frames pass after each tap, so step changes settle before the asserts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static TutorialWalkthrough W { get { return TutorialWalkthrough.Instance; } }

    /// <summary>
    /// Taps board cell (x, y), then runs 60 frames so animations and step changes finish before the
    /// caller reads state.
    /// </summary>
    static void Tap(int x, int y) { Game.Tap(x, y); Engine.RunFrames(60); }

    /// <summary>
    /// Projects a component's world position to screen space and taps there, for deck slots and
    /// other targets off the board.
    /// </summary>
    static void Tap(Component c) { Engine.Tap(Camera.main.WorldToScreenPoint(c.transform.position)); Engine.RunFrames(60); }


    static PowerUpSlot Slot(POWER_UP_TYPE type) { return PowerUpSlot.GetSlot(type); }

    /// Free play: places the current tile where the deck waits until the walkthrough reaches the step.
    static void PlayUntil(int step)
    {
        // The loop stops when the step is reached or after 20 taps; the assert then fails if the
        // step was missed or overshot.
        for (int i = 0; i < 20 && W.TutorialProgress < step; i++) Tap(DeckSlot.DeckSlotNormal);
        Assert.Equal(step, W.TutorialProgress);
    }

    /// <summary>
    /// Starts TutorialA1 and advances it by direct Progress calls and the exact taps the early
    /// steps expect, ending at the crane step, where progress is expected to be 9.
    /// </summary>
    static void PlayToCrane()
    {
        Game.Start("TutorialA1");
        W.Progress();
        W.Progress();
        Tap(1, 1);
        Tap(1, 0);
        W.Progress();
        Tap(2, 5);
        Tap(3, 2);
        Tap(5, 1);
        W.Progress();
    }

    [Fact]
    public void GuidedFirstGameIsPlayedThroughAllStepsAndMarkedFinished()
    {
        PlayToCrane();
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_CRANE), 60);
        // With the crane selected, the taps at (5,1) and then (1,4) are expected to leave an ind
        // level 3 at (1,4).
        Tap(5, 1);
        Tap(1, 4);
        Assert.Equal(TILE_TYPE.ind, Game.Slot(1, 4).TileType);
        Assert.Equal(3, Game.Slot(1, 4).TileLevel);
        PlayUntil(13);
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_STAR), 60);
        Tap(DeckSlot.DeckSlotNormal);
        PlayUntil(16);
        Assert.True(DeckSlot.DeckSlotParking.Unlocked);
        Tap(DeckSlot.DeckSlotParking);
        PlayUntil(18);
        // Only 5 frames pass, so the shuffle is still moving tiles when undo is clicked.
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_SHUFFLE), 5);
        // An undo pressed while the shuffle still moves the tiles is ignored, step and all.
        Game.Click(UndoButton.Instance, 60);
        Assert.Equal(19, W.TutorialProgress);
        // Once the shuffle has finished, undo is accepted and takes back exactly one turn.
        int turns = GameStat.Turns;
        Game.Click(UndoButton.Instance, 60);
        Assert.Equal(turns - 1, GameStat.Turns);
        PlayUntil(21);
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER), 60);
        PlayUntil(23);

        // Step 23 ends the tutorial: the tutorial flag clears, the board takes input again and
        // both completion records are set.
        Assert.False(MatchCitySettings.IsTutorial);
        Assert.True(InputManager.enableBoard);
        Assert.True(LevelUnlocksManager.IsFinished(LevelUnlocksManager.tutorialStr1));
        Assert.True(MainMenu.GetCompletedTutorial());
    }

    [Fact]
    public void AStepTakesOnlyItsOwnInputUnderItsCover()
    {
        Game.Start("TutorialA1");
        Tap(1, 1);
        // A tap made before the step that asks for it must not advance progress.
        Assert.Equal(0, W.TutorialProgress);
        W.Progress();
        W.Progress();
        // After two steps, the full cover is centred on cell (1,1) along x, marking the only cell
        // that step accepts.
        Assert.Equal(Game.Slot(1, 1).transform.position.x, GameObject.Find("CoverFull").transform.position.x);

        // A tap outside the cover is ignored: progress stays 2 and nothing is placed at (3,0).
        Tap(3, 0);
        Assert.Equal(2, W.TutorialProgress);
        Assert.True(Game.Slot(3, 0).IsEmpty());

        PlayToCrane();
        Assert.True(Slot(POWER_UP_TYPE.POWER_UP_CRANE).Unlocked);
        Assert.False(Slot(POWER_UP_TYPE.POWER_UP_STAR).Unlocked);
        // The star is still locked at this step, so clicking it selects nothing, and the later tap
        // at (2,2) neither places a tile nor advances progress.
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_STAR), 60);
        Tap(2, 2);
        Assert.Equal(9, W.TutorialProgress);
        Assert.Null(PowerUpSlot.CurrentSelection);
        Assert.True(Game.Slot(2, 2).IsEmpty());
    }

    [Fact]
    public void GameOverMarksTheTutorialPlayedFinished()
    {
        Game.Start("TutorialA1");
        // The finished key is deleted first, so the assert can only pass through MarkGameOver.
        PlayerPrefs.DeleteKey(LevelUnlocksManager.tutorialStr1);
        GameLogic.MarkGameOver();
        Assert.True(LevelUnlocksManager.IsFinished(LevelUnlocksManager.tutorialStr1));
    }

    [Fact]
    public void AFinishedGuidedGameSendsTheNextStartToTheMenu()
    {
        Game.Start("TutorialA1");
        GameLogic.MarkGameOver();
        Engine.LoadScene("Splash");
        // Seventy frames give the splash scene time to move on to the next scene.
        Engine.RunFrames(70);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheGuidedGameDrawsEasyUntilStep12()
    {
        Game.Start("TutorialA1");
        Engine.RunFrames(30);
        Assert.Equal(DeckSlot.DRAW_TYPE.EASY, DeckSlot.DrawType);
    }

    [Fact]
    public void LaterTutorialStartsOnItsBoardAndDeckIsMarkedFinishedAndPlays()
    {
        Game.Start("TutorialB3");
        // Starting TutorialB3 is expected to record it as finished at once and to unlock parking.
        Assert.True(LevelUnlocksManager.IsFinished(LevelUnlocksManager.tutorialStr3));
        Assert.True(DeckSlot.DeckSlotParking.Unlocked);
        TILE_TYPE type = DeckSlot.DeckSlotNormal.TileType;
        Assert.True(Game.Slot(0, 0).IsEmpty());
        Game.Place(0, 0);
        Assert.Equal(type, Game.Slot(0, 0).TileType);
        Assert.Equal(2, GameStat.Turns);
    }

    [Fact]
    public void AutoTutorialIsChosenByLevelAndWhatIsFinished()
    {
        Game.Start("Normal");
        // Worked table, with finish marks accumulating across rows: level 1 stays Normal. Level 2
        // picks TutorialB3. Level 4, with tutorial 3 done, picks TutorialB2. Level 7, with
        // tutorial 2 also done, picks TutorialB4. Level 7 again, after GetTotalCoinsEarned(10),
        // stays Normal.
        string[] expected = { "Normal", "TutorialB3", "TutorialB2", "TutorialB4", "Normal" };
        int[] levels = { 1, 2, 4, 7, 7 };
        string[] finish = { null, null, LevelUnlocksManager.tutorialStr3, LevelUnlocksManager.tutorialStr2, null };
        for (int i = 0; i < levels.Length; i++)
        {
            if (finish[i] != null) LevelUnlocksManager.MarkFinish(finish[i]);
            if (i == 4) MixPanelHelper.GetTotalCoinsEarned(10);
            GameStat.Levels = levels[i];
            // SelectedMode is reset on each row, so the assert sees only the choice
            // TryAutoTutorial makes.
            MainMenu.SelectedMode = "Normal";
            LevelUnlocksManager.TryAutoTutorial();
            Assert.Equal(expected[i], MainMenu.SelectedMode);
        }
    }

    [Fact]
    public void CraneTutorialFromItsTipGivesCoinsAndEndsWithACrane()
    {
        Game.Start("Normal");
        GameStat.Levels = 3;
        // Level 3 is saved before GameSimple loads, and at that level this test expects the crane
        // tip popup to open.
        GameStat.SaveLevel();
        GameManager.Clear();
        Engine.LoadScene("GameSimple");
        Engine.RunFrames(2);
        // The popup blocks input and the crane count is 0, which is the state the tip starts from.
        Assert.True(PopUps.ShouldBlockInput());
        Assert.Equal(0, Slot(POWER_UP_TYPE.POWER_UP_CRANE).RemainingPowerUps);

        PopUps.Instance.OnButtonPressedOk();
        Assert.True(SimpleTutorial.IsVisible());
        int money = GameStat.Money;
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_CRANE), 60);
        // Clicking the empty crane during the tip grants 300 coins. Afterwards the Coins button is
        // expected to give 5 cranes and hide the tip.
        Assert.Equal(money + 300, GameStat.Money);
        MorePowerupUI.Instance.OnButtonPressed("Coins");
        Engine.RunFrames(2);

        Assert.Equal(5, Slot(POWER_UP_TYPE.POWER_UP_CRANE).RemainingPowerUps);
        Assert.False(SimpleTutorial.IsVisible());
    }
}

/*
 * Sets a game up from the mode chosen in the menu and then drives it frame by frame. Awake records
 * the instance, loads saved money and level, and turns MainMenu.SelectedMode into the tutorial and
 * arcade flags and a GameModes value. Start relies on those values: it resets the shared game
 * state, sizes and fills the board and deck for that mode, draws the first card and records the
 * first undo state. After that, each Update applies a pending undo, starts PlayTurn while a slot
 * is selected and no animation runs, counts Blitz time down and updates the current tutorial.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the game scene: sets the selected mode up when the scene starts, then starts a turn when
/// a board slot is chosen, carries out undo requests and counts the Blitz time down.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static string GAME_NAME = "GameSimple";
    public static bool IS_FULL_GAME = true;
    public static bool SHOW_GOOGLE_ADS = false;

    public static GameManager Instance;

    public Board Board;

    /// <summary>
    /// Forgets the slots of the scene being left; the next scene's slots register in Awake.
    /// </summary>
    public static void Clear()
    {
        DeckSlot.Clear();
        PowerUpSlot.Clear();
        GameStat.GameOver = false;
    }

    /// <summary>
    /// Numbers are drawn on the basic buildings while the Numbers option is on.
    /// </summary>
    public static bool TestNumber(TILE_TYPE type)
    {
        // True only while the option is on and the type is ind, com or res. For example, com gives
        // true, and any other type gives false.
        return PanelOptions.IsNumbersEnable && (type == TILE_TYPE.ind || type == TILE_TYPE.com || type == TILE_TYPE.res);
    }

    public static Sprite GetNumSprite(TILE_TYPE type, int level)
    {
        // The sprite path comes from the level, for example level 3 gives "Numbers/3".
        return SkinManager.LoadSprite("Numbers/" + level);
    }

    /// <summary>
    /// One of the 20 border and corner overlays that TileManager picks.
    /// </summary>
    public static Sprite GetTileSprite(int index)
    {
        // For example, index 7 loads "Tiles/tile7".
        return SkinManager.LoadSprite("Tiles/tile" + index);
    }

    void Awake()
    {
        Instance = this;
        TextureManager.LoadTextures();
        GameStat.LoadMoneyAndLevel();

        // The automatic tutorial is tried only outside challenges, and only when the mode is
        // Normal or has not been chosen yet.
        if (!MainMenu.IsChallenge && (MainMenu.SelectedMode == string.Empty || MainMenu.SelectedMode == "Normal"))
        {
            LevelUnlocksManager.TryAutoTutorial();
        }
        string mode = MainMenu.SelectedMode;
        // Any name starting with "Tutorial" sets the tutorial flag. Blitz and QuickTap both map to
        // BLITZ, and any unlisted name stays NORMAL.
        MatchCitySettings.IsTutorial = mode.StartsWith("Tutorial");
        MatchCitySettings.IsArcade = mode == "Arcade";
        GameLogic.currentGameMode = GameModes.NORMAL;
        if (mode == "Arcade") GameLogic.currentGameMode = GameModes.ARCADE;
        if (mode == "Zen") GameLogic.currentGameMode = GameModes.ZEN;
        if (mode == "Blitz" || mode == "QuickTap") GameLogic.currentGameMode = GameModes.BLITZ;
        if (mode == "PocketGamer") GameLogic.currentGameMode = GameModes.POCKETGAMER;
    }

    void Start()
    {
        string mode = MainMenu.SelectedMode;
        GameLogic.Reset();
        GameStat.Load();
        GameStat.Reset();
        GameStateManager.Reset();

        // The game music list is rebuilt on each start from the two game tracks.
        SoundManager.JunkBox.Clear();
        SoundManager.JunkBox.Add(SoundManager.Instance.BGM_GAME_1);
        SoundManager.JunkBox.Add(SoundManager.Instance.BGM_GAME_2);
        SoundManager.PlayJunkBox();

        // RANDOM is the default; tutorials switch to EASY and PocketGamer to POCKET_GAMER.
        DeckSlot.DrawType = DeckSlot.DRAW_TYPE.RANDOM;
        if (MatchCitySettings.IsTutorial) DeckSlot.DrawType = DeckSlot.DRAW_TYPE.EASY;
        if (GameLogic.currentGameMode == GameModes.POCKETGAMER) DeckSlot.DrawType = DeckSlot.DRAW_TYPE.POCKET_GAMER;

        // The guided first game's board reaches column and row 5.
        if (mode == "TutorialA1")
        {
            Board.Cols = Board.Rows = 6;
            HudManager.Instance.Load6x6Board();
        }
        else
        {
            Board.Cols = Board.Rows = 5;
            HudManager.Instance.Load5x5Board();
        }
        // Initialize runs only after Cols and Rows are set, and Reset follows it.
        Board.Initialize();
        Board.Reset();

        TutorialWalkthrough walkthrough = TutorialWalkthrough.Instance;
        // The undo deck is cleared before any tutorial deck is loaded.
        DeckSlot.ClearUndoDeck();
        if (mode == "TutorialA1")
        {
            Board.PrepopulateNewTutorialBoard();
            DeckSlot.LoadNewTutorialDeck();
            walkthrough.tutorialCurrent = walkthrough.tutorialNew;
        }
        else if (mode == "TutorialB2")
        {
            Board.PrepopulateTutorialBoardB2();
            DeckSlot.LoadTutorialDeckB2();
            walkthrough.tutorialCurrent = walkthrough.tutorial4b2;
        }
        else if (mode == "TutorialB3")
        {
            Board.PrepopulateTutorialBoardB3();
            DeckSlot.LoadTutorialDeckB3();
            walkthrough.tutorialCurrent = walkthrough.tutorial4b3;
        }
        else if (mode == "TutorialB4")
        {
            Board.PrepopulateTutorialBoardB4();
            DeckSlot.LoadTutorialDeckB4();
            walkthrough.tutorialCurrent = walkthrough.tutorial4b4;
        }
        else if (GameLogic.currentGameMode == GameModes.BLITZ)
        {
            Board.PrepopulateBlitzBoard();
        }
        else
        {
            Board.PrepopulateRandomBoard();
            if (GameLogic.currentGameMode == GameModes.ZEN)
            {
                DeckSlot.LoadMultiplyerDeck();
            }
        }
        // Clearing the selection stops Update from starting a turn before the first card is in
        // place.
        BoardSlot.CurrentSelection = null;

        DeckSlot.TryDrawCard(true);
        GameLogic.MoveCurrentCard();
        TileManager.UpdateRenderer();
        GameLogic.CheckLandmark();
        // Recorded only after the first card is drawn and placed, so the first saved state already
        // includes it.
        GameStateManager.AddState();

        // The guided tutorial unlocks the parking and each power-up at its own step.
        DeckSlot.DeckSlotNormal.Unlocked = true;
        if (mode != "TutorialA1")
        {
            PopUps.TryShowPowerupTips();
            DeckSlot.DeckSlotParking.Unlocked = true;
            foreach (PowerUpSlot slot in PowerUpSlot.Slots)
            {
                slot.Unlocked = true;
            }
        }

        // Increments the started-games count and adds one to the totals for all games and for this
        // mode.
        GameStat.NumberOfGamesStarted++;
        GameStat.GetGamePlayedTotal(1);
        GameStat.GetGamePlayedMode(GameLogic.currentGameMode, 1);

        if (MatchCitySettings.IsTutorial)
        {
            // Progress goes back to 0 before StartTutorial runs.
            walkthrough.TutorialProgress = 0;
            walkthrough.StartTutorial();
        }
    }

    void Update()
    {
        if (UndoButton.RequestUndo)
        {
            // The flag is cleared first, so one request undoes one state. The renderer and
            // landmarks are then updated for the restored board.
            UndoButton.RequestUndo = false;
            GameStateManager.UndoState(this);
            TileManager.UpdateRenderer();
            GameLogic.CheckLandmark();
        }

        // A turn starts only while a slot is selected and no animation is running.
        if (BoardSlot.CurrentSelection != null && !GameLogic.InAnimation())
        {
            StartCoroutine(PlayTurn());
        }

        // Time counts down only during an active game with input enabled. For example, with 0.3 s
        // left and a 0.5 s frame, the timer reaches −0.2, is refilled to BlitzTimeRemainingStart
        // and the game is marked over.
        if (GameLogic.currentGameMode == GameModes.BLITZ && GameStat.ActiveGame && !InputManager.ShouldDisableInput())
        {
            GameStat.BlitzTimeRemaining -= Time.deltaTime;
            if (GameStat.BlitzTimeRemaining <= 0)
            {
                GameStat.BlitzTimeRemaining = GameStat.BlitzTimeRemainingStart;
                GameLogic.MarkGameOver();
            }
        }

        if (MatchCitySettings.IsTutorial && TutorialWalkthrough.Instance.tutorialCurrent != null)
        {
            // The current tutorial gets an ActiveUpdate call every frame in tutorial modes.
            TutorialWalkthrough.Instance.tutorialCurrent.ActiveUpdate();
        }
    }

    IEnumerator PlayTurn()
    {
        yield return StartCoroutine(GameLogic.MainLogic());
        // The renderer update and landmark check wait until the MainLogic coroutine has finished.
        TileManager.UpdateRenderer();
        GameLogic.CheckLandmark();
    }
}

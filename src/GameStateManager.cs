/*
 * Keeps undo history for the game as a list of GameState snapshots, each a plain record of the
 * board, deck slots, coins, scores, turn and power-up counts. AddState captures the live game,
 * moves the previous latest snapshot into history, and trims the oldest entry past MaxTileHistory.
 * UndoState takes the newest history entry, writes it back into the Board, DeckSlot, GameStat,
 * PowerUpSlot and CoinSpawner, then drops it from history. The Override methods patch the latest
 * snapshot in place, and all history state is static.
 */
using System;
using System.Collections.Generic;

//Save the states of the boards in a current turn
public class GameState
{
    public int cols;
    public int rows;
    /// <summary>
    /// Every board array is indexed [x, y], with x below cols and y below rows.
    /// </summary>
    public int[,] boardCountdown;
    public bool[,] boardFires;
    public bool[,] boardUFOs;
    public int[,] boardTypes;
    public int[,] boardLevels;

    public int DeckNormalType;
    public int DeckNormalLevel;

    public int DeckParkingType;
    public int DeckParkingLevel;

    public int DeckParkingExtraType;
    public int DeckParkingExtraLevel;

    public int Score;

    public int PowerupScores;

    public int Turn;
    /// <summary>
    /// Sized to 4 by AddState, one entry per power-up slot.
    /// </summary>
    public int[] PowerUpCounts;

    /// <summary>
    /// These three lists run in parallel: entry i of each describes the same coin.
    /// </summary>
    public List<Point> CoinLocations = new List<Point>();
    public List<int> CoinKillTurns = new List<int>();
    public List<int> CoinUUIDs = new List<int>();
    public int CoinSpawnTurn = -1;
    public int CoinUUID = -1;
    public bool UndoSaveCard;
    public bool UndoDrawCard;


    public UnityEngine.Vector3 CurrentCardPosition = UnityEngine.Vector3.zero;
    public int SelectedPowerUpIndex;
    public PowerUpRewardManagerState _PowerUpRewardManagerState;
}

public class GameStateManager
{
    /// <summary>
    /// These flags belong to the turn now being played. UndoState acts on their current values and
    /// then replaces them with the restored snapshot's values.
    /// </summary>
    public static bool UndoSaveCard = true;
    public static bool UndoDrawCard = false;

    /// <summary>
    /// Holds older snapshots, oldest first, so the last entry is the next undo target. The latest
    /// snapshot is held in currentState and is not in this list.
    /// </summary>
    public static List<GameState> previousStates = new List<GameState>();
    public static GameState currentState = null;
  
    public static void Reset()
    {
        previousStates.Clear();
        currentState = null;
    }

    public static void ClearPreviousStates()
    {
        previousStates.Clear();
        currentState = null;
        UndoButton.Instance.UpdateRenderer();
    }

    //Landmark tile can not be undone to prevent unwanted popup error
    public static void ClearPreviousStates_PlacingLandmark()
    {
        // Unlike ClearPreviousStates, this keeps currentState, so the next AddState pushes it into
        // the now empty history.
        previousStates.Clear();
        UndoButton.Instance.UpdateRenderer();
    }

    public static void OverrideCurrentPowerup()
    {
        if (currentState != null)
        {
            // The loop below assumes PowerUpSlot.Slots holds at most 4 entries, or the index would
            // overflow this array.
            currentState.PowerUpCounts = new int[4];
            for (int i = 0; i < PowerUpSlot.Slots.Count; i++)
            {
                currentState.PowerUpCounts[i] = PowerUpSlot.Slots[i].RemainingPowerUps;
            }

        }
    }

    /// <summary>
    /// Copies the live deck slots, power-up selection and card position into the latest snapshot
    /// without adding a history entry.
    /// </summary>
    public static void OverrideCurrent()
    {
        if (currentState != null)
        {
            currentState.SelectedPowerUpIndex = PowerUpSlot.GetSelectionIndex();

            currentState.DeckNormalLevel = DeckSlot.DeckSlotNormal.TileLevel;
            currentState.DeckNormalType = (int)DeckSlot.DeckSlotNormal.TileType;

            currentState.DeckParkingLevel = DeckSlot.DeckSlotParking.TileLevel;
            currentState.DeckParkingType = (int)DeckSlot.DeckSlotParking.TileType;

            currentState.DeckParkingExtraLevel = DeckSlot.DeckSlotParkingExtra.TileLevel;
            currentState.DeckParkingExtraType = (int)DeckSlot.DeckSlotParkingExtra.TileType;

            currentState.CurrentCardPosition = DeckSlot.DeckSlotNormal.transform.position;
        }
    }


    public static void AddState()
    {
        GameState state = new GameState();

        Board board = Board.Instance;
        int cols = board.Cols;
        int rows = board.Rows;

        state.cols = cols;
        state.rows = rows;
        state.boardCountdown = new int[cols, rows];
        state.boardFires = new bool[cols, rows];
        state.boardUFOs = new bool[cols, rows];

        state.boardTypes = new int[cols, rows];
        state.boardLevels = new int[cols, rows];

        // Reads every slot by Point(x, y), so the arrays match the board's current size.
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                BoardSlot slot = board.GetBoardSlot(new Point(x, y));
                state.boardCountdown[x, y] = slot.CooldownTurn;
                state.boardFires[x, y] = slot.IsFire;
                state.boardUFOs[x, y] = slot.IsUFO;
                state.boardTypes[x, y] = (int)slot.TileType;
                state.boardLevels[x, y] = slot.TileLevel;
            }
        }

        state.UndoSaveCard = UndoSaveCard;
        state.UndoDrawCard = UndoDrawCard;

        state.DeckNormalLevel = DeckSlot.DeckSlotNormal.TileLevel;
        state.DeckNormalType = (int)DeckSlot.DeckSlotNormal.TileType;

        state.DeckParkingLevel = DeckSlot.DeckSlotParking.TileLevel;
        state.DeckParkingType = (int)DeckSlot.DeckSlotParking.TileType;

        state.DeckParkingExtraLevel = DeckSlot.DeckSlotParkingExtra.TileLevel;
        state.DeckParkingExtraType = (int)DeckSlot.DeckSlotParkingExtra.TileType;

        // Coins
        foreach (var coinInfo in CoinSpawner.Instance.Actives)
        {
            state.CoinLocations.Add(coinInfo.position);
            state.CoinKillTurns.Add(coinInfo.killTurn);
            state.CoinUUIDs.Add(coinInfo.UUID);
        }

        state.CoinSpawnTurn = CoinSpawner.Instance.NextCoinSpawnTurn;
        state.CoinUUID = CoinSpawner.UUID_COUNTER;

        //GameStat
        state.Score = GameStat.Scores;
        state.PowerupScores = GameStat.PowerupScores;
        state.Turn = GameStat.Turns;
        state._PowerUpRewardManagerState = PowerUpRewardManager.Instance.Save();

        // Powerups
        state.PowerUpCounts = new int[4];
        for (int i = 0; i < PowerUpSlot.Slots.Count; i++ )
        {
            state.PowerUpCounts[i] = PowerUpSlot.Slots[i].RemainingPowerUps;
        }

        // A snapshot becomes undoable only when a newer one replaces it. The first AddState after
        // a reset therefore adds nothing to history.
        if (currentState != null)
        {
            previousStates.Add(currentState);
        }

        // Only one entry is dropped per call, which holds the cap because history grows by at most
        // one per call. For example, with a cap of 10, the 11th entry pushes out the oldest.
        if (previousStates.Count > MatchCitySettings.Instance.MaxTileHistory)
        {
            previousStates.RemoveAt(0);
        }

        currentState = state;
        UndoButton.Instance.UpdateRenderer();
    }

    public static void UndoState(GameManager gameManager)
    {
        if (previousStates.Count > 0)
        {
            QuestManager.Instance.undoUsed++;
            GameStat.UndoUsed++;

            SoundManager.Play(SoundManager.Instance.ClipUndo);
            Board board = gameManager.Board;

            // The newest history entry becomes currentState, and it is removed from history at the
            // end of this method.
            currentState = previousStates[previousStates.Count - 1];

            int cols = currentState.cols;
            int rows = currentState.rows;

            // Loops over the saved cols and rows, so the live board must be at least that large.
            for (int x = 0; x < cols; x++)
            {
                for (int y = 0; y < rows; y++)
                {
                    BoardSlot slot = board.GetBoardSlot(new Point(x, y));
                    slot.CooldownTurn = currentState.boardCountdown[x, y];
                    slot.IsFire = currentState.boardFires[x, y];
                    slot.IsUFO = currentState.boardUFOs[x, y];
                    slot.TileType = (TILE_TYPE)currentState.boardTypes[x, y];
                    slot.TileLevel = currentState.boardLevels[x, y];
                }
            }

            // Both flags are acted on with their values from the undone turn, before the restored
            // snapshot's values replace them.
            if(UndoSaveCard)
            {
                DeckSlot.SaveCurrentCardNormal();
            }

            UndoSaveCard = currentState.UndoSaveCard;

            if(UndoDrawCard)
            {
                DeckSlot.TryDrawCard(true);
            }

            UndoDrawCard = currentState.UndoDrawCard;

            // Deck slots are restored after the save and draw calls, so the snapshot's values
            // overwrite whatever those calls left in the slots.
            DeckSlot.DeckSlotNormal.TileLevel = currentState.DeckNormalLevel;
            DeckSlot.DeckSlotNormal.TileType = (TILE_TYPE)currentState.DeckNormalType;

            DeckSlot.DeckSlotParking.TileLevel = currentState.DeckParkingLevel;
            DeckSlot.DeckSlotParking.TileType = (TILE_TYPE)currentState.DeckParkingType;

            DeckSlot.DeckSlotParkingExtra.TileLevel = currentState.DeckParkingExtraLevel;
            DeckSlot.DeckSlotParkingExtra.TileType = (TILE_TYPE)currentState.DeckParkingExtraType;

            DeckSlot.DeckSlotNormal.transform.position = currentState.CurrentCardPosition;
           
            GameStat.Scores = currentState.Score;
            GameStat.PowerupScores = currentState.PowerupScores;
            GameStat.Turns= currentState.Turn;
            PowerUpRewardManager.Instance.Load(currentState._PowerUpRewardManagerState);

            for (int i = 0; i < PowerUpSlot.Slots.Count; i++)
            {
                // A lower count means the power-up was used in the undone turn, so its use
                // counter is taken back; a score reward raises it and is no use.
                if (PowerUpSlot.Slots[i].RemainingPowerUps < currentState.PowerUpCounts[i])
                {
                    PowerUpSlot.Slots[i].UsedCounter--;
                }

                PowerUpSlot.Slots[i].RemainingPowerUps = currentState.PowerUpCounts[i];
            }

            // A saved shuffle index is not restored as a selection. Instead the selection is
            // cleared and the normal deck slot is redrawn.
            if (!PowerUpSlot.IsShuffleIndex(currentState.SelectedPowerUpIndex))
            {
                PowerUpSlot.SetSelectionIndex(currentState.SelectedPowerUpIndex);
                if (PowerUpSlot.CurrentSelection != null)
                    PowerUpSlot.CurrentSelection.ForceDeckRendererChange();
                else
                    DeckSlot.DeckSlotNormal.UpdateRenderer();
            }
            else
            {
                PowerUpSlot.SetSelectionIndex(-1);
                DeckSlot.DeckSlotNormal.UpdateRenderer();
            }

            // All coins are removed and then respawned from the snapshot with their saved UUIDs.
            // Spawn then takes back the money for any coin whose UUID is still recorded as paid.
            CoinSpawner.Instance.KillAll();

            for (int i = 0; i < currentState.CoinLocations.Count; i++)
            {
                CoinSpawner.Instance.Spawn(
                    currentState.CoinLocations[i],
                    currentState.CoinKillTurns[i],
                    currentState.CoinUUIDs[i]);
            }


            // These are restored after the respawn, so the Progress call below uses the snapshot's
            // spawn turn and UUID counter.
            CoinSpawner.Instance.NextCoinSpawnTurn = currentState.CoinSpawnTurn;
            CoinSpawner.UUID_COUNTER = currentState.CoinUUID;

            // For robustness
            CoinSpawner.Instance.Progress();

            // This drops the entry now held in currentState, so the next undo reaches one step
            // further back.
            previousStates.RemoveAt(previousStates.Count - 1);
            UndoButton.Instance.UpdateRenderer();
        }
    }
}

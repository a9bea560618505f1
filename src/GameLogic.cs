/*
 * Runs the turn logic of a tile-merging board game as static coroutines hosted by a single
 * MonoBehaviour. A player action enters MainLogic, which sends it to ApplyPowerUp when a power-up
 * is selected or to Play when a deck card is selected. Both paths then call MatchBoard again and
 * again; MatchBoard spreads out from BoardSlot.CurrentSelection, merges the connected equal tiles
 * into that slot and raises its level. Results come back through shared static flags such as
 * MatchBoardSucess, PlaySucessful, ApplyPowerUpSucessful and AtleastOne, so each flag must be read
 * only after the yield that ran its coroutine. Awake must run first, because every nested
 * coroutine is started through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameLogic : MonoBehaviour
{
    ///////////////////////
    // public static variables
    // current mode
    public static GameModes currentGameMode;

    //created in awake
    [HideInInspector]
    public static GameLogic Instance;

    /// <summary>
    /// True from the first to the last step of MainLogic; InAnimation reports it so other code can
    /// tell a move is still resolving.
    /// </summary>
    public static bool InMainLogic;
    /// <summary>
    /// Result of the latest ApplyPowerUp, cleared at its start; MainLogic reads it after awaiting
    /// the coroutine to decide whether the turn advances and a state is saved.
    /// </summary>
    public static bool ApplyPowerUpSucessful;
    public static bool InApplyPowerUp;
    public static bool InRandomizeBoard;

    /// <summary>
    /// Set by RandomizeBoard once it has lifted at least one tile; ApplyPowerUp copies it so that a
    /// shuffle with nothing to move does not use up the power-up.
    /// </summary>
    public static bool AtleastOne;

    /// <summary>
    /// Set by Play from whatever slot was selected at its end; when true, MainLogic drops earlier
    /// undo states.
    /// </summary>
    public static bool WasLandmarkPlacedInPlay;
    public static bool PlaySucessful;

    /// <summary>
    /// Forces the first arcade disaster of a game into the UFO branch; Reset sets it back to true.
    /// </summary>
    public static bool SpawnUFOFirst = true;

    ///////////////////////
    // non-public static variables
    static int showInterstitialCounter;
    static bool ShowedChance;

    /// <summary>
    /// Cleared when a game completes and set only when the Google interstitial is actually
    /// requested.
    /// </summary>
    public static bool TryedShowingAds;
    /// <summary>
    /// Makes the helper offer in MarkGameOver appear at most once between calls to Reset.
    /// </summary>
    public static bool TryedFreeShuffle;

    /// <summary>
    /// Checked by MarkGameOver to pick which success popup to show; Reset clears it.
    /// </summary>
    public static bool BeatHighscore;
    public static bool BeatDailyChallenge;

    /// <summary>
    /// Latched when a success popup is shown, so it appears once per game, and it also keeps the
    /// interstitial counter from advancing for that game.
    /// </summary>
    static bool ShowSuccessOnce;

    /// <summary>
    /// Result of the latest MatchBoard: true only when a merge happened. Callers loop while it
    /// stays true so that merges chain, for example a new level-2 tile that then completes a
    /// level-2 group.
    /// </summary>
    public static bool MatchBoardSucess;

    /// <summary>
    /// Depth given to explosion sprites. Each TryExplodingSpot call moves it a further 0.02 along
    /// negative z so that no two explosions share a depth; DistasterDino sets it back to -1 before
    /// its ring phase.
    /// </summary>
    static float zOffset = -1;

    /// <summary>
    /// Turn count at which the next arcade disaster fires. Reset picks 8 to 11, and each disaster
    /// adds another 8 to 11, so a first disaster at turn 10 puts the next one at turn 18 to 21.
    /// </summary>
    public static int NextArcadeDisaster;
    /// <summary>
    /// True while ProgressArcadeTurn runs; part of InAnimation.
    /// </summary>
    public static bool InArcadeAnimation;

    /// <summary>
    /// Static fields keep their values from one game to the next, so per-game flags go back to
    /// their start values only when this is called.
    /// </summary>
    public static void Reset()
    {
        ShowedChance = false;
        TryedFreeShuffle = false;

        InMainLogic = false;
        ApplyPowerUpSucessful = false;
        MatchBoardSucess = false;
        PlaySucessful = false;

        InRandomizeBoard = false;
        InApplyPowerUp = false;
        InArcadeAnimation = false;
        SpawnUFOFirst = true;

        BeatHighscore = false;
        BeatDailyChallenge = false;
        ShowSuccessOnce = false;
        // The integer overload of Random.Range leaves out its upper bound, so the first disaster
        // turn is between 8 and 11.
        NextArcadeDisaster = Random.Range(8, 12);
    }

    public void Awake()
    {
        // Every static coroutine here starts its children with Instance.StartCoroutine, so none of
        // them can run before this assignment.
        Instance = this;
    }

    /// <summary>
    /// True while a move, a board reshuffle or an arcade turn is still animating.
    /// </summary>
    public static bool InAnimation()
    {
        return InMainLogic || InRandomizeBoard || InArcadeAnimation;
    }

    /// <summary>
    /// Handles one player action. A selected power-up takes priority over a selected deck card.
    /// With neither selected but a normal deck slot present, the tap is passed on as a mouse-up on
    /// that slot. Coins progress after every call, whatever the outcome.
    /// </summary>
    public static IEnumerator MainLogic()
    {
        InMainLogic = true;
        if (PowerUpSlot.CurrentSelection != null)
        {
            // The undo manager is updated before the board changes, and AddState runs only after a
            // successful action, so a failed attempt leaves no new undo step.
            GameStateManager.OverrideCurrent();

            // Waiting on the nested coroutine is what makes ApplyPowerUpSucessful valid on the
            // next line.
            yield return Instance.StartCoroutine(ApplyPowerUp());
            if (ApplyPowerUpSucessful)
            {
                GameStat.ProgressTurn();
                GameStateManager.AddState();
            }

            // Cleared whether or not the power-up worked, so the next tap starts with no power-up
            // armed.
            PowerUpSlot.CurrentSelection = null;
        }
        else if (DeckSlot.CurrentSelection != null && DeckSlot.CurrentSelection.TileType != TILE_TYPE.empty)
        {
            GameStateManager.OverrideCurrent();

            yield return Instance.StartCoroutine(Play());
            if (PlaySucessful)
            {
                GameStat.ProgressTurn();

				// The arcade disaster runs before AddState, so its changes are part of the saved
				// state; it is skipped once the game has ended.
				if(MatchCitySettings.IsArcade && !GameStat.GameOver)
				{
                    yield return Instance.StartCoroutine(ProgressArcadeTurn());
				}
                GameStateManager.AddState();
				UndoButton.Instance.UpdateRenderer();
                // Runs after the move and any disaster have been saved, so a board that is full
                // after them ends the game.
                CheckGameOver();
            }

            // Checked outside the success branch: Play sets this flag from the selected slot even
            // when nothing was placed, for example when an existing landmark was tapped.
            if (WasLandmarkPlacedInPlay)
            {
                GameStateManager.ClearPreviousStates_PlacingLandmark();
            }
        }
        else if (DeckSlot.DeckSlotNormal != null)
        {
            // Fallback when the tap chose neither a power-up nor a playable card: the normal deck
            // slot handles it as a release, and the board selection is dropped.
            DeckSlot.DeckSlotNormal.MyOnMouseUp();
            BoardSlot.CurrentSelection = null;
        }

        BoardSlot.CurrentSelection = null;

        CoinSpawner.Instance.Progress();

        InMainLogic = false;
    }

    /// <summary>
    /// Scans the whole board for four landmark types and applies their effects. A mall unlocks the
    /// extra parking slot and shows its HUD marker, a skynet lowers UsePowerUpChance from 100 to
    /// 70, and a hospital raises MaxTileHistory from 1 to 5. Because the values are recomputed on
    /// each call, an effect goes away again when its landmark is no longer on the board.
    /// </summary>
    public static void CheckLandmark()
    {
        bool isThereMall = false;
        bool isThereSkynet = false;
        bool isThereSchool = false;
        bool isThereHospital = false;

        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;

        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                BoardSlot slot = boardInfo.boardSlots[x, y];
                isThereMall |= (slot.TileType == TILE_TYPE.mall);
                isThereSkynet |= (slot.TileType == TILE_TYPE.skynet);
                isThereSchool |= (slot.TileType == TILE_TYPE.school);
                isThereHospital |= (slot.TileType == TILE_TYPE.hospital);
            }
        }
        isThereSchool = true;

        // Without the extra parking slot the method returns before any of the settings below is
        // applied.
        if (DeckSlot.DeckSlotParkingExtra == null)
        {
            return;
        }

        DeckSlot.DeckSlotParkingExtra.Unlocked = isThereMall;
        GameStat.UsePowerUpChance = isThereSkynet ? 70 : 100;
        MatchCitySettings.Instance.MaxTileHistory = isThereHospital ? 5 : 1;

        HudManager.Instance.ParkingDouble.SetActive(isThereMall);
        HudManager.Instance.NextBillboardBackground.gameObject.SetActive(isThereSchool);
    }

    /// <summary>
    /// Moves the candidate the player swiped toward to the front of the list, so the STAR power-up
    /// tries it first. The swipe is the mouse-up screen position minus the screen position of the
    /// deck card's board slot, snapped to its dominant axis. For example, a swipe of (30, -80)
    /// becomes (0, -1), and the candidate whose grid position is one row below in y moves to index
    /// 0.
    /// </summary>
    static void ReorganizeChoicesBasedOnSwipe(List<BoardSlot> choices)
    {
        Vector3 mousePos = InputManager.MouseUpPosition;
        Vector3 objPos = Camera.main.WorldToScreenPoint(DeckSlot.CurrentPositionBoardSlot.gameObject.transform.position);

        Vector3 direction = (mousePos - objPos);

        // When |x| and |y| are equal the vertical branch wins, and a zero vector snaps to (0, -1).
        if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
        {
            direction.y = 0;
            if (direction.x > 0)
            {
                direction.x = 1;
            }
            else
            {
                direction.x = -1;
            }
        }
        else
        {
            direction.x = 0;
            if (direction.y > 0)
            {
                direction.y = 1;
            }
            else
            {
                direction.y = -1;
            }
        }

        // Offsets are measured from DeckSlot.CurrentPositionBoardSlot, the slot where the deck
        // card currently sits.
        BoardSlot CurrentPositionBoardSlot = DeckSlot.CurrentPositionBoardSlot;
        Point point = new Point((int)direction.x, (int)direction.y);
        for (int i = 0; i < choices.Count; ++i)
        {
            BoardSlot slot = choices[i];
            Point currentPoint = new Point(slot.xPos - CurrentPositionBoardSlot.xPos,
                                           slot.yPos - CurrentPositionBoardSlot.yPos);
            if (currentPoint.Same(point))
            {
                choices.RemoveAt(i);
                choices.Insert(0, slot);
                // Only the first match is moved; the other candidates keep their order.
                break;
            }
        }
    }

	/// <summary>
	/// PowerUpSlot.CurrentSelection is used without a null check, so MainLogic calls this only
	/// after testing it. When no uses are left, every branch is skipped, but the selection is still
	/// cleared and the slot's mouse-down coroutine still runs.
	/// </summary>
	public static IEnumerator ApplyPowerUp()
    {
        ApplyPowerUpSucessful = false;
        InApplyPowerUp = true;
		if(PowerUpSlot.CurrentSelection.RemainingPowerUps > 0)
		{
			PopUps.HideWarnings();
			
			POWER_UP_TYPE type = PowerUpSlot.CurrentSelection.PowerUpType;
	        if (BoardSlot.CurrentSelection != null)
	        {
	            if (BoardSlot.CurrentSelection.TileType != TILE_TYPE.empty)
	            {
	                // CRANE picks up the selected tile into the normal deck slot and leaves the
	                // board slot empty. Mountains, burning tiles and UFO tiles cannot be lifted.
	                // The card already in the deck slot is saved first so it is not lost.
	                if (type == POWER_UP_TYPE.POWER_UP_CRANE &&
	                    BoardSlot.CurrentSelection.TileType != TILE_TYPE.mountain &&
	                    BoardSlot.CurrentSelection.IsFire == false &&
	                    BoardSlot.CurrentSelection.IsUFO == false)
	                {
	                    GameStateManager.UndoSaveCard = false;
	                    GameStateManager.UndoDrawCard = true;

	                    SoundManager.Play(SoundManager.Instance.ClipButtonClick);

	                    DeckSlot.SaveCurrentCardNormal();
	                    DeckSlot.DeckSlotNormal.TileType = BoardSlot.CurrentSelection.TileType;
	                    DeckSlot.DeckSlotNormal.TileLevel = BoardSlot.CurrentSelection.TileLevel;
	                    // The board slot is emptied before the deck card is positioned onto it.
	                    BoardSlot.CurrentSelection.Reset();
	                    DeckSlot.DeckSlotNormal.SetPosition(BoardSlot.CurrentSelection);

	                    ApplyPowerUpSucessful = true;

                        TSHelper.Play(24);
	                }

	                // BULLDOZER clears any tile that is not burning and not a UFO, mountains
	                // included. The CRANE and BULLDOZER checks test different types, so at most
	                // one of them runs.
	                if (type == POWER_UP_TYPE.POWER_UP_BULLDOZER &&
	                    BoardSlot.CurrentSelection.IsFire == false &&
	                    BoardSlot.CurrentSelection.IsUFO == false)
	                {
	                    GameStateManager.UndoSaveCard = false;
	                    GameStateManager.UndoDrawCard = false;

	                    SoundManager.Play(SoundManager.Instance.ClipTrash);

	                    BoardSlot.CurrentSelection.Reset();

	                    ApplyPowerUpSucessful = true;

	                    string path = "Prefabs/BombParticle";
	                    // The particle is placed just above the slot and in front of it on z;
	                    // DestroyOnAnimatorDone removes it once its animation ends.
	                    GameObject pGO = GameObjectSpawner.Spawn(path, BoardSlot.CurrentSelection.transform.position + new Vector3(-0.1f, 0.3f, -1f) );
                        pGO.AddComponent<DestroyOnAnimatorDone>();
	                    GameStat.BlitzTimeRemaining = GameStat.BlitzTimeRemainingStart;

	                    yield return new WaitForSeconds(0.2f);
	                }
	            }
	            else
	            {
	                // STAR on an empty slot: copy a neighbouring tile into it and keep the copy
	                // only if it causes a merge. For example, with level-1 res tiles to the left
	                // and above, copying res level 1 links three equal tiles and the merge
	                // succeeds. With a single lone neighbour of that kind the copy fails and the
	                // next candidate is tried.
	                if (type == POWER_UP_TYPE.POWER_UP_STAR)
	                {
	                    List<BoardSlot> choices = Board.Instance.GetAdjacentFilledSlots(BoardSlot.CurrentSelection);
	                    ReorganizeChoicesBasedOnSwipe(choices);

	                    for (int i = 0; i < choices.Count; ++i)
	                    {
	                        BoardSlot choice = choices[i];
	                        // Mountains, fires and UFOs are never copied.
	                        if (choice.TileType != TILE_TYPE.mountain && choice.IsFire == false && choice.IsUFO == false)
	                        {
	                            BoardSlot.CurrentSelection.TileType = choice.TileType;
	                            BoardSlot.CurrentSelection.TileLevel = choice.TileLevel;
	                            // The second argument hides the deck card while the merge
	                            // animates; it is shown again further down.
	                            yield return Instance.StartCoroutine(MatchBoard(true, true));

	                            if (MatchBoardSucess)
	                            {
	                                GameStateManager.UndoSaveCard = false;
	                                GameStateManager.UndoDrawCard = false;

	                                SoundManager.Play(SoundManager.Instance.ClipTutorialComplete);
	                                // Further merges that the first one sets off are resolved
	                                // before the power-up counts as used.
	                                while (MatchBoardSucess)
	                                {
	                                    yield return Instance.StartCoroutine(MatchBoard(true, true));
	                                }

	                                ApplyPowerUpSucessful = true;
	                                break;
	                            }
	                        }
	                    }

	                    // When no candidate merged, the slot gets back its empty state, so the
	                    // last copied tile does not stay on the board.
	                    if (!ApplyPowerUpSucessful)
	                    {
	                        BoardSlot.CurrentSelection.TileType = TILE_TYPE.empty;
	                        BoardSlot.CurrentSelection.TileLevel = 0;
	                    }

	                    // MoveCurrentCard places the card next to BoardSlot.CurrentSelection, or
	                    // at (1, 2) when MatchBoard has cleared the selection after a tile reached
	                    // level 6.
	                    if (!DeckSlot.DeckSlotNormal.gameObject.activeSelf)
	                    {
	                        DeckSlot.DeckSlotNormal.gameObject.SetActive(true);
	                        MoveCurrentCard();
	                    }
	                }
	            }
	        }

	        // SHUFFLE does not need a board selection; it runs only when InAnimation reports no
	        // move or animation in progress.
	        if (type == POWER_UP_TYPE.POWER_UP_SHUFFLE)
	        {
	            if (!InAnimation())
	            {
	                GameStateManager.UndoSaveCard = false;
	                GameStateManager.UndoDrawCard = false;
	                DeckSlot.DeckSlotNormal.gameObject.SetActive(false);
	                SoundManager.Play(SoundManager.Instance.ClipShuffle2);

	                GameStateManager.OverrideCurrent();
	                yield return Instance.StartCoroutine(RandomizeBoard());

	                // The shuffle counts as used only when RandomizeBoard found at least one tile
	                // to move.
	                ApplyPowerUpSucessful = AtleastOne;
	                DeckSlot.DeckSlotNormal.gameObject.SetActive(true);
	                MoveCurrentCard();
	            }
	        }
		}

        // Spending a use and restoring the blitz timer happen only on success.
        if (ApplyPowerUpSucessful)
        {
            PowerUpSlot.CurrentSelection.ConsumePowerUp();

            GameStat.BlitzTimeRemaining = GameStat.BlitzTimeRemainingStart;
        }

        BoardSlot.CurrentSelection = null;

        // The power-up slot's mouse-down coroutine is awaited even when the power-up failed;
        // MainLogic clears the selection afterwards.
        yield return Instance.StartCoroutine(PowerUpSlot.CurrentSelection.MyOnMouseDown());
        DeckSlot.DeckSlotNormal.UpdateRenderer();

        InApplyPowerUp = false;
    }

    /// <summary>
    /// Lifts every movable tile off the board, puts tiles of equal type and level back next to each
    /// other at random spots, animates the moves, and then resolves any merges. Tiles are movable
    /// when they are not empty, not mountains, not landmarks and carry no UFO animation. Fire, UFO
    /// and cooldown state go with each tile.
    /// </summary>
    public static IEnumerator RandomizeBoard()
    {
		AtleastOne = false;
        InRandomizeBoard = true;

        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;

        List<TileInfo> tiles = new List<TileInfo>();

        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                BoardSlot slot = boardInfo.boardSlots[x, y];
                if (slot.TileType != TILE_TYPE.empty &&
                    slot.TileType != TILE_TYPE.mountain &&
                    slot.m_UFOAnimation == null &&
                    slot.IsLandmark() == false)
                {
                    tiles.Add(
                        new TileInfo()
                        {
                            level = slot.TileLevel,
                            type = slot.TileType,
                            x = x,
                            y = y,
                            isFire = slot.IsFire,
                            isUFO = slot.IsUFO,
                            CooldownTurns = slot.CooldownTurn
                        }
                    );

                    // Each lifted tile empties its own slot, so the board always has at least as
                    // many empty slots as there are tiles to place.
                    slot.Reset();
                }
            }
        }

        // With nothing to move, AtleastOne stays false and the method leaves before any placement
        // or animation.
        if (tiles.Count == 0)
        {
            InRandomizeBoard = false;
            yield break;
        }
		AtleastOne = true;

        // SameCount counts every tile with equal type and level, the tile itself included, so
        // three level-1 res tiles each get 3. The descending sort then places the biggest groups
        // first, while the board still has the most room.
        for (int i = 0; i < tiles.Count; ++i)
        {
            TileInfo a = tiles[i];

            for (int j = 0; j < tiles.Count; ++j)
            {
                TileInfo b = tiles[j];

                if (a.type == b.type && a.level == b.level)
                {
                    a.SameCount++;
                }
            }
        }

        tiles = tiles.OrderByDescending(v => v.SameCount).ToList();

        List<Point> directions = new List<Point>();
        directions.Add(new Point(0, -1));
        directions.Add(new Point(0, 1));
        directions.Add(new Point(-1, 0));
        directions.Add(new Point(1, 0));

        List<BoardSlot> activeSlots = new List<BoardSlot>();

        // put the same TILE in the queue so
        // they can be put near each other
        while (tiles.Count > 0)
        {
            // The first remaining tile picks the group, and all of its equals are taken out of the
            // queue together.
            List<TileInfo> sameTile = new List<TileInfo>();
            TileInfo a = tiles[0];
            for (int j = 0; j < tiles.Count; ++j)
            {
                TileInfo b = tiles[j];

                if (a.type == b.type && a.level == b.level)
                {
                    sameTile.Add(b);
                    // j-- keeps the index on the element that moved into position j after
                    // RemoveAt.
                    tiles.RemoveAt(j--);
                }
            }

            // One budget of 100 steps is shared by both loops below for this group; once it runs
            // out, the remaining tiles go to the scattering loop further down.
            int tries = 100;
            while (sameTile.Count > 0 && --tries > 0)
            {
                bool found = false;

                // Picks a random empty centre without a UFO animation, then collects empty
                // neighbours in shuffled direction order until it has min(3, remaining) slots. A
                // group of 5 therefore goes down as a cluster of 3 and then a pair.
                while (found == false && --tries > 0)
                {
                    int x = Random.Range(0, cols);
                    int y = Random.Range(0, rows);

                    Point center = new Point(x, y);
                    BoardSlot centerSlot = Board.Instance.GetBoardSlot(center);

                    if (centerSlot.TileType == TILE_TYPE.empty && centerSlot.m_UFOAnimation == null)
                    {
                        List<BoardSlot> goodSlot = new List<BoardSlot>();
                        goodSlot.Add(centerSlot);

                        int iter = Mathf.Min(3, sameTile.Count);
                        directions = directions.OrderBy(o => Random.Range(0f, 1f)).ToList();
                        for (int i = 0; i < directions.Count; ++i)
                        {
                            // The count is checked before each direction's neighbour is added, so
                            // a neighbour added in the fourth direction is never used. A cluster
                            // of 3 needs its two neighbours among the first three shuffled
                            // directions, or a new centre is tried.
                            if (goodSlot.Count >= iter)
                            {
                                for (int j = 0; j < iter; ++j)
                                {
                                    BoardSlot t = goodSlot[0];
                                    TileInfo s = sameTile[0];
                                    t.CooldownTurn = s.CooldownTurns;
                                    t.IsFire = s.isFire;
                                    t.IsUFO = s.isUFO;
                                    t.TileType = s.type;
                                    t.TileLevel = s.level;

                                    // The tile slides from its old slot's resting position to the
                                    // new slot's; activeSlots keeps every moved slot so the wait
                                    // below can poll it.
                                    t.Lerp(Board.Instance.GetBoardSlot(new Point(s.x,s.y)).GetInitialPosition(), t.GetInitialPosition(), 2);
                                    activeSlots.Add(t);

                                    sameTile.RemoveAt(0);
                                    goodSlot.RemoveAt(0);
                                }

                                found = true;
                                break;
                            }

                            Point checkPoint = center.Add(directions[i]);
                            BoardSlot checkSlot = Board.Instance.GetBoardSlot(checkPoint);
                            if (checkSlot != null &&
                                checkSlot.TileType == TILE_TYPE.empty &&
                                checkSlot.m_UFOAnimation == null)
                            {
                                goodSlot.Add(checkSlot);
                            }
                        }
                    }
                }
            }

            // Tiles left over are dropped on any empty slot without the neighbour rule. The loop
            // ends because there are at least as many empty slots as tiles.
            while (sameTile.Count > 0)
            {
                int x = Random.Range(0, cols);
                int y = Random.Range(0, rows);

                Point center = new Point(x, y);
                BoardSlot t = Board.Instance.GetBoardSlot(center);
                if (t.TileType == TILE_TYPE.empty)
                {
                    TileInfo s = sameTile[0];
                    t.CooldownTurn = s.CooldownTurns;
                    t.IsFire = s.isFire;
                    t.IsUFO = s.isUFO;
                    t.TileType = s.type;
                    t.TileLevel = s.level;

                    t.Lerp(Board.Instance.GetBoardSlot(new Point(s.x,s.y)).GetInitialPosition(), t.GetInitialPosition(), 2);
                    activeSlots.Add(t);

                    sameTile.RemoveAt(0);
                }
            }
        }

        TSHelper.Play(28);
        bool doneLerping = false;
        // Checks the moved slots once per physics step until every one of them reports that its
        // slide is done.
        while (!doneLerping)
        {
            doneLerping = true;
            for (int i = 0; i < activeSlots.Count; ++i)
            {
                if (!activeSlots[i].DoneLerping())
                {
                    doneLerping = false;
                }
            }

            if (!doneLerping)
            {
                yield return new WaitForFixedUpdate();
            }
        }

        TSHelper.StopAll();
        // Lower levels are tried first, so small merges happen before higher tiles are used as
        // merge centres.
        activeSlots = activeSlots.OrderBy(v => v.TileLevel).ToList();

        // Each moved slot is used in turn as the merge centre through BoardSlot.CurrentSelection,
        // which is MatchBoard's input.
        bool keepSearching = true;
        while (keepSearching)
        {
            foreach (BoardSlot slot in activeSlots)
            {
                keepSearching = false;
                BoardSlot.CurrentSelection = slot;
                if (BoardSlot.CurrentSelection.TileType != TILE_TYPE.empty)
                {
                    yield return Instance.StartCoroutine(MatchBoard(true));

                    if (MatchBoardSucess)
                    {
                        keepSearching = true;
                    }
                }
            }
        }

        // The selection is cleared so that later code does not use the last merge centre.
        BoardSlot.CurrentSelection = null;

        InRandomizeBoard = false;
    }

    /// <summary>
    /// Draws a random element from the remaining ones until the input is used up, which gives a
    /// random order. The list passed in ends up empty.
    /// </summary>
    static List<BoardSlot> ShuffleBoardSlots(List<BoardSlot> slots)
    {
        List<BoardSlot> goodSlots = new List<BoardSlot>();
        while (slots.Count > 0)
        {
            int t = Random.Range(0, slots.Count);
            goodSlots.Add(slots[t]);
            slots.RemoveAt(t);
        }

        return goodSlots;
    }

    /// <summary>
    /// Returns up to maxCount random non-empty tiles that are neither mountains nor landmarks;
    /// unlike RandomizeBoard, fire and UFO tiles are included. Callers pass 1000 to get every
    /// eligible tile. For example, 7 eligible tiles with maxCount 6 give 6.
    /// </summary>
    static List<BoardSlot> GetRandomBoardSlots(int maxCount)
    {
        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;

        List<BoardSlot> goodSlots = new List<BoardSlot>();
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                BoardSlot t = boardInfo.boardSlots[x, y];
                if (t.TileType != TILE_TYPE.empty &&
                    t.TileType != TILE_TYPE.mountain &&
                    t.IsLandmark() == false)
                {
                    goodSlots.Add(t);
                }
            }
        }

        goodSlots = ShuffleBoardSlots(goodSlots);
        List<BoardSlot> finalSlots = new List<BoardSlot>();
        for (int i = 0; i < Mathf.Min(maxCount, goodSlots.Count); ++i)
        {
            finalSlots.Add(goodSlots[i]);
        }

        return finalSlots;
    }

    /// <summary>
    /// Destroys every eligible tile at the end of the game, at 0.1s each. A screenshot is captured
    /// once, after 75% of the meteors have spawned: with 8 targets, that happens when i reaches 7;
    /// with four or fewer, at the last one.
    /// </summary>
    public static IEnumerator DistasterMeteor()
    {
        yield return new WaitForSeconds(0.1f);
        // Every eligible tile becomes a target, and the sound plays only when there is at least
        // one.
        List<BoardSlot> targets = GetRandomBoardSlots(1000);

        if (targets.Count > 0)
        {
            SoundManager.Play(SoundManager.Instance.ClipMeteorFall);
        }

        bool screenyflag = false;
        for (int i = 0; i < targets.Count; ++i)
        {
            MeteorAnimation meteor = MeteorAnimation.Spawn();
            meteor.gameObject.transform.position = targets[i].transform.position;
            meteor.gameObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-30f, 30f));
            meteor.boardSlot = targets[i];

            if ((i > targets.Count*0.75f || i == targets.Count - 1) && !screenyflag)
            {
                screenyflag = true;
                // Waiting for the end of the frame lets the meteors spawned so far be drawn before
                // SaveTexture captures the screen.
                yield return new WaitForEndOfFrame();
				GameOverShareMenu.Instance.SaveTexture();
            }

            yield return new WaitForSeconds(0.1f);
        }

        // The final pause gives the meteors time to finish before the game-over menu is told the
        // destruction is over.
        yield return new WaitForSeconds(2f);
        GameOverMenu.Instance.OnDestroyDone();
    }

    /// <summary>
    /// End-of-game animation: a monster walks across the board and blows up rows 0 and 1 column by
    /// column, then rings of explosions spread from a centre tile. GodzillaAnimation.Reverse picks
    /// the side; the steps mirror each other on a five-column board.
    /// </summary>
    public static IEnumerator DistasterDino()
    {
        yield return new WaitForSeconds(0.05f);
        GodzillaAnimation.Spawn();

        List<BoardSlot> targets = GetRandomBoardSlots(1000);
        if (GodzillaAnimation.Reverse < 0)
        {
            // With 5 columns, offX is 0: the first step hits column -1, which TryExplodingSpot
            // skips, then column 0, then column 1. The other branch hits columns 5 (skipped), 4
            // and 3. The third step runs only on a board exactly 5 columns wide.
            int offX = GameManager.Instance.Board.Cols - 5;
            yield return new WaitForSeconds(1.6f);
            TryExplodingSpot(-1 + offX, 1);
            TryExplodingSpot(-1 + offX, 0);
            PlayExplodeSound();
            yield return new WaitForSeconds(0.35f);
            TryExplodingSpot(0 + offX, 1);
            TryExplodingSpot(0 + offX, 0);
            PlayExplodeSound();
            yield return new WaitForSeconds(0.45f);
            if (GameManager.Instance.Board.Cols == 5)
            {
                TryExplodingSpot(1 + offX, 1);
                TryExplodingSpot(1 + offX, 0);
                PlayExplodeSound();
            }
        }
        else
        {
            yield return new WaitForSeconds(1.6f);
            TryExplodingSpot(5, 1);
            TryExplodingSpot(5, 0);
            PlayExplodeSound();
            yield return new WaitForSeconds(0.35f);
            TryExplodingSpot(4, 1);
            TryExplodingSpot(4, 0);
            PlayExplodeSound();
            yield return new WaitForSeconds(0.45f);
            if (GameManager.Instance.Board.Cols == 5)
            {
                TryExplodingSpot(3, 1);
                TryExplodingSpot(3, 0);
                PlayExplodeSound();
            }
        }

        yield return new WaitForSeconds(0.35f);
        // Depth restarts at -1 so that the ring explosions stack from a known value.
        zOffset = -1f;

        // The ring centre is (1, 1), or its mirror (3, 1) on five columns when Reverse is
        // negative.
        int x = 1;
        int y = 1;

        if (GodzillaAnimation.Reverse < 0)
        {
            int offX = GameManager.Instance.Board.Cols - 5;
            x = 3 + offX;
        }

        TryExplodingSpot(x, y);
        // Ring i holds the cells whose larger offset from the centre equals i: ring 1 has 8 cells
        // and ring i has 8·i. From column 1 or 3, four rings reach every column of a five-column
        // board, and cells off the board are skipped.
        for (int i = 1; i < 5; ++i)
        {
            yield return new WaitForSeconds(0.65f);
            // The screenshot is taken after the centre and ring 1 have exploded and before ring 2
            // does.
            if (i == 2)
            {
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
				GameOverShareMenu.Instance.SaveTexture();
            }

            for (int c = -i; c <= i; ++c)
            {
                for (int r = -i; r <= i; ++r)
                {
                    if (Mathf.Abs(c) < i && Mathf.Abs(r) < i) continue;
                    TryExplodingSpot(x + c, y + r);
                }
            }

			// On five columns the sound plays for rings 1 to 3, and ring 4 explodes in silence.
			if (i < GameManager.Instance.Board.Cols - 1)
			{
            	PlayExplodeSound();
			}
        }

        yield return new WaitForSeconds(1f);
        GameOverMenu.Instance.OnDestroyDone();
    }

    static void PlayExplodeSound()
    {
        SoundManager.Play(SoundManager.Instance.ClipMeteorStrike);
        TSHelper.Play(93);
    }

    /// <summary>
    /// Coordinates off the board return without effect, so callers can sweep past the edges freely.
    /// Row 0 explosions sit 2 units further along negative z than other rows.
    /// </summary>
    static void TryExplodingSpot(int x, int y)
    {
        if (x < 0 || y < 0) return;
        if (x >= GameManager.Instance.Board.Cols) return;
        if (y >= GameManager.Instance.Board.Rows) return;

        BoardSlot slot = Board.boardInfo.boardSlots[x, y];

        ExplosionAnimation anim = ExplosionAnimation.Spawn();

        if (y == 0)
        {
            anim.transform.position = slot.transform.position + new Vector3(-0.25f, 0.3f, zOffset - 2);
        }
        else
        {
            anim.transform.position = slot.transform.position + new Vector3(-0.25f, 0.3f, zOffset);
        }

        zOffset += -0.02f;

        TryRuiningSlot(x, y);

        // 70% of explosions add one or two small fires, since the integer Random.Range(1, 3) gives
        // 1 or 2.
        if (Random.Range(0f, 1f) < 0.7f)
        {
            int amount = Random.Range(1, 3);

            for (int i = 0; i < amount; ++i)
            {
                MiniFireAnimation mini = MiniFireAnimation.Spawn();
                float dx = UnityEngine.Random.Range(-0.4f, 0.4f);
                float dy = UnityEngine.Random.Range(-0.1f, 0.6f);
                // Fires on the bottom row are lifted at least 0.2 units.
                if (y == 0)
                    dy = Mathf.Max(0.2f, dy);
                mini.transform.position = slot.transform.position + new Vector3(0, 0, -0.8f) + new Vector3(dx, dy, 0);

                Vector3 scale = Vector3.one * Random.Range(0.4f, 0.6f);
                // Flips the fire horizontally half of the time for variety.
                scale.x *= Random.Range(0f, 1f) < 0.5f ? 1 : -1;
                mini.transform.localScale = scale;
            }
        }
    }

    /// <summary>
    /// Turns a normal tile into a ruin. Other kinds of slot are left as they are, and so are slots
    /// off the board.
    /// </summary>
    static void TryRuiningSlot(int x, int y)
    {
        if (x < 0 || y < 0) return;
        if (x >= GameManager.Instance.Board.Cols) return;
        if (y >= GameManager.Instance.Board.Rows) return;

        BoardSlot slot = Board.boardInfo.boardSlots[x, y];
        if (slot.IsNormal())
        {
            int olvel = slot.TileLevel;
            // Both the shown type and the true type are emptied, and the old level picks the ruin
            // texture.
            slot.TileType = slot.TrueTileType = TILE_TYPE.empty;
            slot.TileLevel = 0;
            slot.SetRuinTexture(olvel);
            slot = null;
        }
    }

    /// <summary>
    /// Drops meteors on at most six random eligible tiles, 0.1 s apart, then tells the game-over
    /// menu after one second. With fewer than six tiles, each of them is hit.
    /// </summary>
    public static IEnumerator DisasterSomeMeteor()
    {
        int TILE_DESTROYED_COUNT = 6;
        yield return new WaitForSeconds(0.1f);
        List<BoardSlot> targets = GetRandomBoardSlots(1000);

        if (targets.Count > 0)
        {
            SoundManager.Play(SoundManager.Instance.ClipMeteorFall);
        }

        for (int i = 0; i < Mathf.Min(targets.Count, TILE_DESTROYED_COUNT); ++i)
        {
            MeteorAnimation meteor = MeteorAnimation.Spawn();
            meteor.gameObject.transform.position = targets[i].transform.position;
            meteor.gameObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-30f, 30f));
            meteor.boardSlot = targets[i];
            // The normal deck card is moved with HiddenSetPosition onto each target in turn.
            DeckSlot.DeckSlotNormal.HiddenSetPosition(targets[i]);

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1f);
        GameOverMenu.Instance.OnDisasterSomeMeteor();
    }

    /// <summary>
    /// Places the card chosen for the selected slot, resolves every merge it causes, draws the next
    /// card and moves the card preview. PlaySucessful becomes true only when the selected slot was
    /// empty. The preview tile and the landmark flag are updated from the selected slot in any
    /// case.
    /// </summary>
    public static IEnumerator Play()
    {
        WasLandmarkPlacedInPlay = false;
        GameStat.Combo = 0;
        PlaySucessful = false;

        if (BoardSlot.CurrentSelection != null)
        {
            if (BoardSlot.CurrentSelection.TileType == TILE_TYPE.empty)
            {
                // Quest counters count each basic tile type placed.
                if (BoardSlot.CurrentSelection.UseDeckSlot.TileType == TILE_TYPE.com)    { QuestManager.Instance.blueUsed++; }
                if (BoardSlot.CurrentSelection.UseDeckSlot.TileType == TILE_TYPE.res)    { QuestManager.Instance.greenUsed++;  } 
                if (BoardSlot.CurrentSelection.UseDeckSlot.TileType == TILE_TYPE.ind)    { QuestManager.Instance.yellowUsed++; }

                GameStateManager.UndoSaveCard = true;
                GameStateManager.UndoDrawCard = false;

                string path = "Prefabs/Dust";
                GameObject pGO = GameObjectSpawner.Spawn(path, BoardSlot.CurrentSelection.transform.position + new Vector3(0f, 0.1f, -1f));
                pGO.AddComponent<DestroyOnAnimatorDone>();
                GameStat.BlitzTimeRemaining = GameStat.BlitzTimeRemainingStart;

                SoundManager.Play(SoundManager.Instance.ClipClickDown);

                DeckSlot slot = BoardSlot.CurrentSelection.UseDeckSlot;
                BoardSlot.CurrentSelection.TileType = slot.TileType;
                BoardSlot.CurrentSelection.TileLevel = slot.TileLevel;


                // Set to true in advance so that the merge loop runs at least once.
                MatchBoardSucess = true;
                // The source deck slot is emptied after its card has been copied onto the board.
                slot.Reset();
                DeckSlot.DeckSlotNormal.gameObject.SetActive(false);

                while (MatchBoardSucess)
                {
                    // Combo counts merge steps: placing a tile that merges into level 2 and then
                    // into level 3 gives Combo 2.
                    yield return Instance.StartCoroutine(MatchBoard(true));

                    if (MatchBoardSucess)
                    {
                        GameStat.Combo++;
                    }
                }

                // The next card is drawn before MoveCurrentCard, so the new card's type and level
                // guide where it is placed.
                DeckSlot.TryDrawCard(false);
                MoveCurrentCard();
                DeckSlot.DeckSlotNormal.gameObject.SetActive(true);
                PlaySucessful = true;
            }

            // Checked again because MatchBoard sets the selection to null after a tile reaches
            // level 6.
            if (BoardSlot.CurrentSelection != null)
            {
                TilePreview.SetCurrent(BoardSlot.CurrentSelection.TileType, BoardSlot.CurrentSelection.TileLevel);
                WasLandmarkPlacedInPlay = BoardSlot.CurrentSelection.IsLandmark();
            }

            BoardSlot.CurrentSelection = null;
        }
    }
    
    /// <summary>
    /// Places the normal deck card on a free slot near the last played position, which falls back
    /// to (1, 2) when nothing is selected. It tries three sources in order: a random empty slot
    /// next to a tile matching the card (not in blitz mode or with random draws), then the eight
    /// neighbours of p with the orthogonal ones first, then square rings of radius 2 to 5 around p.
    /// If every attempt fails, the card stays where it is.
    /// </summary>
    public static void MoveCurrentCard()
    {
        Point p = Board.Instance.GetGridPosition(BoardSlot.CurrentSelection);
        if (BoardSlot.CurrentSelection == null)
        {
            p = new Point(1, 2);
        }

        bool TryCustomPositionFirst = true;
        if (currentGameMode == GameModes.BLITZ)
        {
            TryCustomPositionFirst = false;
        }
        if (DeckSlot.DrawType == DeckSlot.DRAW_TYPE.RANDOM)
        {
            TryCustomPositionFirst = false;
        }

        if (TryCustomPositionFirst)
        {
            TILE_TYPE type = DeckSlot.DeckSlotNormal.TileType;
            int level = DeckSlot.DeckSlotNormal.TileLevel;

            List<BoardSlot> goodSlots = GetSurroundingOfTypeAndLevel_Empty(type, level);
            while (goodSlots.Count > 0)
            {
                int r = Random.Range(0, goodSlots.Count);
                BoardSlot goodSlot = goodSlots[r];
                p = new Point(goodSlot.xPos, goodSlot.yPos);
                if (TrySetCurrent(p))
                {
                    return;
                }
                goodSlots.RemoveAt(r);
            }
        }

        List<Point> points = new List<Point>();
        points.Add(new Point(0, -1));
        points.Add(new Point(0, 1));
        points.Add(new Point(-1, 0));
        points.Add(new Point(1, 0));
        points.Add(new Point(1, 1));
        points.Add(new Point(1, -1));
        points.Add(new Point(-1, -1));
        points.Add(new Point(-1, 1));
        foreach (Point point in points)
        {
            if (TrySetCurrent(p.Add(point)))
            {
                return;
            }
        }

        // For r = 2 around (1, 2), it first tries x from -1 to 3 on rows y = 0 and y = 4, then y
        // from 1 to 3 on columns 3 and -1; the corners belong to the first loop only.
        for (int r = 2; r < 6; ++r)
        {
            int x0 = p.x - r;
            int x1 = p.x + r;
            int y0 = p.y - r;
            int y1 = p.y + r;

            for (int x = x0; x <= x1; ++x)
            {
                if (TrySetCurrent(new Point(x, y0))) { return; }
                if (TrySetCurrent(new Point(x, y1))) { return; }
            }

            for (int y = y0 + 1; y <= y1 - 1; ++y)
            {
                if (TrySetCurrent(new Point(x1, y))) { return; }
                if (TrySetCurrent(new Point(x0, y))) { return; }
            }
        }
    }

    /// <summary>
    /// Whether a point is usable is decided entirely by DeckSlot.DeckSlotNormal.SetPosition on the
    /// slot found there.
    /// </summary>
    public static bool TrySetCurrent(Point p)
    {
        BoardSlot boardSlot = Board.Instance.GetBoardSlot(p);
        if (DeckSlot.DeckSlotNormal.SetPosition(boardSlot))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The game ends only when no empty slot is left and it has not already ended.
    /// </summary>
    public static void CheckGameOver()
    {
        if (!GameStat.GameOver && Board.Instance.GetEmptySlotCount() == 0)
        {
            MarkGameOver();
        }
    }

    /// <summary>
    /// Can take up to three calls before the game really ends. The first qualifying call shows a
    /// helper offer instead. A later call may show a success popup once and return. Only a call
    /// that gets past both runs the completion step, and the completion block runs once per game
    /// because GameCompleted is set.
    /// </summary>
    public static void MarkGameOver()
    {
        // Requires a score of at least 500 and at least level 3; TryedFreeShuffle keeps the offer
        // to once per game.
        if (!TryedFreeShuffle && GameStat.Scores >= 500 && GameStat.Levels >= 3)
        {
            AdsorbAdsManager.ShowHelper();
            TryedFreeShuffle = true;
        }
        else
        {
            if (BeatHighscore || BeatDailyChallenge)
            {
                if (GameStat.Levels >= 3 && !ShowSuccessOnce)
                {
                    ShowSuccessOnce = true;

                    if (BeatHighscore)
                    {
                        AdsorbAdsManager.ShowSuccess(AdsorbAdsManager.SuccessType.HIGHSCORE);
                    }
                    else if (BeatDailyChallenge)
                    {
                        AdsorbAdsManager.ShowSuccess(AdsorbAdsManager.SuccessType.CHALLENGE);
                    }
                    return;
                }
            }

            if (!GameStat.GameCompleted)
            {
                TryedShowingAds = false;

                PostInstallEvent.LogCompleteTutorial();
                LevelUnlocksManager.OnTutorialCompleted();
                GameStat.AddExp(GameStat.Turns + GameStat.GetExtraExp());
                // The bonus is cut to an integer: 1200 points with a bonus of 0.1 add 120, for
                // 1320.
                int scoreBonus = (int)(GameStat.Scores * LevelUnlocksManager.GetResBonus());
                GameStat.Scores += scoreBonus;
                UnlockRequirement.SetBestScore(currentGameMode, GameStat.Scores);
                UnlockRequirement.IncrementGameComplete(currentGameMode);
                GameStat.GameCompleted = true;

                // disable stuff
                GameStat.ActiveGame = false;
                GameStat.GameOver = true;
                DeckSlot.DeckSlotNormal.gameObject.SetActive(false);
                TilePreview.Instance.gameObject.SetActive(false);
                MixPanelHelper.TrackGameComplete();
                Camera.main.gameObject.AddComponent<StopRecordingDelay>();

                CrossLeaderboard.ReportScore();
                CrossLeaderboard.UnlockAchievemnt_Game();

                if (!ShowSuccessOnce)
                {
                    // showInterstitialCounter is static and Reset does not clear it, so the ad is
                    // tried on values 1, 4, 7 and so on, which are the 2nd, 5th and 8th counted
                    // completions since start-up.
                    if (showInterstitialCounter % 3 == 1)
                    {
                        if (GameManager.SHOW_GOOGLE_ADS)
                        {
                            if (ADS.IsInterstitialEnable())
                            {
                                ADS.Instance.ShowInterstitail();
                                TryedShowingAds = true;
                            }
                        }
                        else
                        {
                            AdsorbAdsManager.ShowInterstitail();
                        }
                    }
                    // Games that showed a success popup do not advance the counter.
                    showInterstitialCounter++;
                }


                NewCityStorePanelThemes.LoadTheme();
                NewCityStorePanelDisasters.LoadDisasters();
            }

            GameOverMenu.Instance.Show();
        }
    }

    /// <summary>
    /// Reverts only the end-of-game flags, input and visibility. The experience, score bonus, best
    /// score and reports made at completion stay as they were.
    /// </summary>
    public static void UndoGameOver()
    {
        GameStat.GameCompleted = false;
        GameStat.ActiveGame = true;
        GameStat.GameOver = false;

        InputManager.SetEnabledAllInput(true, true);

        DeckSlot.DeckSlotNormal.gameObject.SetActive(true);
        TilePreview.Instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Merges the group connected to BoardSlot.CurrentSelection. A breadth-first search over the
    /// four orthogonal neighbours collects every slot that is Same as the centre, the centre itself
    /// excluded. Two or more such slots make a merge: for example, the centre with level-1 res
    /// tiles at one and two steps to its left.
    /// </summary>
    public static IEnumerator MatchBoard(bool AddPoints, bool HidePreviewIfMatch = false)
    {
        MatchBoardSucess = false;
        if (BoardSlot.CurrentSelection != null && BoardSlot.CurrentSelection.TileType != TILE_TYPE.empty)
        {
            Point[] direction = new Point[]
            { new Point(0,  1),
              new Point(1,  0),
              new Point(0, -1),
              new Point(-1, 0)
            };

            // visitedSlots also records neighbours that do not match, so each slot is tested once;
            // consumed slots go into next so the search grows through them.
            List<BoardSlot> visitedSlots = new List<BoardSlot>();
            List<BoardSlot> next = new List<BoardSlot>();
            List<BoardSlot> toBeConsume = new List<BoardSlot>();

            visitedSlots.Add(BoardSlot.CurrentSelection);
            next.Add(BoardSlot.CurrentSelection);

            while (next.Count > 0)
            {
                Point center = Board.Instance.GetGridPosition(next[0]);
                next.RemoveAt(0);

                for (int i = 0; i < direction.Length; ++i)
                {
                    Point checkPoint = center.Add(direction[i]);
                    BoardSlot checkSlot = Board.Instance.GetBoardSlot(checkPoint);
                    if (checkSlot != null && !visitedSlots.Contains(checkSlot))
                    {
                        if (checkSlot.Same(BoardSlot.CurrentSelection))
                        {
                            toBeConsume.Add(checkSlot);
                            next.Add(checkSlot);
                        }

                        visitedSlots.Add(checkSlot);
                    }
                }
            }

            // Needs at least two other tiles, so a group of three in total.
            if (toBeConsume.Count >= 2)
            {
                MatchBoardSucess = true;

                if (HidePreviewIfMatch)
                {
                    DeckSlot.DeckSlotNormal.gameObject.SetActive(false);
                }

                for (int i = 0; i < toBeConsume.Count; ++i)
                {
                    BoardSlot slot = toBeConsume[i];
                    slot.TrueTileType = TILE_TYPE.empty;
                    // Every consumed tile slides into the centre at speed 4, and the loop below
                    // waits on each physics step until all of them arrive.
                    slot.Lerp(slot.GetInitialPosition(), BoardSlot.CurrentSelection.GetInitialPosition(), 4);
                }

                bool doneLerping = false;
                while (!doneLerping)
                {
                    doneLerping = true;
                    for (int i = 0; i < toBeConsume.Count; ++i)
                    {
                        if (!toBeConsume[i].DoneLerping())
                        {
                            doneLerping = false;
                        }
                    }

                    if (!doneLerping)
                    {
                        yield return new WaitForFixedUpdate();
                    }
                }

                // The centre levels up only after the slides have finished; AddPoints also decides
                // whether the combine sound plays.
                BoardSlot.CurrentSelection.LevelUpTile(AddPoints);
                if (AddPoints)
                {
                    SoundManager.Play(SoundManager.Instance.ClipCombine);
                }

                yield return new WaitForSeconds(0.2f);

                for (int i = 0; i < toBeConsume.Count; ++i)
                {
                    BoardSlot slot = toBeConsume[i];
                    slot.Reset();
                    slot.UpdateRendering();
                }

                // A one-frame wait between clearing the consumed slots and putting their positions
                // back.
                yield return 0;

                for (int i = 0; i < toBeConsume.Count; ++i)
                {
                    BoardSlot slot = toBeConsume[i];
                    slot.ResetPosition();
                }

                toBeConsume.Clear();

                // A tile that reaches level 6 is removed, and the selection becomes null; the
                // caller's next MatchBoard then reports no merge, which ends its loop.
                if (BoardSlot.CurrentSelection.TileLevel >= 6)
                {
                    BoardSlot.CurrentSelection.Reset();
                    BoardSlot.CurrentSelection.ResetPosition();
                    BoardSlot.CurrentSelection = null;
                }
            }
        }

        // Runs even when nothing matched, so every call takes at least until the end of a frame.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Removes duplicates by Equals and keeps the first occurrence of each; the cost grows with the
    /// square of the list size.
    /// </summary>
    public static List<BoardSlot> GetUniqueBoardSlots(List<BoardSlot> slots)
    {
        List<BoardSlot> uniqueSlots = new List<BoardSlot>();
        foreach (BoardSlot slot in slots)
        {
            bool isUnique = true;
            foreach (BoardSlot uniqueSlot in uniqueSlots)
            {
                if (slot.Equals(uniqueSlot))
                {
                    isUnique = false;
                }
            }
            if (isUnique)
            {
                uniqueSlots.Add(slot);
            }
        }

        return uniqueSlots;
    }

    /// <summary>
    /// Picks the next card for easy mode. It prefers a type and level already next to an equal
    /// tile, so that one more would merge. Next it tries a basic tile that has an empty neighbour.
    /// Last it falls back to a random draw. It never returns the current deck card's type and
    /// level, and it needs DeckSlot.CurrentSelection to be set.
    /// </summary>
    public static DeckSlot.TileDeckInfo DrawCardLogic_Easy()
    {
        DeckSlot.TileDeckInfo tdi = new DeckSlot.TileDeckInfo();
        // GetAllGood_NonEmpty can list a slot more than once; removing duplicates keeps the random
        // pick from favouring tiles in bigger groups.
        List<BoardSlot> goodSameSlots = GetAllGood_NonEmpty();
        List<BoardSlot> uniqueSlot = GetUniqueBoardSlots(goodSameSlots);
        while (uniqueSlot.Count > 0)
        {
            int r = Random.Range(0, uniqueSlot.Count);
            BoardSlot sameSlot = uniqueSlot[r];
            uniqueSlot.RemoveAt(r);

            // either same
            if (DeckSlot.CurrentSelection.TileType == sameSlot.TileType &&
                DeckSlot.CurrentSelection.TileLevel == sameSlot.TileLevel)
            {
                continue;
            }

            tdi.level = sameSlot.TileLevel;
            tdi.type = sameSlot.TileType;
            return tdi;
        }

        List<BoardSlot> lonelySlots = GetActiveBoardSlots_Standard_Unique_NotSurrounded();
        while (lonelySlots.Count > 0)
        {
            int r = Random.Range(0, lonelySlots.Count);
            BoardSlot lonelySlot = lonelySlots[r];
            lonelySlots.RemoveAt(r);

            // either same
            if (DeckSlot.CurrentSelection.TileType == lonelySlot.TileType &&
                DeckSlot.CurrentSelection.TileLevel == lonelySlot.TileLevel)
            {
                continue;
            }

            tdi.level = lonelySlot.TileLevel;
            tdi.type = lonelySlot.TileType;
            return tdi;
        }

        return DrawCardLogic_Random();
    }

    /// <summary>
    /// Draws a basic type (ind to res) with a level biased low. It repeats until the result
    /// differs from the current card.
    /// </summary>
    public static DeckSlot.TileDeckInfo DrawCardLogic_Random()
    {
        DeckSlot.TileDeckInfo tdi = new DeckSlot.TileDeckInfo();
        do
        {
            tdi.type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.res + 1);
            // The level is capped by the highest level of that type now on the board, and the loop
            // repeats until the result differs from the current card.
            tdi.level = DrawCardLogic_Random_Level(Board.Instance.GetHighestLevel(tdi.type));
        } while (DeckSlot.CurrentSelection.TileType == tdi.type &&
                 DeckSlot.CurrentSelection.TileLevel == tdi.level);

        return tdi;
    }

    /// <summary>
    /// Walks down from highestLevel, and the chance to stop grows by 5% at each step. For
    /// highestLevel 3 that gives level 3 with 0.05, level 2 with 0.095, level 1 with 0.128 and
    /// level 0 with about 0.727. An input of 0 or less is returned unchanged.
    /// </summary>
    public static int DrawCardLogic_Random_Level(int highestLevel)
    {
        // 5% chance to draw highest level
        float chance = 0.05f;
        
        while (highestLevel > 0)
        {
            if (Random.Range(0f, 1f) <= chance)
            {
                return highestLevel;
            }

            chance += 0.05f;
            --highestLevel;
        }

        return highestLevel;
    }

    /// <summary>
    /// Moves every burning or UFO slot on by one turn, then starts a disaster once the turn count
    /// reaches NextArcadeDisaster. Branch 0 sets a random eligible tile on fire with a 3-turn
    /// cooldown, branch 1 lowers a tile's level by one through crime, and branch 2 lands a UFO with
    /// a 5-turn cooldown on an empty slot.
    /// </summary>
    public static IEnumerator ProgressArcadeTurn()
    {
        InArcadeAnimation = true;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                if (Board.boardInfo.boardSlots[x,y].IsFire || Board.boardInfo.boardSlots[x, y].IsUFO)
                {
                    Board.boardInfo.boardSlots[x, y].Progress();
                }
            }
        }

        if (GameStat.Turns >= NextArcadeDisaster)
        {
            // The integer range gives 0, 1 or 2.
            int randomDisaster = UnityEngine.Random.Range(0, 3);

            if (SpawnUFOFirst)
            {
                randomDisaster = 2;
                SpawnUFOFirst = false;
            }

            if (randomDisaster == 0)
            {
                BoardInfo boardInfo = Board.boardInfo;
                int cols = Board.Instance.Cols;
                int rows = Board.Instance.Rows;

                List<BoardSlot> slots = new List<BoardSlot>();
                for (int x = 0; x < cols; x++)
                {
                    for (int y = 0; y < rows; y++)
                    {
                        BoardSlot slot = boardInfo.boardSlots[x, y];
                        if (slot.TileType != TILE_TYPE.empty &&
                            slot.TileType != TILE_TYPE.mountain &&
                            slot.IsLandmark() == false)
                        {
                            slots.Add(slot);
                        }
                    }
                }

                if (slots.Count > 0)
                {
                    SoundManager.Play(SoundManager.Instance.ClipFire);
                    BoardSlot randomSlot = slots[UnityEngine.Random.Range(0, slots.Count)];
                    randomSlot.StartFire();
                    TutorialMisc.ShowCoverFull(randomSlot.gameObject);

                    randomSlot.ShowCooldown(3);
                    randomSlot.m_FireAnimation = FireAnimation.Spawn();
                    randomSlot.m_FireAnimation.transform.position = randomSlot.transform.position;
                    randomSlot.UpdateRendering();

                    TSHelper.Play(103);
                    yield return new WaitForSeconds(1f);
                    TSHelper.StopAll();

                    TutorialMisc.HideAll();
                }

                // Branches 0 and 2 clear the undo history even when no target was found; branch 1
                // clears it only when a tile was hit.
                GameStateManager.ClearPreviousStates();
            }
            else if (randomDisaster == 1)
            {
                BoardInfo boardInfo = Board.boardInfo;
                int cols = Board.Instance.Cols;
                int rows = Board.Instance.Rows;

                List<BoardSlot> slots = new List<BoardSlot>();
                for (int x = 0; x < cols; x++)
                {
                    for (int y = 0; y < rows; y++)
                    {
                        BoardSlot slot = boardInfo.boardSlots[x, y];
                        // Only tiles above level 0 can lose a level.
                        if (slot.TileType != TILE_TYPE.empty &&
                            slot.TileType != TILE_TYPE.mountain &&
                            slot.TileLevel > 0)
                        {
                            slots.Add(slot);
                        }
                    }
                }

                if (slots.Count > 0)
                {
                    SoundManager.Play(SoundManager.Instance.ClipLaugh);
                    BoardSlot randomSlot = slots[UnityEngine.Random.Range(0, slots.Count)];

                    randomSlot.IsCrime = true;
                    randomSlot.UpdateRendering();

                    TutorialMisc.ShowCoverFull(randomSlot.gameObject);
                    yield return new WaitForSeconds(1f);

                    randomSlot.IsCrime = false;
                    randomSlot.UpdateRendering();
                    yield return new WaitForSeconds(0.5f);

                    // Going down a level can make the tile equal to a neighbouring group, so a
                    // merge is resolved from it right after.
                    randomSlot.TileLevel--;
                    randomSlot.UpdateRendering();
                    yield return new WaitForSeconds(0.5f);

                    TutorialMisc.HideAll();

                    BoardSlot.CurrentSelection = randomSlot;
                    yield return Instance.StartCoroutine(MatchBoard(true));
                    if (MatchBoardSucess)
                    {
                        SoundManager.Play(SoundManager.Instance.ClipCombine);
                        while (MatchBoardSucess)
                        {
                            yield return Instance.StartCoroutine(MatchBoard(true));
                        }
                    }
                    BoardSlot.CurrentSelection = null;

                    GameStateManager.ClearPreviousStates();
                }
            }
            else if (randomDisaster == 2)
            {
                BoardInfo boardInfo = Board.boardInfo;
                int cols = Board.Instance.Cols;
                int rows = Board.Instance.Rows;

                List<BoardSlot> slots = new List<BoardSlot>();
                for (int x = 0; x < cols; x++)
                {
                    for (int y = 0; y < rows; y++)
                    {
                        BoardSlot slot = boardInfo.boardSlots[x, y];
                        // The slot under the deck card is left out, so a UFO never lands on the
                        // card's position.
                        if (slot.TileType == TILE_TYPE.empty &&
                            slot != DeckSlot.CurrentPositionBoardSlot)
                        {
                            slots.Add(slot);
                        }
                    }
                }

                if (slots.Count > 0)
                {
                    SoundManager.Play(SoundManager.Instance.ClipUFO);
                    BoardSlot randomSlot = slots[UnityEngine.Random.Range(0, slots.Count)];

                    randomSlot.StartUFO();
                    TutorialMisc.ShowCoverFull(randomSlot.gameObject);
                    randomSlot.ShowCooldown(5);
                    randomSlot.m_UFOAnimation = UFOAnimation.Spawn();
                    randomSlot.m_UFOAnimation.transform.position = randomSlot.transform.position;
                    randomSlot.UpdateRendering();
                    yield return new WaitForSeconds(0.7f);

                    TutorialMisc.HideAll();
                }

                GameStateManager.ClearPreviousStates();
            }

            // The threshold moves on by 8 to 11 turns even when the chosen disaster found no
            // target.
            NextArcadeDisaster += UnityEngine.Random.Range(8, 12);
        }
        // Waits one frame, so even a turn with no disaster finishes at the end of a frame.
        yield return new WaitForEndOfFrame();

        InArcadeAnimation = false;
    }











    // HELPER VARIBALES
    public static int GetCount(TILE_TYPE type)
    {
        // Counts tiles of the given type on the board and in the three deck slots (parking, normal
        // and extra parking); returns 0 when no Board exists.
        if (Board.Instance == null)
        {
            return 0;
        }

        int ret = 0;
        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (boardInfo.boardSlots[x, y].TileType == type)
                {
                    ret++;
                }
            }
        }

        if (DeckSlot.DeckSlotParking.TileType == type)
        {
            ret++;
        }

        if (DeckSlot.DeckSlotNormal.TileType == type)
        {
            ret++;
        }

        if (DeckSlot.DeckSlotParkingExtra.TileType == type)
        {
            ret++;
        }

        return ret;
    }

    /// <summary>
    /// Stops at the first landmark found.
    /// </summary>
    public static bool HasLandmark()
    {
        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (boardInfo.boardSlots[x, y].IsLandmark())
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns "-1" when there is no landmark; with several, the last one in column-then-row order
    /// wins.
    /// </summary>
    public static string GetLandmarkName()
    {
        string landmarkType = "-1";
        BoardInfo boardInfo = Board.boardInfo;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (boardInfo.boardSlots[x, y].IsLandmark())
                {
                    landmarkType = boardInfo.boardSlots[x, y].TileType.ToString();
                }
            }
        }

        return landmarkType;
    }

    /// <summary>
    /// Returns the orthogonal neighbours that IsEmpty; a null result from GetBoardSlot, as for a
    /// point off the board, is filtered out.
    /// </summary>
    public static List<BoardSlot> GetSurroundingBoardSlots_Empty(BoardSlot centerSlot)
    {
        List<Point> directions = new List<Point>();
        directions.Add(new Point(-1,  0));
        directions.Add(new Point( 1,  0));
        directions.Add(new Point( 0, -1));
        directions.Add(new Point( 0,  1));

        List<BoardSlot> surroundingSlots = new List<BoardSlot>();

        Point center = new Point(centerSlot.xPos, centerSlot.yPos);

        foreach (Point direction in directions)
        {
            BoardSlot slot = Board.Instance.GetBoardSlot(center.Add(direction));
            if (slot != null && slot.IsEmpty())
            {
                surroundingSlots.Add(slot);
            }
        }

        return surroundingSlots;
    }


    /// <summary>
    /// Collects basic tiles (com, res or ind) that have at least one empty orthogonal neighbour, so
    /// a matching tile could still be placed beside them.
    /// </summary>
    public static List<BoardSlot> GetActiveBoardSlots_Standard_Unique_NotSurrounded()
    {
        List<BoardSlot> lonelySlots = new List<BoardSlot>();

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                BoardSlot centerSlot = boardInfo[x, y];
                TILE_TYPE type = centerSlot.TileType;

                if (type == TILE_TYPE.com ||
                    type == TILE_TYPE.res ||
                    type == TILE_TYPE.ind)
                {
                    if (GetSurroundingBoardSlots_Empty(centerSlot).Count > 0)
                    {
                        bool isUnique = true;
                        foreach (BoardSlot slot in lonelySlots)
                        {
                            if (centerSlot.Equals(slot))
                            {
                                isUnique = false;
                            }
                        }
                        if (isUnique)
                        {
                            lonelySlots.Add(centerSlot);
                        }
                    }
                }

            }
        }

        return lonelySlots;
    }

    /// <summary>
    /// For every filled tile with at least one Same orthogonal neighbour, adds that tile's empty
    /// orthogonal neighbours once each. A tile placed there would touch a pair that already exists.
    /// </summary>
    public static List<BoardSlot> GetAllGoodEmpty()
    {
        List<BoardSlot> goodEmptySlots = new List<BoardSlot>();

        List<Point> directions = new List<Point>();
        directions.Add(new Point(-1, 0));
        directions.Add(new Point(1, 0));
        directions.Add(new Point(0, -1));
        directions.Add(new Point(0, 1));

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                BoardSlot goodSlot = boardInfo[x, y];
                if (!goodSlot.IsEmpty())
                {
                    // find same
                    Point centerPoint = new Point(x, y);

                    for (int dir = 0; dir < 4; ++dir)
                    {
                        BoardSlot directionSlot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[dir]));
                        if (directionSlot != null &&
                            goodSlot.Same(directionSlot))
                        {
                            // check if neighbour slot are same as current
                            // then add surronding blank boardslots to goodEmptySlots
                            for (int i = 0; i < 4; ++i)
                            {
                                BoardSlot possibleBlankSpot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[i]));
                                if (possibleBlankSpot != null &&
                                    possibleBlankSpot.IsEmpty() &&
                                    !goodEmptySlots.Contains(possibleBlankSpot))
                                {
                                    goodEmptySlots.Add(possibleBlankSpot);
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        return goodEmptySlots;
    }

    /// <summary>
    /// Adds each Same neighbour once for every filled tile that sees it, so a tile in a group can
    /// appear several times; DrawCardLogic_Easy removes the duplicates.
    /// </summary>
    public static List<BoardSlot> GetAllGood_NonEmpty()
    {
        List<BoardSlot> goodSlots = new List<BoardSlot>();

        List<Point> directions = new List<Point>();
        directions.Add(new Point(-1, 0));
        directions.Add(new Point(1, 0));
        directions.Add(new Point(0, -1));
        directions.Add(new Point(0, 1));

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                BoardSlot goodSlot = boardInfo[x, y];
                if (!goodSlot.IsEmpty())
                {
                    // find same
                    Point centerPoint = new Point(x, y);

                    for (int dir = 0; dir < 4; ++dir)
                    {
                        BoardSlot directionSlot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[dir]));
                        if (directionSlot != null &&
                            goodSlot.Same(directionSlot))
                        {
                            goodSlots.Add(directionSlot);
                        }
                    }
                }
            }
        }

        return goodSlots;
    }

    /// <summary>
    /// Empty orthogonal neighbours of every tile with exactly this type and level, without
    /// duplicates; MoveCurrentCard uses it to put the card where it can pair up.
    /// </summary>
    public static List<BoardSlot> GetSurroundingOfTypeAndLevel_Empty(TILE_TYPE type, int level)
    {
        List<BoardSlot> goodEmptySlots = new List<BoardSlot>();

        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                BoardSlot goodSlot = Board.Instance.GetBoardSlot(new Point(x, y));
                if (goodSlot.TileType == type &&
                    goodSlot.TileLevel ==  level)
                {
                    // find same
                    List<BoardSlot> empties = GetSurroundingBoardSlots_Empty(goodSlot);
                    foreach (BoardSlot empty in empties)
                    {
                        if (!goodEmptySlots.Contains(empty))
                        {
                            goodEmptySlots.Add(empty);
                        }
                    }
                }
            }
        }

        return goodEmptySlots;
    }

    /// <summary>
    /// Adds to GetGoodEmpty's slots every empty slot that touches two or more tiles of the type and
    /// level. For example, an empty slot with level-1 res on its left and right qualifies, because
    /// placing level-1 res there joins three tiles.
    /// </summary>
    public static List<BoardSlot> GetLegitTutorialSlot(TILE_TYPE type, int level)
    {
        // all surronding for the type+level
        List<BoardSlot> goodEmptySlots = GetGoodEmpty(type, level);

        // add all surronding to existing tiles
        // if surronding checks out
        List<Point> directions = new List<Point>();
        directions.Add(new Point(-1, 0));
        directions.Add(new Point(1, 0));
        directions.Add(new Point(0, -1));
        directions.Add(new Point(0, 1));

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;

        for (int x = 0; x < cols; ++x)
        {
            for (int y = 0; y < rows; ++y)
            {
                BoardSlot goodSlot = boardInfo[x, y];
                if (goodSlot.IsEmpty())
                {
                    // find same
                    Point centerPoint = new Point(x, y);
                    List<BoardSlot> checkBoardSlotReaches = new List<BoardSlot>();

                    for (int dir = 0; dir < 4; ++dir)
                    {
                        BoardSlot directionSlot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[dir]));
                        if (directionSlot != null &&
                            directionSlot.TileType == type &&
                            directionSlot.TileLevel == level)
                        {
                            checkBoardSlotReaches.Add(directionSlot);
                        }
                    }

                    if (checkBoardSlotReaches.Count >= 2)
                    {
                        goodEmptySlots.Add(goodSlot);
                    }
                }
            }
        }

        return goodEmptySlots;
    }

    /// <summary>
    /// Same as GetAllGoodEmpty but limited to tiles of the given type and level: the empty
    /// orthogonal neighbours of such tiles that already have a Same neighbour.
    /// </summary>
    public static List<BoardSlot> GetGoodEmpty(TILE_TYPE type, int level)
    {
        List<BoardSlot> goodEmptySlots = new List<BoardSlot>();

        List<Point> directions = new List<Point>();
        directions.Add(new Point(-1, 0));
        directions.Add(new Point(1, 0));
        directions.Add(new Point(0, -1));
        directions.Add(new Point(0, 1));

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                BoardSlot goodSlot = boardInfo[x, y];
                if (!goodSlot.IsEmpty() && goodSlot.TileType == type && goodSlot.TileLevel == level)
                {
                    // find same
                    Point centerPoint = new Point(x, y);

                    for (int dir = 0; dir < 4; ++dir)
                    {
                        BoardSlot directionSlot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[dir]));
                        if (directionSlot != null &&
                            goodSlot.Same(directionSlot))
                        {
                            // check if neighbour slot are same as current
                            // then add surronding blank boardslots to goodEmptySlots
                            for (int i = 0; i < 4; ++i)
                            {
                                BoardSlot possibleBlankSpot = Board.Instance.GetBoardSlot(centerPoint.Add(directions[i]));
                                if (possibleBlankSpot != null &&
                                    possibleBlankSpot.IsEmpty() &&
                                    !goodEmptySlots.Contains(possibleBlankSpot))
                                {
                                    goodEmptySlots.Add(possibleBlankSpot);
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        return goodEmptySlots;
    }
    
    /// <summary>
    /// Every slot that IsEmpty, in column-then-row order.
    /// </summary>
    public static List<BoardSlot> GetEmptyBoardSlots()
    {
        List<BoardSlot> emptySlot = new List<BoardSlot>();

        BoardSlot[,] boardInfo = Board.boardInfo.boardSlots;
        for (int x = 0; x < Board.Instance.Cols; ++x)
        {
            for (int y = 0; y < Board.Instance.Rows; ++y)
            {
                if (boardInfo[x, y].IsEmpty())
                {
                    emptySlot.Add(boardInfo[x, y]);
                }
            }
        }

        return emptySlot;
    }
}

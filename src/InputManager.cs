/*
 * Turns mouse press, drag and release on this object's collider into game actions. Each handler
 * first returns early when ShouldDisableInput reports an animation or an open panel. It then
 * raycasts from the main camera through every collider under the cursor and dispatches to the
 * DeckSlot, BoardSlot and ShareButton components it finds. Static enable flags, usually set
 * together by SetEnabledAllInput, control which targets respond. A press grabs the deck tile, a
 * drag moves the normal deck slot across board slots, and a release drops the tile on parking or
 * the board and then ends dragging. Two fields, shouldPlace and preventShowPopupOnDoubleClick,
 * carry state between these handlers.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    /// <summary>
    /// These flags are static and shared by every InputManager. Board interactions accept either
    /// enableBoard or enableNormalDeck, but the final placement in OnMouseUp also needs
    /// enableBoard.
    /// </summary>
    public static bool enableNormalDeck = true;
    public static bool enableParkingDeck = true;
    public static bool enablePowerUp = true;
    public static bool enableUndo = true;
    public static bool enableHome = true;
    public static bool enableBoard = true;
    public static bool enableShare = true;
    public static bool enableCityStore = true;

    /// <summary>
    /// Recorded on every release that is not blocked. It holds the raw cursor position, before any
    /// star power-up redirection.
    /// </summary>
    public static Vector3 MouseUpPosition = Vector3.zero;

    /// <summary>
    /// Returns true at the first check that reports an animation, a visible panel or a blocking
    /// popup, and false only when every check is clear. The singleton-based checks need their
    /// Instance fields to be set.
    /// </summary>
    public static bool ShouldDisableInput()
    {
        if(GameLogic.InAnimation())
        {
            return true;
        }
        if (GameOverShareMenu.Instance.IsVisible())
        {
            return true;
        }
        if (NewCityStore.IsVisible())
        {
            return true;
        }
        if (ChallengeMenu.Instance.IsVisible())
        {
            return true;
        }
        if (PanelOptions.IsVisible())
        {
            return true;
        }
        if (MorePowerupUI.Instance.IsVisible())
        {
            return true;
        }
        if (CoinShop.Instance.IsVisible())
        {
            return true;
        }
        if (LevelUnlocksManager.IsVisible())
        {
            return true;
        }
        if ( PopUps.ShouldBlockInput())
        {
            return true;
        }
        if(PanelHowToPlay.IsVisible())
        {
            return true;
        }
        if (PanelReviewPrompt.IsVisible())
        {
            return true;
        }
        if (PanelFreeGift.IsVisible())
        {
            return true;
        }
        if (SimpleTutorial.IsVisible())
        {
            return true;
        }
        if (PanelPopup.IsVisible())
        {
            return true;
        }
        if(PanelRewardSuccess.IsVisible())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Home has its own parameter so it can stay enabled while everything else is turned off, as
    /// GeneralEnabled does after game over.
    /// </summary>
    public static void SetEnabledAllInput(bool enable, bool _enableHome = true)
    {
        enableNormalDeck = enable;
        enableParkingDeck = enable;
        enablePowerUp = enable;
        enableUndo = enable;
        enableHome = _enableHome;
        enableBoard = enable;
        enableShare = enable;
        enableCityStore = enable;
    }

    // Update is called once per frame
    float preventShowPopupOnDoubleClick = 0;
    /// <summary>
    /// Counts the double-click guard down to zero using frame time. OnMouseDrag sets it to 0.2
    /// seconds whenever the deck slot moves, so a press within that window does not raise the
    /// movable-tile warning.
    /// </summary>
    void Update ()
    {
        preventShowPopupOnDoubleClick = Mathf.Max(0, preventShowPopupOnDoubleClick - Time.deltaTime);
    }

    /// <summary>
    /// After game over, every input is switched off except Home. This runs on both press and
    /// release, so the lock applies even if the flags were turned back on.
    /// </summary>
    void GeneralEnabled()
    {
        if(GameStat.GameOver)
        {
            SetEnabledAllInput(false ,true);
        }
    }

	void OnMouseDown () 
    {
        if(ShouldDisableInput())
        {
            return;
        }
        GeneralEnabled();

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // RaycastAll returns every collider along the ray, not just the nearest one, so several
        // components can react to a single click.
        RaycastHit[] hits = Physics.RaycastAll(ray);
        foreach (RaycastHit hit in hits)
        {
            DeckSlot deckSlot = hit.collider.gameObject.GetComponent<DeckSlot>();
            if(deckSlot != null)
            {
                if(enableBoard || enableNormalDeck)
                    deckSlot.DraggingPressed();
            }
            
            BoardSlot boardSlot = hit.collider.gameObject.GetComponent<BoardSlot>();
            if(boardSlot != null)
            {
                if (enableBoard || enableNormalDeck)
                {
                    // The warning appears only for a filled normal tile, and only when no drag has
                    // moved the deck slot in the last 0.2 seconds.
                    if(boardSlot.IsNormalFillTile() && preventShowPopupOnDoubleClick <= 0)
                    {
                        PopUps.ShowMoveableWarningPopup(boardSlot.transform.position);
                    }
                }
            }
        }
        // Running the drag logic straight away lets a plain press position the deck slot and tile
        // preview without waiting for the mouse to move.
        OnMouseDrag();
    }

    void OnMouseDrag()
    {
        if (ShouldDisableInput())
        {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        foreach( RaycastHit hit in hits )
        {
            GameObject go = hit.collider.gameObject;

            DeckSlot deckSlot = go.GetComponent<DeckSlot>();
            if (deckSlot != null)
            {
                // The preview shows the held tile, but a board slot hit on the same ray overwrites
                // it further down.
                TilePreview.SetCurrent(deckSlot.TileType, deckSlot.TileLevel);
            }

            PowerUpSlot powerUpSlot = go.GetComponent<PowerUpSlot>();
            if (powerUpSlot != null)
            {
                if(enablePowerUp)
                {
                }
            }

            BoardSlot boardSlot = go.GetComponent<BoardSlot>();
            if (boardSlot != null)
            {

                if (enableBoard || enableNormalDeck)
                {
                    TilePreview.SetCurrent(boardSlot.TileType, boardSlot.TileLevel);
                    // When SetPosition reports true, the double-click guard is armed and any open
                    // movable-tile warning is closed.
                    if (DeckSlot.DeckSlotNormal.SetPosition(boardSlot))
                    {
                        preventShowPopupOnDoubleClick = 0.2f;
                        PopUps.Instance.MoveableWarningPopup.SetActive(false);
                    }
                            
                }
            }
        }
    }

    void OnMouseUp()
    {
        if (ShouldDisableInput())
        {
            return;
        }

        MouseUpPosition = Input.mousePosition;
        GeneralEnabled();

        Vector3 RayPosition = Input.mousePosition;

        // With the star power-up selected and a target slot already chosen, any board hit on
        // release redirects the ray to the chosen slot's screen position. The drop therefore lands
        // on the slot picked during the drag, not on whatever is under the cursor now.
        if (PowerUpSlot.CurrentSelection == PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_STAR) && DeckSlot.CurrentPositionBoardSlot != null)
        {
            Ray ray2 = Camera.main.ScreenPointToRay(RayPosition);
            RaycastHit[] hits2 = Physics.RaycastAll(ray2);
            foreach (RaycastHit hit in hits2)
            {
                BoardSlot boardSlot2 = hit.collider.gameObject.GetComponent<BoardSlot>();
                if (boardSlot2 != null )
                {
                    if (enableBoard || enableNormalDeck)
                    {
                        RayPosition = Camera.main.WorldToScreenPoint(DeckSlot.CurrentPositionBoardSlot.gameObject.transform.position);
                        break;
                    }
                }
            }
        }

        // This ray uses RayPosition, which may have been redirected by the star power-up check
        // above.
        Ray ray = Camera.main.ScreenPointToRay(RayPosition);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        
        foreach( RaycastHit hit in hits )
        {
            DeckSlot deckSlot = hit.collider.gameObject.GetComponent<DeckSlot>();
            if (deckSlot != null)
            {
                // Both parking slots need enableParkingDeck. If the tutorial requires parking, it
                // is advanced before the tile is dropped.
                if (deckSlot == DeckSlot.DeckSlotParking || deckSlot == DeckSlot.DeckSlotParkingExtra)
                {
                    if (enableParkingDeck)
                    {
                        if(TutorialWalkthrough.Instance.RequiredParking)
                        {
                            TutorialWalkthrough.Instance.Progress();
                        }
                        deckSlot.MyOnMouseUp();
                    }
                }
                if (deckSlot == DeckSlot.DeckSlotNormal)
                {
                    if (enableNormalDeck)
                        deckSlot.MyOnMouseUp();
                }
            }

            ShareButton share = hit.collider.gameObject.GetComponent<ShareButton>();
            if(share != null)
            {
                if(enableShare)
                    share.MyOnMouseDown();
            }

            BoardSlot boardSlot = hit.collider.gameObject.GetComponent<BoardSlot>();
            if (boardSlot != null )
            {
                if (enableBoard || enableNormalDeck)
                {
                    TilePreview.SetCurrent(boardSlot.TileType, boardSlot.TileLevel);
                    // The release repeats the drag positioning, so a release with no prior drag
                    // still sets the current target slot.
                    DeckSlot.DeckSlotNormal.SetPosition(boardSlot);

                    // Placement happens on an empty slot that is already the current target, or
                    // with the crane or bulldozer on any slot.
                    if ( 
                        (boardSlot.IsEmpty() && boardSlot == DeckSlot.CurrentPositionBoardSlot) == true ||
                        PowerUpSlot.CurrentSelection != null && 
                        (PowerUpSlot.CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_CRANE ||
                        PowerUpSlot.CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER)
                        )
                    {
                        // Placement is only flagged inside the loop and performed once after it,
                        // even if the ray crosses several board colliders.
                        shouldPlace = true;
                    }
                }
            }
        }

        if( DeckSlot.CurrentPositionBoardSlot != null && shouldPlace)
        {
            BoardSlot boardSlot = DeckSlot.CurrentPositionBoardSlot;
            if (boardSlot != null && enableBoard)
            {
                // During a tutorial step that requires a specific spot, only that grid position is
                // accepted. Any other position is logged alongside the required one and nothing is
                // placed.
                if(TutorialWalkthrough.Instance.RequiredSpot != null)
                {
                    if(TutorialWalkthrough.Instance.RequiredSpot.Same(Board.Instance.GetGridPosition(boardSlot)))
                    {
                        boardSlot.MyOnMouseUp();
                        TutorialWalkthrough.Instance.Progress();
                    }
                    else
                    {
                        Debug.Log("Not Same");
                        TutorialWalkthrough.Instance.RequiredSpot.Print();
                        Board.Instance.GetGridPosition(boardSlot).Print();
                    }
                }
                else
                {
                    // Outside required-spot steps, tutorial progression is checked before an empty
                    // slot is filled, but only when a progress turn has been set (any value above
                    // -1).
                    if (TutorialWalkthrough.Instance.ProgressAtTurn > -1 && boardSlot.TileType == TILE_TYPE.empty)
                    {
                        TutorialWalkthrough.Instance.CheckProgression();
                    }
                    boardSlot.MyOnMouseUp();
                }
            }

        }

        // Dragging is released on the normal and parking slots whatever the outcome of the drop.
        // shouldPlace is cleared so every release starts from false.
        if( DeckSlot.DeckSlotNormal != null)
        {
            DeckSlot.DeckSlotNormal.DraggingRelease();
        }
        
        if (DeckSlot.DeckSlotParking != null)
        {
            DeckSlot.DeckSlotParking.DraggingRelease();
        }
        shouldPlace = false;
    }

    bool shouldPlace = false;
}

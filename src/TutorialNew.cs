/*
 * Scripts the tutorial as numbered steps. Progress runs for the current TutorialProgress value: it
 * picks the board spot, power-up slot, parking deck or undo button the player must use, covers the
 * rest and opens only the matching input. ActiveUpdate runs each frame to keep the normal deck
 * slot over the required spot and to raise draw difficulty from EASY to MEDIUM to HARD. At step
 * 12, after 15 turns, it also picks a random good empty slot and advances the walkthrough. Step 14
 * requires the spot chosen there.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialNew : TutorialBase
{
    /// <summary>
    /// Written by ActiveUpdate at step 12 and read at step 14; it stays 0,0 until that choice is
    /// made.
    /// </summary>
    private Point starPlacedPoint = new Point(0, 0);
    /// <summary>
    /// -1 means not yet scheduled; step 12 sets it five turns ahead.
    /// </summary>
    private int turnTillNormal = -1;

    public TutorialNew()
    {

    }

    override public void Progress()
    {
        // Steps 0, 1, 4 and 8 cover the whole screen without opening any input.
        if (TutorialProgress == 0)
        {
            TutorialMisc.ShowCoverEverything();
        }

        if (TutorialProgress == 1)
        {
            TutorialMisc.ShowCoverEverything();
        }

        //----------------------------------
        // Extra Tiles Board Area
        //----------------------------------

        if (TutorialProgress == 2)
        {
            // Board steps share one pattern: set RequiredSpot, cover all but that slot, enable
            // board input, play the appear sound.
            RequiredSpot = MakePoint(1, 1);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 3)
        {
            RequiredSpot = MakePoint(1, 0);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 4)
        {
            TutorialMisc.ShowCoverEverything();
        }

        if (TutorialProgress == 5)
        {
            RequiredSpot = MakePoint(2, 5);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 6)
        {

            RequiredSpot = MakePoint(3, 2);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 7)
        {
            RequiredSpot = MakePoint(5, 1);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 8)
        {
            TutorialMisc.ShowCoverEverything();
        }

        if (TutorialProgress == 9)
        {
            // Each power-up step unlocks its slot before covering all but it; steps 9, 13, 18 and
            // 21 bring in crane, star, shuffle and bulldozer in that order.
            this.RequestPowerUpSlot = PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_CRANE);
            this.RequestPowerUpSlot.Unlocked = true;
            TutorialMisc.ShowCoverPowerup(RequestPowerUpSlot.gameObject);
            InputManager.enablePowerUp = true;

            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }


        if (TutorialProgress == 10)
        {
            // Step 10 reuses spot 5,1 from step 7.
            RequiredSpot = MakePoint(5, 1);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 11)
        {
            RequiredSpot = MakePoint(1, 4);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 12)
        {
            // Step 12 sets no cover or required spot here and leaves board and power-ups open;
            // ActiveUpdate advances it.
            InputManager.enableBoard = true;
            InputManager.enablePowerUp = true;
        }

        if (TutorialProgress == 13)
        {
            this.RequestPowerUpSlot = PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_STAR);
            this.RequestPowerUpSlot.Unlocked = true;
            TutorialMisc.ShowCoverPowerup(RequestPowerUpSlot.gameObject);
            InputManager.enablePowerUp = true;

            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 14)
        {
            InputManager.enableBoard = true;
            // The required spot is a new Point copied from the randomly chosen star spot.
            RequiredSpot = new Point(starPlacedPoint.x, starPlacedPoint.y);

            TutorialMisc.ShowCoverFull(Board.Instance.GetBoardSlot(RequiredSpot).gameObject);
            InputManager.enableBoard = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 15)
        {
            // E.g. at turn 20 ProgressAtTurn becomes 28; steps 17 and 20 add 7 and step 22 adds 1.
            ProgressAtTurn = GameStat.Turns + 8;
            InputManager.enableBoard = true;
            InputManager.enablePowerUp = true;
        }

        if (TutorialProgress == 16)
        {
            // The parking step sets RequiredParking, unlocks the parking deck and enables both
            // parking and normal deck input.
            RequiredParking = true;

            DeckSlot.DeckSlotParking.Unlocked = true;

            TutorialMisc.ShowCoverParking(DeckSlot.DeckSlotParking.gameObject);
            InputManager.enableParkingDeck = true;
            InputManager.enableNormalDeck = true;
            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 17)
        {
            ProgressAtTurn = GameStat.Turns + 7;
            InputManager.enableBoard = true;
            InputManager.enablePowerUp = true;
            InputManager.enableParkingDeck = true;
        }

        if (TutorialProgress == 18)
        {
            this.RequestPowerUpSlot = PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_SHUFFLE);
            this.RequestPowerUpSlot.Unlocked = true;
            TutorialMisc.ShowCoverPowerup(RequestPowerUpSlot.gameObject);
            InputManager.enablePowerUp = true;

            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 19)
        {
            // The undo step sets RequiredUndo and unlocks the undo button before covering all but
            // it.
            RequiredUndo = true;
            UndoButton.Instance.Unlocked = true;
            TutorialMisc.ShowCoverUndo(UndoButton.Instance.gameObject);
            InputManager.enableUndo = true;

            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 20)
        {
            ProgressAtTurn = GameStat.Turns + 7;
            InputManager.enableBoard = true;
            InputManager.enablePowerUp = true;
            InputManager.enableParkingDeck = true;
            InputManager.enableUndo = true;
        }

        if (TutorialProgress == 21)
        {
            this.RequestPowerUpSlot = PowerUpSlot.GetSlot(POWER_UP_TYPE.POWER_UP_BULLDOZER);
            this.RequestPowerUpSlot.Unlocked = true;
            TutorialMisc.ShowCoverPowerup(RequestPowerUpSlot.gameObject);
            InputManager.enablePowerUp = true;

            SoundManager.Play(SoundManager.Instance.ClipClickAppear);
        }

        if (TutorialProgress == 22)
        {
            ProgressAtTurn = GameStat.Turns + 1;
            InputManager.enableBoard = true;
            InputManager.enablePowerUp = true;
            InputManager.enableParkingDeck = true;
            InputManager.enableUndo = true;
        }

        if (TutorialProgress == 23)
        {
            // Step 23 marks the tutorial complete.
            MainMenu.CompleteTutorial();
            SoundManager.Play(SoundManager.Instance.ClipTutorialComplete);
        }
        //---------------------
        // Completed
        //---------------------

        if (TutorialProgress >= TutorialSteps.Length)
        {
            // Once TutorialProgress reaches TutorialSteps.Length, all input is turned back on.
            InputManager.SetEnabledAllInput(true, true);
        }


    }

    #region helper_funcs
    Point MakePoint(int x, int y)
    {
        return new Point(x, y);
    }

    override public void ActiveUpdate()
    {
        // Deck positioning and difficulty changes run only in tutorial mode, and only once the
        // board and normal deck slot exist.
        if (MatchCitySettings.IsTutorial && Board.Instance != null && DeckSlot.DeckSlotNormal != null)
        {
            if (TutorialProgress == 0)
            {
                TutorialMisc.ShowCoverEverything();
            }

            //make sure the deckslotnormal is always with the required spot
            if (RequiredSpot != null)
            {
                // The SetPosition calls below run later in the same frame and win for steps 0, 1
                // and 4, which use fixed spots 1,1 and 2,5.
                DeckSlot.DeckSlotNormal.SetPosition(Board.Instance.GetBoardSlot(RequiredSpot));
            }

            if (TutorialProgress == 0)
            {
                DeckSlot.DeckSlotNormal.SetPosition(Board.Instance.GetBoardSlot(new Point(1, 1)));
            }

            if (TutorialProgress == 1)
            {
                DeckSlot.DeckSlotNormal.SetPosition(Board.Instance.GetBoardSlot(new Point(1, 1)));
            }

            if (TutorialProgress == 4)
            {
                DeckSlot.DeckSlotNormal.SetPosition(Board.Instance.GetBoardSlot(new Point(2, 5)));
            }

            if (TutorialProgress == 12 && turnTillNormal == -1)
            {
                // E.g. if step 12 first runs at turn 10 this becomes 15, and from turn 16 the draw
                // type moves to MEDIUM, only if it is still EASY.
                turnTillNormal = GameStat.Turns + 5;
            }

            if (turnTillNormal != -1 && GameStat.Turns > turnTillNormal && DeckSlot.DrawType == DeckSlot.DRAW_TYPE.EASY)
            {
                DeckSlot.DrawType = DeckSlot.DRAW_TYPE.MEDIUM;
            }

            if (TutorialProgress == 23)
            {
                // HARD is forced on every frame of step 23.
                DeckSlot.DrawType = DeckSlot.DRAW_TYPE.HARD;
            }
        }

        // This check sits outside the tutorial guard and needs at least 15 turns; if no good empty
        // slot exists, it tries again on later frames.
        if (TutorialProgress == 12 && GameStat.Turns >= 15)
        {
            List<BoardSlot> possibleSlot = GameLogic.GetAllGoodEmpty();
            if (possibleSlot.Count > 0)
            {
                Debug.Log("Possible Count" + possibleSlot.Count);
                // Integer Random.Range excludes its maximum, so any index from 0 to Count - 1 can
                // be picked.
                BoardSlot randomFreeSlot = possibleSlot[Random.Range(0, possibleSlot.Count)];
                starPlacedPoint = new Point(randomFreeSlot.xPos, randomFreeSlot.yPos);
                walkthrough.Progress();
            }
        }
    }
    #endregion
    
}

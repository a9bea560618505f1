/*
 * Checks the four power-ups on prepared boards. The crane lifts a tile into the deck, the star
 * copies a matching neighbour, the bulldozer clears a cell and the shuffle rearranges the board.
 * Locks, the per-game limit, buying more uses and a score reward that undo can take back are
 * checked too. Start prepares a Normal game for a given level with its tutorials and tips marked
 * done and the board emptied; Use then selects a slot, taps a cell and waits for the effect. Each
 * power-up begins these games with 2 uses, as the remaining counts show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests
{
    /// Starts a Normal game for a player of this level whose tutorials and power-up tips are done.
    internal static void Start(int level)
    {
        Game.Start("Normal");
        // The level is saved before the game scene reloads below, so the slots' level locks see
        // it.
        PlayerPrefs.SetInt("__llleeevveeelll__", level);
        foreach (string t in new[] { LevelUnlocksManager.tutorialStr2, LevelUnlocksManager.tutorialStr3, LevelUnlocksManager.tutorialStr4 })
            LevelUnlocksManager.MarkFinish(t);
        foreach (string t in new[] { "CRANE", "STAR", "SHUFFLE" })
            PlayerPrefs.SetInt("_ShouldShowPowerupTip_POWER_UP_" + t, 0);
        // Clearing the game manager and reloading the scene makes the game start again after the
        // settings above.
        GameManager.Clear();
        Engine.LoadScene("GameSimple");
        Engine.RunFrames(2);
        // The board is emptied after the reload, so each test places exactly the tiles it needs.
        Game.Empty();
    }

    internal static PowerUpSlot Slot(POWER_UP_TYPE type) { return PowerUpSlot.GetSlot(type); }

    internal static void Use(POWER_UP_TYPE type, int x, int y)
    {
        Game.Click(Slot(type));
        Game.Tap(x, y);
        // 60 frames let the power-up's effect finish before the board is checked.
        Engine.RunFrames(60);
    }

    [Fact]
    public void CranePicksATileUpIntoTheDeckToPlaceElsewhere()
    {
        Start(10);
        Game.Set(1, 1, TILE_TYPE.com, 2);

        Use(POWER_UP_TYPE.POWER_UP_CRANE, 1, 1);
        // The crane empties the cell and puts its commerce tile in the normal deck slot. Placing
        // it elsewhere keeps its level of 2.
        Assert.True(Game.Slot(1, 1).IsEmpty());
        Assert.Equal(TILE_TYPE.com, DeckSlot.DeckSlotNormal.TileType);
        Assert.Equal(1, Slot(POWER_UP_TYPE.POWER_UP_CRANE).RemainingPowerUps);

        Game.Place(3, 3);
        Assert.Equal(TILE_TYPE.com, Game.Slot(3, 3).TileType);
        Assert.Equal(2, Game.Slot(3, 3).TileLevel);
    }

    [Fact]
    public void StarCopiesANeighbourThatMakesAMatch()
    {
        Start(10);
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Set(2, 1, TILE_TYPE.ind, 1);

        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_STAR));
        // The star placed at (2,0) has two level-1 residences and an industry beside it. It
        // becomes a residence and merges into a level-2 residence, emptying (0,0).
        Game.Place(2, 0);

        Assert.Equal(TILE_TYPE.res, Game.Slot(2, 0).TileType);
        Assert.Equal(2, Game.Slot(2, 0).TileLevel);
        Assert.True(Game.Slot(0, 0).IsEmpty());
        Assert.Equal(1, Slot(POWER_UP_TYPE.POWER_UP_STAR).RemainingPowerUps);
    }

    [Fact]
    public void BulldozerRemovesATile()
    {
        Start(10);
        Game.Set(2, 2, TILE_TYPE.mountain, 0);

        Use(POWER_UP_TYPE.POWER_UP_BULLDOZER, 2, 2);

        Assert.True(Game.Slot(2, 2).IsEmpty());
        Assert.Equal(1, Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER).RemainingPowerUps);
        // A used power-up counts as a turn, so Turns goes from 1 to 2; the refused crane below
        // leaves it at 1.
        Assert.Equal(2, GameStat.Turns);
    }

    [Fact]
    public void ShuffleRearrangesTheBoardAtOnce()
    {
        Start(10);
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(4, 4, TILE_TYPE.res, 1);
        Game.Set(2, 2, TILE_TYPE.mountain, 0);

        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_SHUFFLE));
        Engine.RunFrames(90);

        BoardSlot[] res = Board.boardInfo.boardSlots.Cast<BoardSlot>().Where(s => s.TileType == TILE_TYPE.res).ToArray();
        Assert.Equal(2, res.Length);
        // The two residences, first at (0,0) and (4,4), end as orthogonal neighbours at a
        // Manhattan distance of 1. The mountain stays at (2,2) and the selection is cleared.
        Assert.Equal(1, Mathf.Abs(res[0].xPos - res[1].xPos) + Mathf.Abs(res[0].yPos - res[1].yPos));
        Assert.Equal(TILE_TYPE.mountain, Game.Slot(2, 2).TileType);
        Assert.Equal(1, Slot(POWER_UP_TYPE.POWER_UP_SHUFFLE).RemainingPowerUps);
        Assert.Null(PowerUpSlot.CurrentSelection);
    }

    [Fact]
    public void PowerUpIsRefusedBelowItsLevelOrAtThePerGameLimitAndDeselectedByASecondPress()
    {
        Start(1);
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_CRANE));
        // At level 1 the crane is locked: it is not selected and the locked panel opens.
        Assert.Null(PowerUpSlot.CurrentSelection);
        Assert.True(PopUps.Instance.PanelPowerupLocked.activeSelf);

        PowerUpSlot bulldozer = Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER);
        Game.Click(bulldozer);
        // A second press on the selected bulldozer deselects it.
        Assert.Same(bulldozer, PowerUpSlot.CurrentSelection);
        Game.Click(bulldozer);
        Assert.Null(PowerUpSlot.CurrentSelection);

        Game.Set(1, 1, TILE_TYPE.ind, 1);
        Use(POWER_UP_TYPE.POWER_UP_BULLDOZER, 1, 1);
        // The warning popup is hidden first, so the assert below shows that the next press opened
        // it.
        PopUps.Instance.PowerupWarningPopup.SetActive(false);
        Game.Click(bulldozer);
        // With one use already taken in this game, the bulldozer is refused even though one use
        // remains.
        Assert.Null(PowerUpSlot.CurrentSelection);
        Assert.True(PopUps.Instance.PowerupWarningPopup.activeSelf);
        Assert.Equal(1, bulldozer.RemainingPowerUps);
    }

    [Fact]
    public void CraneIsRefusedOnAMountain()
    {
        Start(10);
        Game.Set(1, 1, TILE_TYPE.mountain, 0);
        TILE_TYPE deck = DeckSlot.DeckSlotNormal.TileType;

        Use(POWER_UP_TYPE.POWER_UP_CRANE, 1, 1);

        Assert.Equal(TILE_TYPE.mountain, Game.Slot(1, 1).TileType);
        Assert.Equal(deck, DeckSlot.DeckSlotNormal.TileType);
        // The refused crane keeps the mountain, the deck tile, both uses and the turn count, and
        // leaves nothing selected.
        Assert.Equal(2, Slot(POWER_UP_TYPE.POWER_UP_CRANE).RemainingPowerUps);
        Assert.Equal(1, GameStat.Turns);
        Assert.Null(PowerUpSlot.CurrentSelection);
    }

    [Fact]
    public void CoinsBuyFiveUsesWhenTheStockIsEmpty()
    {
        Start(10);
        PowerUpSlot crane = Slot(POWER_UP_TYPE.POWER_UP_CRANE);
        crane.RemainingPowerUps = 0;

        Game.Click(crane);
        // An empty stock opens the buy panel; paying with coins takes 100 of the 200 and gives 5
        // uses.
        Assert.True(MorePowerupUI.Instance.IsVisible());
        MorePowerupUI.Instance.OnButtonPressed("Coins");

        Assert.Equal(100, GameStat.Money);
        Assert.Equal(5, crane.RemainingPowerUps);
        Assert.False(MorePowerupUI.Instance.IsVisible());

        Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER).RemainingPowerUps = 0;
        Game.Click(Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER));
        // The bulldozer's buy panel is titled and pictured as dynamite, at a cost of 100.
        Assert.Equal("DYNAMITE POWERUP", MorePowerupUI.Instance.titleText.text);
        Assert.Same(MorePowerupUI.Instance.spriteDynamite, MorePowerupUI.Instance.image.sprite);
        Assert.Equal("100", MorePowerupUI.Instance.costText.text);
    }

    [Fact]
    public void PurchaseWithoutEnoughCoinsOpensTheCoinShop()
    {
        Start(10);
        PowerUpSlot shuffle = Slot(POWER_UP_TYPE.POWER_UP_SHUFFLE);
        shuffle.RemainingPowerUps = 0;
        // With 150 coins the shuffle cannot be bought. No coins are taken, no uses are added, and
        // the coin shop opens instead.
        GameStat.AddMoney(-50);

        Game.Click(shuffle);
        MorePowerupUI.Instance.OnButtonPressed("Coins");

        Assert.Equal(150, GameStat.Money);
        Assert.Equal(0, shuffle.RemainingPowerUps);
        Assert.False(MorePowerupUI.Instance.IsVisible());
        Assert.True(CoinShop.Instance.IsVisible());
    }

    [Fact]
    public void ScoreMilestoneGivesOnePowerUpThatUndoTakesBackOnlyWithItsTurn()
    {
        Start(10);
        for (int i = 0; i < 2; i++)
        {
            Game.Empty();
            Game.Set(0, 0, TILE_TYPE.res, 2);
            Game.Set(1, 0, TILE_TYPE.res, 2);
            Game.Deck(TILE_TYPE.res, 2);
            // Three level-2 residences merge for 64 points, which earns one extra use and takes
            // the total from 8 to 9.
            Game.Place(2, 0);
            Assert.Equal(64, GameStat.Scores);
            Assert.Equal(9, PowerUpSlot.Slots.Sum(s => s.RemainingPowerUps));
            // The reward's own turn undone takes it back; the next turn undone keeps it.
            if (i == 1) Game.Place(4, 4);
            Game.Click(UndoButton.Instance);
            // 8 + i is 8 on the first pass and 9 on the second. The UsedCounter check shows that
            // undo records no power-up use.
            Assert.Equal(8 + i, PowerUpSlot.Slots.Sum(s => s.RemainingPowerUps));
            Assert.All(PowerUpSlot.Slots, s => Assert.Equal(0, s.UsedCounter));
        }
    }
}

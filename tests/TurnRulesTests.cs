/*
 * Checks the turn rules on a freshly started "Normal" game: which colour counter a parking tile
 * feeds, chained and blocked merges with their scores, swapping tiles between the deck and the
 * parking slot, and the bonuses landmark tiles give after a turn. Each test builds its board and
 * deck through the Game helpers, acts once, then asserts slot contents and GameStat or settings
 * values.
 */
using UnityEngine;
using Xunit;

public class TurnRulesTests
{
    [Fact]
    public void ATilePlacedFromParkingCountsItsOwnColourForTheQuests()
    {
        Game.Start("Normal");
        Game.Empty();
        Game.Deck(TILE_TYPE.ind, 1);
        // The parking slot gets a com tile while the deck holds an ind tile, so the counters can
        // show which of the two was placed.
        DeckSlot.DeckSlotParking.TileType = TILE_TYPE.com;
        DeckSlot.DeckSlotParking.TileLevel = 1;
        // The counters are read before the drop, so the asserts compare against this game's
        // starting values rather than against zero.
        int blue = QuestManager.Instance.blueUsed, yellow = QuestManager.Instance.yellowUsed;

        // The cell is chosen while the parking tile is dragged.
        DeckSlot.DeckSlotParking.IsDragging = true;
        Game.Slot(2, 2).MyOnMouseUp();
        // Sixty frames let the placement and its quest bookkeeping finish before the asserts read
        // them.
        Engine.RunFrames(60);

        Assert.Equal(TILE_TYPE.com, Game.Slot(2, 2).TileType);
        // Only blueUsed is expected to move; yellowUsed must keep its starting value.
        Assert.Equal(blue + 1, QuestManager.Instance.blueUsed);
        Assert.Equal(yellow, QuestManager.Instance.yellowUsed);
    }

    [Fact]
    public void AMergeThatMakesThreeOfTheNextLevelMergesAgain()
    {
        Game.Start("Normal");
        Game.Empty();
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Set(2, 1, TILE_TYPE.res, 2);
        Game.Set(3, 0, TILE_TYPE.res, 2);
        Game.Deck(TILE_TYPE.res, 1);

        // Worked chain: the placed res 1 joins (0,0) and (1,0) into a res 2 at (2,0) for 16
        // points. That res 2 now sits beside the res 2 tiles at (2,1) and (3,0), so those three
        // merge into a res 3 at (2,0) for 64 more.
        Game.Place(2, 0);

        Assert.Equal(3, Game.Slot(2, 0).TileLevel);
        Assert.True(Game.Slot(2, 1).IsEmpty() && Game.Slot(3, 0).IsEmpty());
        Assert.Equal(16 + 64, GameStat.Scores);
    }

    [Fact]
    public void UnlikeLevelsOrTypesAndPairsDoNotMerge()
    {
        Game.Start("Normal");
        Game.Empty();
        Game.Set(1, 0, TILE_TYPE.res, 2);
        Game.Set(3, 0, TILE_TYPE.com, 1);
        Game.Set(2, 1, TILE_TYPE.res, 1);
        Game.Deck(TILE_TYPE.res, 1);

        // Around (2,0) only (2,1) has the same type and level, which makes a pair. (1,0) has the
        // wrong level and (3,0) the wrong type, so nothing merges and the score stays 0.
        Game.Place(2, 0);

        Assert.Equal(1, Game.Slot(2, 0).TileLevel);
        Assert.Equal(2, Game.Slot(1, 0).TileLevel);
        Assert.Equal(TILE_TYPE.com, Game.Slot(3, 0).TileType);
        Assert.Equal(TILE_TYPE.res, Game.Slot(2, 1).TileType);
        Assert.Equal(0, GameStat.Scores);
    }

    [Fact]
    public void ParkingKeepsATileAndSwapsItWithTheCurrentOne()
    {
        Game.Start("Normal");
        Game.Deck(TILE_TYPE.ind, 2);
        TILE_TYPE next = DeckSlot.DeckSlotNext.TileType;
        // Taps go through screen space, so the parking slot's world position is projected with the
        // main camera.
        Vector3 parking = Camera.main.WorldToScreenPoint(DeckSlot.DeckSlotParking.transform.position);

        // The first tap stores the current ind tile in parking and moves the next tile into the
        // deck. The second tap swaps them back and keeps the level.
        Engine.Tap(parking);
        Assert.Equal(TILE_TYPE.ind, DeckSlot.DeckSlotParking.TileType);
        Assert.Equal(next, DeckSlot.DeckSlotNormal.TileType);

        Engine.Tap(parking);
        Assert.Equal(TILE_TYPE.ind, DeckSlot.DeckSlotNormal.TileType);
        Assert.Equal(2, DeckSlot.DeckSlotNormal.TileLevel);
        Assert.Equal(next, DeckSlot.DeckSlotParking.TileType);
    }

    [Fact]
    public void LandmarksOnTheBoardGiveTheirBonusAfterATurn()
    {
        Game.Start("Normal");
        // The starting values are asserted first, so the later asserts prove that the turn changed
        // them.
        Assert.False(DeckSlot.DeckSlotParkingExtra.Unlocked);
        Assert.Equal(100, GameStat.UsePowerUpChance);
        Assert.Equal(1, MatchCitySettings.Instance.MaxTileHistory);
        Game.Empty();
        Game.Set(0, 4, TILE_TYPE.mall, 0);
        Game.Set(1, 4, TILE_TYPE.skynet, 0);
        Game.Set(2, 4, TILE_TYPE.hospital, 0);
        Game.Deck(TILE_TYPE.res, 1);

        // One ordinary placement ends the turn in which the landmarks on row 4 apply their
        // effects.
        Game.Place(2, 0);

        Assert.True(DeckSlot.DeckSlotParkingExtra.Unlocked);
        Assert.Equal(70, GameStat.UsePowerUpChance);
        Assert.Equal(5, MatchCitySettings.Instance.MaxTileHistory);
        // A landmark on the board and one drawn into the deck are both expected to show the
        // Hospital texture.
        Assert.Equal("Hospital", Texture(Game.Slot(2, 4)));
        Game.Deck(TILE_TYPE.hospital, 0);
        Assert.Equal("Hospital", Texture(DeckSlot.DeckSlotNormal));
    }

    /// <summary>
    /// Reads the main texture name from the slot's Drag/Image child. If that child is missing, Find
    /// returns null and the call throws.
    /// </summary>
    static string Texture(Component slot)
    {
        return slot.transform.Find("Drag/Image").GetComponent<Renderer>().material.mainTexture.name;
    }
}

/*
 * Checks one ordinary turn: three res 1 tiles merge into a res 2 at the placed cell for 16 points,
 * the turn counter reaches 2 and the shown next tile moves into the deck.
 */
using Xunit;

public class TurnTests
{
    [Fact]
    public void PlacingATileDrawsTheNextAndThreeAlikeMergeAndScore()
    {
        Game.Start("Normal");
        Game.Empty();
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Deck(TILE_TYPE.res, 1);
        // This is read before placing, because the placement draws a new next tile.
        TILE_TYPE nextType = DeckSlot.DeckSlotNext.TileType;

        Game.Place(2, 0);

        Assert.Equal(TILE_TYPE.res, Game.Slot(2, 0).TileType);
        Assert.Equal(2, Game.Slot(2, 0).TileLevel);
        Assert.True(Game.Slot(0, 0).IsEmpty());
        Assert.True(Game.Slot(1, 0).IsEmpty());
        Assert.Equal(16, GameStat.Scores);
        Assert.Equal(2, GameStat.Turns);
        Assert.Equal(nextType, DeckSlot.DeckSlotNormal.TileType);
    }
}

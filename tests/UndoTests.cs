/*
 * Checks undo and coins. Undo restores the board, deck, score, turn count and power-up counters of
 * the previous turn, reaches further back only with a hospital on the board, and reverses coin
 * pickups. Each test starts from PowerUpTests.Start(10) and plays turns through the Game helpers.
 */
using UnityEngine;
using Xunit;

public class UndoTests
{
    /// <summary>
    /// Clicks undo without an explicit frame count, unlike the tutorial clicks that pass 60.
    /// </summary>
    static void Undo()
    {
        Game.Click(UndoButton.Instance);
    }

    [Fact]
    public void UndoRestoresBoardDeckScoreAndPowerUpsOfTheTurnBefore()
    {
        PowerUpTests.Start(10);
        Game.Set(0, 0, TILE_TYPE.res, 1);
        Game.Set(1, 0, TILE_TYPE.res, 1);
        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(2, 0);
        TILE_TYPE deck = DeckSlot.DeckSlotNormal.TileType;
        // The bulldozer clears the res 2 made this turn. Undo must bring back the state right
        // after the merge: res 2 at (2,0), score 16, turns 2, bulldozer count 2 and used counter
        // 0.
        PowerUpTests.Use(POWER_UP_TYPE.POWER_UP_BULLDOZER, 2, 0);

        Undo();
        Assert.Equal(TILE_TYPE.res, Game.Slot(2, 0).TileType);
        Assert.Equal(2, Game.Slot(2, 0).TileLevel);
        Assert.Equal(deck, DeckSlot.DeckSlotNormal.TileType);
        Assert.Equal(2, PowerUpTests.Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER).RemainingPowerUps);
        Assert.Equal(0, PowerUpTests.Slot(POWER_UP_TYPE.POWER_UP_BULLDOZER).UsedCounter);
        Assert.Equal(16, GameStat.Scores);
        Assert.Equal(2, GameStat.Turns);
    }

    [Fact]
    public void UndoGoesBackOneTurnOrFiveWithAHospital()
    {
        PowerUpTests.Start(10);
        Game.Deck(TILE_TYPE.ind, 1);
        Game.Place(0, 0);
        Game.Deck(TILE_TYPE.com, 1);
        Game.Place(4, 4);
        // Without a hospital, only one turn is kept, so the second undo does nothing: (4,4) is
        // cleared but the ind tile at (0,0) stays.
        Undo();
        Undo();
        Assert.True(Game.Slot(4, 4).IsEmpty());
        Assert.Equal(TILE_TYPE.ind, Game.Slot(0, 0).TileType);

        Game.Set(2, 2, TILE_TYPE.hospital, 0);
        Game.Deck(TILE_TYPE.com, 1);
        Game.Place(4, 4);
        Game.Deck(TILE_TYPE.res, 1);
        Game.Place(4, 0);
        // A hospital raises the history to five turns, so both undos apply and both placements
        // disappear.
        Undo();
        Undo();
        Assert.True(Game.Slot(4, 4).IsEmpty());
        Assert.True(Game.Slot(4, 0).IsEmpty());
    }

    [Fact]
    public void ACoinCoveredByABuildingPaysOneAndUndoTakesItBack()
    {
        PowerUpTests.Start(10);
        // Setting the spawn turn to 2 makes a coin appear on the first placement; its killTurn of
        // 5 is three turns later.
        CoinSpawner.Instance.NextCoinSpawnTurn = 2;
        Game.Deck(TILE_TYPE.ind, 1);
        Game.Place(0, 0);
        Point coin = CoinSpawner.Instance.Actives[0].position;
        Assert.Equal(5, CoinSpawner.Instance.Actives[0].killTurn);

        Game.Deck(TILE_TYPE.com, 1);
        Game.Place(coin.x, coin.y);
        // Covering the coin with a com building pays 1, taking money from 200 to 201. Undo brings
        // back both the coin and the money.
        Assert.Equal(201, GameStat.Money);
        Assert.Empty(CoinSpawner.Instance.Actives);

        Undo();
        Assert.Equal(200, GameStat.Money);
        Assert.Single(CoinSpawner.Instance.Actives);
    }

    [Fact]
    public void ACoinPaysNothingWhenCoveredByAnotherTileOrLeftThreeTurns()
    {
        PowerUpTests.Start(10);
        CoinSpawner.Instance.NextCoinSpawnTurn = 2;
        Game.Deck(TILE_TYPE.ind, 1);
        Game.Place(0, 0);
        Point coin = CoinSpawner.Instance.Actives[0].position;
        // A mountain set onto the coin cell removes the coin at the next Progress, without
        // payment.
        Game.Set(coin.x, coin.y, TILE_TYPE.mountain, 0);
        CoinSpawner.Instance.Progress();
        Assert.Empty(CoinSpawner.Instance.Actives);

        // A coin spawned at the current turn expires once Turns has grown by 3. It again pays
        // nothing, so money stays 200.
        CoinSpawner.Instance.NextCoinSpawnTurn = GameStat.Turns;
        CoinSpawner.Instance.Progress();
        Assert.Single(CoinSpawner.Instance.Actives);
        GameStat.Turns += 3;
        CoinSpawner.Instance.Progress();
        Assert.Empty(CoinSpawner.Instance.Actives);
        Assert.Equal(200, GameStat.Money);
    }
}

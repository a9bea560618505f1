using UnityEngine;

/// <summary>
/// Starts the game the way the host does, from a clean engine and PlayerPrefs.
/// </summary>
static class Game
{
    static bool registered;

    public static void Start(string mode)
    {
        if (!registered)
        {
            Scenes.Register();
            Prefabs.Register();
            registered = true;
        }
        Engine.Reset();
        GameObjectSpawner.prefabs.Clear(); // its cached templates died with the reset
        PlayerPrefs.DeleteAll();
        GameStat.Load();
        GameManager.Clear();
        LevelUnlocksManager.MarkFinish(LevelUnlocksManager.tutorialStr1);
        MainMenu.SelectedMode = mode;
        MainMenu.IsChallenge = false;
        Engine.LoadScene("GameSimple");
        Engine.RunFrames(2);
    }

    public static BoardSlot Slot(int x, int y)
    {
        return Board.boardInfo.boardSlots[x, y];
    }

    public static void Set(int x, int y, TILE_TYPE type, int level)
    {
        Slot(x, y).TileType = type;
        Slot(x, y).TileLevel = level;
    }

    public static void Deck(TILE_TYPE type, int level)
    {
        DeckSlot.DeckSlotNormal.TileType = type;
        DeckSlot.DeckSlotNormal.TileLevel = level;
    }

    /// <summary>
    /// What a tap on a UI button does: its OnClick, then the frames that follow.
    /// </summary>
    public static void Click(Component button, int frames = 2)
    {
        button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Engine.RunFrames(frames);
    }

    public static void Empty()
    {
        foreach (BoardSlot s in Board.boardInfo.boardSlots) s.Reset();
    }

    public static void Tap(int x, int y)
    {
        Engine.Tap(Camera.main.WorldToScreenPoint(Slot(x, y).transform.position));
    }

    /// <summary>
    /// Places the current tile on a cell: the first tap moves it there, the second places it.
    /// </summary>
    public static void Place(int x, int y)
    {
        Tap(x, y);
        Tap(x, y);
        Engine.RunFrames(60);
    }
}

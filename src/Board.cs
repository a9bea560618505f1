/*
 * Holds a grid of board slots, reached through the static Instance and the static boardInfo, and
 * offers queries and fixed or random starting layouts for it. Initialize must run first, since
 * every grid method reads boardInfo.boardSlots, which GenerateBoard fills in, indexed [column,
 * row] with column below Cols and row below Rows. The Prepopulate methods build lists of TileInfo
 * and place them one at a time into empty slots through BoardSlot.CurrentSelection, running
 * GameLogic.MatchBoard to completion after each placement. The query methods scan either the whole
 * grid or the four orthogonal neighbours of a slot, and GetBoardSlot turns out-of-bounds points
 * into null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Board : MonoBehaviour
{
    //data that is shared with all tiles and spaces
    public int Rows;
    public int Cols;
    /// <summary>
    /// Only passed through to GenerateBoard.GenerateNewBoard in Initialize; nothing else in this
    /// class reads it.
    /// </summary>
    public float TilePaddingRatio;
    public bool ShowBoard;

    //a data object that we'll use to store our board's information
    public static BoardInfo boardInfo;
    //a single instance of the board that we can access from anywhere - we'll use this for restarting the board, getting tiles etc.
    public static Board Instance;
    
    public void Awake()
    {
        // Each Awake overwrites Instance, so with several Boards in a scene, the last one to wake
        // is the one the rest of the code reaches.
        Instance = this;
    }
    
    //run only once when the level loads to initialize the board's data and then all of its tiles
    public void Initialize()
    {
        //call the function that generates the board, store that data in a variable
        boardInfo = GenerateBoard.GenerateNewBoard(this, TilePaddingRatio);

        //hide or show the board
        GetComponent<Renderer>().enabled = ShowBoard;
    }

    /// <summary>
    /// Places each listed tile into its slot. Points outside the board are skipped because
    /// GetBoardSlot gives null, and slots that already hold a tile are skipped too, so the first
    /// entry for a shared point is the one that stays.
    /// </summary>
    private void AddTiles(List<TileInfo> tiles)
    {
        foreach (TileInfo tile in tiles)
        {
            // Uses the static BoardSlot.CurrentSelection rather than a local, so after the loop it
            // still refers to the last slot looked up, or null if that point was off the board.
            BoardSlot.CurrentSelection = GetBoardSlot(new Point(tile.x, tile.y));
            if (BoardSlot.CurrentSelection != null)
            {
                if (BoardSlot.CurrentSelection.TileType != TILE_TYPE.empty)
                {
                    continue;
                }

                BoardSlot.CurrentSelection.TileLevel = tile.level;
                BoardSlot.CurrentSelection.TileType = tile.type;
                // Steps the enumerator from GameLogic.MatchBoard(false) until MoveNext returns
                // false. It therefore runs in full within this call instead of as a coroutine over
                // frames, and whatever it changes on the board is done before the next tile is
                // placed.
                for (IEnumerator match = GameLogic.MatchBoard(false); match.MoveNext();) { }
            }
        }
    }

    /// <summary>
    /// Coordinates go up to 4, so a board of at least 5 columns and 5 rows holds every tile; on a
    /// smaller board the out-of-range entries are dropped silently by AddTiles.
    /// </summary>
    public void PrepopulateOldTutorialBoard()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() { x = 0, y = 0, level = 2, type = TILE_TYPE.com },
            new TileInfo() { x = 3, y = 0, level = 0, type = TILE_TYPE.ind },
            new TileInfo() { x = 4, y = 0, level = 0, type = TILE_TYPE.ind },

            new TileInfo() { x = 4, y = 2, level = 1, type = TILE_TYPE.ind },
            new TileInfo() { x = 4, y = 3, level = 1, type = TILE_TYPE.ind },

            new TileInfo() { x = 2, y = 2, level = 1, type = TILE_TYPE.com },
            new TileInfo() { x = 3, y = 2, level = 1, type = TILE_TYPE.com },

            new TileInfo() { x = 0, y = 1, level = 1, type = TILE_TYPE.res },

            new TileInfo() { x = 0, y = 4, level = 0, type = TILE_TYPE.res },
            new TileInfo() { x = 1, y = 4, level = 0, type = TILE_TYPE.res },

            new TileInfo() { x = 3, y = 4, level = 3, type = TILE_TYPE.com },
            new TileInfo() { x = 4, y = 4, level = 3, type = TILE_TYPE.com },
        };
        AddTiles(tiles);
    }

    /// <summary>
    /// Uses x and y up to 5, so it needs at least 6 columns and 6 rows; on a 5 by 5 board the seven
    /// entries in column 5 or row 5 would be skipped.
    /// </summary>
    public void PrepopulateNewTutorialBoard()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() { x = 0, y = 0, level = 2, type = TILE_TYPE.com },
            new TileInfo() { x = 0, y = 1, level = 1, type = TILE_TYPE.res },

            new TileInfo() { x = 4, y = 0, level = 0, type = TILE_TYPE.ind },

            new TileInfo() { x = 5, y = 0, level = 0, type = TILE_TYPE.ind },

            new TileInfo() { x = 5, y = 2, level = 1, type = TILE_TYPE.ind },
            new TileInfo() { x = 5, y = 3, level = 1, type = TILE_TYPE.ind },

            new TileInfo() { x = 3, y = 3, level = 0, type = TILE_TYPE.com },
            new TileInfo() { x = 4, y = 3, level = 0, type = TILE_TYPE.com },

            new TileInfo() { x = 0, y = 3, level = 2, type = TILE_TYPE.ind },
            new TileInfo() { x = 0, y = 4, level = 2, type = TILE_TYPE.ind },

            new TileInfo() { x = 0, y = 5, level = 0, type = TILE_TYPE.res },
            new TileInfo() { x = 1, y = 5, level = 0, type = TILE_TYPE.res },

            new TileInfo() { x = 4, y = 5, level = 3, type = TILE_TYPE.com },
            new TileInfo() { x = 5, y = 5, level = 3, type = TILE_TYPE.com },
        };
        AddTiles(tiles);
    }

    public void PrepopulateTutorialBoardB1()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() { x = 0, y = 0, level = 2, type = TILE_TYPE.com },
            new TileInfo() { x = 0, y = 1, level = 1, type = TILE_TYPE.res },

            new TileInfo() { x = 3, y = 0, level = 0, type = TILE_TYPE.ind },

            new TileInfo() { x = 4, y = 0, level = 0, type = TILE_TYPE.ind },

            new TileInfo() { x = 2, y = 2, level = 1, type = TILE_TYPE.com },
            new TileInfo() { x = 3, y = 2, level = 1, type = TILE_TYPE.com },

            new TileInfo() { x = 0, y = 4, level = 0, type = TILE_TYPE.res },
            new TileInfo() { x = 1, y = 4, level = 0, type = TILE_TYPE.res },

            new TileInfo() { x = 3, y = 4, level = 3, type = TILE_TYPE.com },
            new TileInfo() { x = 4, y = 4, level = 3, type = TILE_TYPE.com },
        };
        AddTiles(tiles);
    }

    public void PrepopulateTutorialBoardB2()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() { x = 0, y = 0, level = 2, type = TILE_TYPE.com },
            new TileInfo() { x = 1, y = 0, level = 2, type = TILE_TYPE.com },

            new TileInfo() { x = 3, y = 2, level = 1, type = TILE_TYPE.res },
            new TileInfo() { x = 4, y = 2, level = 1, type = TILE_TYPE.res },

            new TileInfo() { x = 0, y = 3, level = 0, type = TILE_TYPE.ind },
            new TileInfo() { x = 0, y = 4, level = 0, type = TILE_TYPE.ind }
        };
        AddTiles(tiles);
    }

    public void PrepopulateTutorialBoardB3()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() { x = 0, y = 1, level = 1, type = TILE_TYPE.ind },
            new TileInfo() { x = 1, y = 1, level = 1, type = TILE_TYPE.ind },

            new TileInfo() { x = 2, y = 2, level = 2, type = TILE_TYPE.com },
            new TileInfo() { x = 2, y = 3, level = 2, type = TILE_TYPE.com },

            new TileInfo() { x = 4, y = 1, level = 0, type = TILE_TYPE.res },
            new TileInfo() { x = 4, y = 2, level = 0, type = TILE_TYPE.res },

            new TileInfo() { x = 4, y = 4, level = 2, type = TILE_TYPE.com },
        };
        AddTiles(tiles);
    }

    /// <summary>
    /// Has no fixed layout and reuses the random one, including its game-mode and arcade branches.
    /// </summary>
    public void PrepopulateTutorialBoardB4()
    {
        PrepopulateRandomBoard();
    }

    /// <summary>
    /// Uses only coordinates 1 to 3, so all eight tiles fit even on a 4 by 4 board.
    /// </summary>
    public void PrepopulateBlitzBoard()
    {
        List<TileInfo> tiles = new List<TileInfo>()
        {
            new TileInfo() {x = 1, y = 1, level = 1, type = TILE_TYPE.ind},
            new TileInfo() {x = 2, y = 1, level = 1, type = TILE_TYPE.ind},
            new TileInfo() {x = 3, y = 1, level = 2, type = TILE_TYPE.com},
            new TileInfo() {x = 3, y = 2, level = 2, type = TILE_TYPE.com},
            new TileInfo() {x = 2, y = 3, level = 1, type = TILE_TYPE.res},
            new TileInfo() {x = 3, y = 3, level = 1, type = TILE_TYPE.res},
            new TileInfo() {x = 1, y = 2, level = 2, type = TILE_TYPE.res},
            new TileInfo() {x = 1, y = 3, level = 2, type = TILE_TYPE.res}
        };
        AddTiles(tiles);
    }

    /// <summary>
    /// Builds a list of tile kinds without positions, then drops each one on a random empty slot.
    /// </summary>
    public void PrepopulateRandomBoard()
    {
        List<TileInfo> tiles = new List<TileInfo>();

        if (GameLogic.currentGameMode == GameModes.POCKETGAMER)
        {
            if (MatchCitySettings.IsArcade)
            {
                //put mountains in
                for (int i = Random.Range(2, 3); i >= 0; --i)
                {
                    tiles.Add(new TileInfo() { level = 0, type = TILE_TYPE.mountain});
                }
            }
            for (int i = 0; i < 1; ++i) //1 lvl 1 Industrial
            {
                // With an upper bound of ind + 1, this Range can only return ind, so the type is
                // fixed; the same pattern fixes com and res below.
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.ind + 1) });
            }
            for (int i = 0; i < 1; ++i) //1 lvl 1 Commercial
            {
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.com, (int)TILE_TYPE.com + 1) });
            }
            for (int i = 0; i < 2; ++i) //2 lvl 1 Residential
            {
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.res, (int)TILE_TYPE.res + 1) });
            }
            for (int i = 0; i < 2; ++i) //2 Lvl2 any
            {
                // Range(ind, res + 1) picks any enum value from ind through res inclusive, so
                // which types can appear depends on the TILE_TYPE declaration order.
                tiles.Add(new TileInfo() { level = 2, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.res + 1) });
            }
            for (int i = 0; i < 1; ++i) //1 Lvl0 any
            {
                tiles.Add(new TileInfo() { level = 0, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.res + 1) });
            }
        }
        else
        {
            if (MatchCitySettings.IsArcade)
            {
                //put mountains in
                for (int i = Random.Range(2, 5); i >= 0; --i)
                {
                    tiles.Add(new TileInfo() { level = 0, type = TILE_TYPE.mountain, });
                }
            }
            for (int i = 0; i < 2; ++i) //2 lvl 1 Industrial
            {
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.ind + 1) });
            }
            for (int i = 0; i < 2; ++i) //2 lvl 1 Commercial
            {
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.com, (int)TILE_TYPE.com + 1) });
            }
            for (int i = 0; i < 2; ++i) //2 lvl 1 Residential
            {
                tiles.Add(new TileInfo() { level = 1, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.res, (int)TILE_TYPE.res + 1) });
            }
            for (int i = 0; i < 2; ++i) //2 Lvl2 any
            {
                tiles.Add(new TileInfo() { level = 2, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.res + 1) });
            }
            for (int i = 0; i < 1; ++i) //1 Lvl0 any
            {
                tiles.Add(new TileInfo() { level = 0, type = (TILE_TYPE)Random.Range((int)TILE_TYPE.ind, (int)TILE_TYPE.res + 1), });
            }
        }

        // Tiles are taken from the front in list order, so any mountains are placed before the
        // city tiles. The loop ends only once every queued tile has landed on an empty slot; a
        // draw that hits an occupied slot simply tries again.
        while(tiles.Count > 0)
        {
            int randCol = Random.Range(0, Cols);
            int randRow = Random.Range(0, Rows);
            // Both indices come from ranges that exclude Cols and Rows, so the point is always in
            // bounds and GetBoardSlot does not return null here.
            BoardSlot.CurrentSelection = GetBoardSlot(new Point(randCol, randRow));
            if(BoardSlot.CurrentSelection.TileType == TILE_TYPE.empty)
            {
                BoardSlot.CurrentSelection.TileLevel = tiles[0].level;
                BoardSlot.CurrentSelection.TileType = tiles[0].type;
                for (IEnumerator match = GameLogic.MatchBoard(false); match.MoveNext();) { }
                // The tile is removed only after a successful placement; otherwise it stays queued
                // for the next random draw.
                tiles.RemoveAt(0);
            }
        }
    }

	//resets each individual tile
	public void Reset()
    {
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                // Delegates to each slot's own Reset; boardInfo must already exist.
                boardInfo.boardSlots[x, y].Reset();
            }
        }
    }

    //get the grid position (x,y) of a board slot
    public Point GetGridPosition(BoardSlot boardSlot)
    {
        // Linear scan over every slot, so each call costs up to Rows times Cols comparisons; the
        // (-1, -1) result marks a slot not found on this board.
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                if (boardInfo.boardSlots[x, y] == boardSlot)
                {
                    return new Point(x, y);
                }
            }
        }
        return new Point(-1, -1);
    }

    public int GetHighestLevel(TILE_TYPE type)
    {
        // Starting at 0 means a board with no tile of this type returns 0, the same result as a
        // board holding only level-0 tiles of it.
        int max = 0;
        for (int i = 0; i < Cols; ++i)
        {
            for (int j = 0; j < Rows; ++j)
            {
                if (boardInfo.boardSlots[i, j].TileType == type)
                {
                    max = Mathf.Max(max, boardInfo.boardSlots[i, j].TileLevel);
                }
            }
        }
        return max;
    }

    public void UpdateAllRenderer()
    {
        // The four static deck slots are refreshed before the grid.
        DeckSlot.DeckSlotNormal.UpdateRenderer();
        DeckSlot.DeckSlotNext.UpdateRenderer();
        DeckSlot.DeckSlotParking.UpdateRenderer();
        DeckSlot.DeckSlotParkingExtra.UpdateRenderer();
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                boardInfo.boardSlots[x, y].UpdateRendering();
            }
        }
    }

    /// <summary>
    /// Searches the whole board, not just neighbours, for slots that Same reports equal to subject,
    /// and leaves subject itself out of the result.
    /// </summary>
    public List<BoardSlot> GetMatchingSlotsExclusive(BoardSlot subject)
    {
        List<BoardSlot> matchingSlots = new List<BoardSlot>();
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                if (boardInfo.boardSlots[x, y].Same(subject) && boardInfo.boardSlots[x, y] != subject)
                {
                    matchingSlots.Add(boardInfo.boardSlots[x, y]);
                }
            }
        }

        return matchingSlots;
    }

    public int GetEmptySlotCount()
    {
        int count = 0;
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                // Empty slots for which IsArcadeCover returns true are not counted, so the result
                // can be lower than GetCertainSlotCount(TILE_TYPE.empty).
                if (boardInfo.boardSlots[x, y].TileType == TILE_TYPE.empty && !boardInfo.boardSlots[x, y].IsArcadeCover())
                {
                    count++;
                }
            }
        }
        return count;
    }

    public int GetCertainSlotCount(TILE_TYPE type)
    {
        int count = 0;
        for (int x = 0; x < Cols; x++)
        {
            for (int y = 0; y < Rows; y++)
            {
                if (boardInfo.boardSlots[x, y].TileType == type)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Checks only the four orthogonal neighbours, not diagonals, so the result holds at most four
    /// slots, and at most two for a corner slot; neighbours off the board are skipped by
    /// InsideBounds.
    /// </summary>
    public List<BoardSlot> GetAdjacentFilledSlots(BoardSlot subject)
    {
        List<BoardSlot> adjacentSlots = new List<BoardSlot>();

        // The order is x-1, x+1, then y-1, y+1, which is also the order of the returned list.
        Point[] dir = { new Point(-1, 0), new Point(1, 0), new Point(0, -1), new Point(0, 1), };

        Point pos = GetGridPosition(subject);

        for (int i = 0; i < dir.Length; ++i)
        {
            Point grid = pos.Add(dir[i]);
            if (InsideBounds(grid))
            {
                BoardSlot adjacentSlot = GetBoardSlot(grid);
                if (adjacentSlot.TileType != TILE_TYPE.empty)
                {
                    adjacentSlots.Add(adjacentSlot);
                }
            }
        }

        return adjacentSlots;
    }

    /// <summary>
    /// Same neighbour walk as GetAdjacentFilledSlots, but keeps neighbours that Same reports equal
    /// to subject instead of non-empty ones.
    /// </summary>
    public List<BoardSlot> GetMatchingSlotsAdjacent(BoardSlot subject)
    {
        List<BoardSlot> adjacentSlots = new List<BoardSlot>();

        Point[] dir = { new Point(-1, 0), new Point(1, 0), new Point(0, -1), new Point(0, 1), };

        Point pos = GetGridPosition(subject);

        for (int i = 0; i < dir.Length; ++i)
        {
            Point grid = pos.Add(dir[i]);
            if (InsideBounds(grid))
            {
                BoardSlot adjacentSlot = GetBoardSlot(grid);
                if (adjacentSlot.Same(subject) && adjacentSlot != subject)
                {
                    adjacentSlots.Add(adjacentSlot);
                }
            }
        }

        return adjacentSlots;
    }

    /// <summary>
    /// A point off the board gives null from GetBoardSlot and is ignored.
    /// </summary>
    public void KillBoardSlotAt(Point point)
    {
        BoardSlot boardSlot = GetBoardSlot(point);
        if (boardSlot != null)
        {
            boardSlot.Reset();
        }
    }

    public BoardSlot GetBoardSlot(Point point)
    {
        // Checking bounds first keeps the array index from throwing; callers get null instead and
        // must test for it.
        return InsideBounds(point) ? boardInfo.boardSlots[point.x, point.y] : null;
    }

    //helper function to check if the point is inside the bounds of the board - we can use this to make sure we're checking legal points
    public bool InsideBounds(Point point)
    {
        // Upper limits are exclusive: with Cols = 5, x = 4 is inside and x = 5 is not.
        return (point.x >= 0 && point.y >= 0 && point.x < Cols && point.y < Rows);
    }
}

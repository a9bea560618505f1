/*
 * For every board cell, this picks up to four overlay sprites from the cell's neighbours and
 * writes them into the cell's TileRenderers. For a normal fill cell, TestSlot marks which
 * neighbours share its type. The four corner flags that result, each set by either adjoining side
 * or the diagonal between them, choose one sprite index. For another cell whose TrueTileType
 * equals its TileType, a corner piece is added wherever two orthogonal neighbours share a type,
 * tinted with that fill colour. Renderer slots left over are blanked.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager
{
    public static void UpdateRenderer()
    {
        Board board = Board.Instance;
        BoardSlot[,] boardSlots = Board.boardInfo.boardSlots;
        int cols = Board.Instance.Cols;
        int rows = Board.Instance.Rows;

        for (int i = 0; i < cols; i++)
        {
            for (int j = 0; j < rows; j++)
            {
                // Up is j + 1 and right is i + 1. Each neighbour can be null and is null-checked
                // wherever it is used below.
                BoardSlot center = board.GetBoardSlot(new Point(i, j));

                BoardSlot up = board.GetBoardSlot(new Point(i, j + 1));
                BoardSlot right = board.GetBoardSlot(new Point(i + 1, j));
                BoardSlot down = board.GetBoardSlot(new Point(i, j - 1));
                BoardSlot left = board.GetBoardSlot(new Point(i - 1, j));

                bool c_yes = (center != null && center.IsNormalFillTile_true());

                bool u_yes = TestSlot(up, center);
                bool r_yes = TestSlot(right, center);
                bool d_yes = TestSlot(down, center);
                bool l_yes = TestSlot(left, center);

                // A missing neighbour counts as TILE_TYPE.empty in the type comparisons further
                // down.
                TILE_TYPE u_type = (up != null ? up.TrueTileType : TILE_TYPE.empty);
                TILE_TYPE r_type = (right != null ? right.TrueTileType : TILE_TYPE.empty);
                TILE_TYPE d_type = (down != null ? down.TrueTileType : TILE_TYPE.empty);
                TILE_TYPE l_type = (left != null ? left.TrueTileType : TILE_TYPE.empty);


                List<int> indexes = new List<int>();
                List<Color> colors = new List<Color>();
                if (c_yes)
                {
                    bool ur_yes = false;
                    bool ul_yes = false;
                    bool dr_yes = false;
                    bool dl_yes = false;

                    BoardSlot upRight = board.GetBoardSlot(new Point(i + 1, j + 1));
                    BoardSlot upLeft = board.GetBoardSlot(new Point(i - 1, j + 1));
                    BoardSlot downRight = board.GetBoardSlot(new Point(i + 1, j - 1));
                    BoardSlot downLeft = board.GetBoardSlot(new Point(i - 1, j - 1));

                    bool ur_any = TestSlot(upRight, center);
                    bool ul_any = TestSlot(upLeft, center);
                    bool dr_any = TestSlot(downRight, center);
                    bool dl_any = TestSlot(downLeft, center);

                    // A corner is set when either adjoining side or the diagonal between them
                    // matches. For example, with only the right neighbour matching, ur and dr are
                    // set and index 2 is chosen.
                    if (u_yes || r_yes || ur_any)
                    {
                        ur_yes = true;
                    }
                    if (u_yes || l_yes || ul_any)
                    {
                        ul_yes = true;
                    }
                    if (d_yes || r_yes || dr_any)
                    {
                        dr_yes = true;
                    }
                    if (d_yes || l_yes || dl_any)
                    {
                        dl_yes = true;
                    }

                    // The sixteen on/off corner combinations are each tested exactly once, so this
                    // branch always adds a single index: 0 for no corners, 1 for all four, 10 to
                    // 13 for one corner, and 18 or 19 for opposite diagonals.
                    if (!ur_yes && !ul_yes && !dr_yes && !dl_yes)
                        indexes.Add(00);
                    if (ur_yes && ul_yes && dr_yes && dl_yes)
                        indexes.Add(01);
                    if (ur_yes && !ul_yes && dr_yes && !dl_yes)
                        indexes.Add(02);
                    if (!ur_yes && ul_yes && !dr_yes && dl_yes)
                        indexes.Add(03);
                    if (ur_yes && ul_yes && !dr_yes && !dl_yes)
                        indexes.Add(04);
                    if (!ur_yes && !ul_yes && dr_yes && dl_yes)
                        indexes.Add(05);
                    if (ur_yes && !ul_yes && dr_yes && dl_yes)
                        indexes.Add(06);
                    if (!ur_yes && ul_yes && dr_yes && dl_yes)
                        indexes.Add(07);
                    if (ur_yes && ul_yes && !dr_yes && dl_yes)
                        indexes.Add(08);
                    if (ur_yes && ul_yes && dr_yes && !dl_yes)
                        indexes.Add(09);

                    if (!ur_yes && ul_yes && !dr_yes && !dl_yes)
                        indexes.Add(10);
                    if (ur_yes && !ul_yes && !dr_yes && !dl_yes)
                        indexes.Add(11);
                    if (!ur_yes && !ul_yes && dr_yes && !dl_yes)
                        indexes.Add(12);
                    if (!ur_yes && !ul_yes && !dr_yes && dl_yes)
                        indexes.Add(13);


                    if (ur_yes && !ul_yes && !dr_yes && dl_yes)
                        indexes.Add(18);


                    if (!ur_yes && ul_yes && dr_yes && !dl_yes)
                        indexes.Add(19);

                }
                else if(center.TrueTileType == center.TileType)
                {
                    // A corner piece needs two orthogonal neighbours of equal type, with the first
                    // of them a fill tile. For example, matching up and left neighbours add 14,
                    // tinted with the up neighbour's colour. Colors stays parallel to indexes, so
                    // up to four pieces can stack.
                    if (u_type == l_type && up != null && up.IsNormalFillTile_true())
                    {
                        indexes.Add(14);
                        colors.Add(MatchCitySettings.GetTileColor(up.TrueTileType));
                    }
                    if (u_type == r_type && up != null && up.IsNormalFillTile_true())
                    {
                        indexes.Add(15);
                        colors.Add(MatchCitySettings.GetTileColor(up.TrueTileType));
                    }
                    if (d_type == l_type && down != null && down.IsNormalFillTile_true())
                    {
                        indexes.Add(16);
                        colors.Add(MatchCitySettings.GetTileColor(down.TrueTileType));
                    }
                    if (d_type == r_type && down != null && down.IsNormalFillTile_true())
                    {
                        indexes.Add(17);
                        colors.Add(MatchCitySettings.GetTileColor(down.TrueTileType));
                    }
                }

                // The z position grows by 0.01 per row, so a cell in row 3 gets 0.03. Color is set
                // only where a color was collected, so the fill branch leaves renderer tints
                // unchanged.
                int tileIndex = 0;
                for (; tileIndex < indexes.Count; tileIndex++)
                {
                    center.TileRenderers[tileIndex].sprite = GameManager.GetTileSprite(indexes[tileIndex]);
                    center.TileRenderers[tileIndex].gameObject.transform.localPosition =
                        new Vector3(0, 0.02819549f, j * 0.01f);
                    if (tileIndex < colors.Count)
                    {
                        center.TileRenderers[tileIndex].color = colors[tileIndex];
                    }
                }
                // Blanks the remaining slots up to four, so fewer overlays this pass leave no
                // stale sprite from an earlier one.
                for (; tileIndex < 4; tileIndex++)
                {
                    center.TileRenderers[tileIndex].sprite = null;
                    center.TileRenderers[tileIndex].gameObject.transform.localPosition =
                        new Vector3(0, 0.02819549f, j * 0.01f);
                }
            }
        }
    }
    /// <summary>
    /// The side must be a normal fill tile with the same TileType as the center. A null center
    /// skips only the type comparison.
    /// </summary>
    public static bool TestSlot(BoardSlot side, BoardSlot center)
    {
        bool result = side != null && side.IsNormalFillTile_true();
        if (side != null && center != null)
        {
            if (side.TileType != center.TileType)
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// Adds the index only if it is not already present, keeping the list free of duplicates.
    /// </summary>
    public static void AddUnique(List<int> list, int index)
    {
        if (list.Contains(index) == false)
        {
            list.Add(index);
        }
    }
}

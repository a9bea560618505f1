/*
 * Builds a grid of BoardSlot instances as children of a board. It places and scales them in the
 * board's local space so the grid fills a unit square centred on the board. Each slot is stored in
 * a BoardInfo array indexed [column, row] and told its own grid coordinates.
 */
using UnityEngine;

public class BoardInfo {
    public BoardSlot[,] boardSlots;
}

/// <summary>
/// This class handles the creation of the Game Board from the board & boardslot 
/// prefab.
/// </summary>
public class GenerateBoard {

    /// <summary>
    /// General function to execute all the board generation
    /// functions.
    /// </summary>

    public static BoardInfo GenerateNewBoard(Board board, float paddingRatio)
    {
        BoardInfo result = new BoardInfo();
        // Indexed [column, row], matching xPos and yPos set on each slot below.
        result.boardSlots = new BoardSlot[board.Cols, board.Rows];
        
        GameObject boardSlot = Resources.Load<GameObject>("Prefabs/BoardSlot");

        Bounds bounds = board.gameObject.GetComponent<Renderer>().bounds;

        float sizePerCol = 1f / board.Cols;
        float sizePerRow = 1f / board.Rows;
        // Padding comes from the column width and is taken from both axes, so rows get the same
        // gap as columns.
        float padding = sizePerCol * paddingRatio;
        // Centres each cell. With 4 columns, the width is 0.25 and the offset -0.375, giving
        // centres at -0.375, -0.125, 0.125 and 0.375.
        float offsetX = -(1 - sizePerCol) / 2f;
        float offsetY = -(1 - sizePerRow) / 2f;
        Vector3 scale = new Vector3(sizePerCol - padding, sizePerRow - padding, 1);
        for (int i = 0; i < board.Cols; i++)
        {
            for (int j = 0; j < board.Rows; j++)
            {
                GameObject bs = GameObject.Instantiate(boardSlot);
                bs.transform.SetParent(board.transform);
                bs.gameObject.name = "BoardSlot:C" + i + ":R" + j;
                
                bs.transform.localPosition = new Vector3(
                    i * sizePerCol + offsetX,
                    j * sizePerRow + offsetY,
                    -0.01f);
                bs.transform.localScale = scale;
                             
                // The prefab must carry a BoardSlot component, or this returns null and the next
                // line fails.
                result.boardSlots[i, j] = bs.GetComponent<BoardSlot>();
                result.boardSlots[i, j].xPos = i;
                result.boardSlots[i, j].yPos = j;
                
            }
        }
        return result;
    }
}

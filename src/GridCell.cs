/*
 * One hex grid cell: its grid X and Y, its world position, and the bubble it holds, or null when
 * empty.
 */
using UnityEngine;

public class GridCell
{
    public int X;
    public int Y;
    public Vector3 Position;
    public Ball Ball;

    public GridCell(int gridX, int gridY, Vector3 realPos)
    {
        X = gridX;
        Y = gridY;
        Position = realPos;
    }

    /// <summary>
    /// Leaves Position at the zero vector.
    /// </summary>
    public GridCell(int gridX, int gridY)
    {
        X = gridX;
        Y = gridY;
    }
}

/*
 * Models the ball field as a staggered hexagonal grid of GridCell objects indexed [column, row];
 * odd rows are shifted half a cell right and are one column shorter. It converts grid coordinates
 * to positions, finds neighbours and free cells for snapping, and gathers same-colour clusters by
 * breadth-first expansion. It also marks the balls connected to the bottom-most occupied row in
 * aliveBallList. The row count grows in steps of the initial height, tracked by
 * C_Data.MoreSizeCount and C_Data.MaximumY, and existing cells are kept across each resize. Ball
 * layout and the C_Ball.PivotGrid position are saved to and restored from ObscuredPrefs as JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class C_Grid : MonoBehaviour
{
    public static C_Grid instance;
    
    /// <summary>
    /// Records read back by LoadGrid; null when the stored map fails to parse.
    /// </summary>
    private SaveData[] saveData;

    private GridCell[,] generatedGridWithBalls;
    private int _gridSizeX;
    private int _gridSizeY;
    /// <summary>
    /// Height given by the level; every later resize uses a multiple of it.
    /// </summary>
    private int _initGridSizeY;
    private float _cellSizeX;
    private float _cellSizeY;
    
    public bool includeRainbowBall;

    /// <summary>
    /// Filled by the connectivity search and never cleared in this class, so entries from earlier
    /// calls stay until a caller clears the list.
    /// </summary>
    public List<Ball> aliveBallList = new List<Ball>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds a fresh grid for the level and discards any previous cells; each cell stores its
    /// position from TransformGridToVectorPosition.
    /// </summary>
    public void Init(LevelProfile level)
    {
        _gridSizeX = level.GetInitGridColumn(); // 한 라인에 들어갈수있는 버블
        _gridSizeY = level.GetInitGridRow();
        _initGridSizeY = _gridSizeY;
        _cellSizeX = 1.4f; // 버블 하나의 지름 x축
        _cellSizeY = 1.26f; // 버블 하나의 지름 y축
                            // 2d array
        generatedGridWithBalls = new GridCell[_gridSizeX, _gridSizeY];

        for (int x = 0; x < _gridSizeX; ++x)
        {
            for (int y = 0; y < _gridSizeY; ++y)
            {
                generatedGridWithBalls[x, y] = new GridCell(x, y, TransformGridToVectorPosition(x, y));
            }
        }
    }

    /// <summary>
    /// Stores each ball in C_Ball.ballList as grid x and y plus its colour and item enum values
    /// cast to int. These are serialised as one JSON array under Map, alongside the pivot position;
    /// LoadGrid reverses this.
    /// </summary>
    public void SaveGrid()
    {
        var data = new SaveData[C_Ball.instance.ballList.Count];
        for (int i = 0; i < C_Ball.instance.ballList.Count; ++i)
        {
            data[i] = new SaveData();
            data[i].x = C_Ball.instance.ballList[i].x;
            data[i].y = C_Ball.instance.ballList[i].y;
            data[i].color = (int)C_Ball.instance.ballList[i].GetBallColor();
            data[i].item = (int)C_Ball.instance.ballList[i].GetItems();
        }
        string dataText = JsonHelper.ToJson(data, true);

        ObscuredPrefs.SetFloat("PivotX", C_Ball.instance.PivotGrid.position.x);
        ObscuredPrefs.SetFloat("PivotY", C_Ball.instance.PivotGrid.position.y);
        ObscuredPrefs.SetString("Map", dataText);
    }

    public void LoadGrid()
    {
        // A missing or malformed map leaves saveData null, so no balls are restored, but the grid
        // still resizes and the pivot is still set.
        try
        {
            var dataText = ObscuredPrefs.GetString("Map", string.Empty);
            saveData = JsonHelper.FromJson<SaveData>(dataText);
        }
        catch (Exception e)
        {
            saveData = null;
            Debug.Log(e);
        }

        // Multiplies the current row count, so it expects the height set by Init. For example, 10
        // initial rows with MoreSizeCount 3 give 30 rows, enough for rows saved after two growths.
        _gridSizeY = _gridSizeY * C_Data.instance.MoreSizeCount;

        ResizeBidimArrayWithElements<GridCell>(ref this.generatedGridWithBalls, this._gridSizeX, this._gridSizeY);

        for (int i = 0; saveData != null && i < saveData.Length; ++i)
        {
            // Each ball is added to ballList and assigned to its saved cell before its position is
            // fixed.
            Ball ball = C_Ball.instance.InstantiateNewBall((Enum.BallColors)saveData[i].color, (Enum.Items)saveData[i].item);
            C_Ball.instance.ballList.Add(ball);
            C_Ball.instance.AssignBallToGrid(ball, saveData[i].x, saveData[i].y);
            ball.FixPosition();
        }
        C_Ball.instance.PivotGrid.position = new Vector3(ObscuredPrefs.GetFloat("PivotX"), ObscuredPrefs.GetFloat("PivotY"), 0);
    }

    public Vector3 TransformGridToVectorPosition(int x, int y)
    {
        // Odd rows shift half a cell right. Example: (2, 1) gives x = 0.7 + 2*1.4 + 0.7 = 4.2 and
        // y = 1*1.26 + 0.63 = 1.89.
        float offset = y % 2 == 0 ? 0 : _cellSizeX / 2;
        float positionX = offset + x * _cellSizeX + _cellSizeX / 2;
        float positionY = y * _cellSizeY + _cellSizeY / 2;
        return new Vector3(positionX, positionY, 0);
    }

    public GridCell RegisterBall(int x, int y, Ball ball)
    {
        generatedGridWithBalls[x, y].Ball = ball;
        // Also rewrites the cell position, whereas RegisterBallEmpty only sets the ball.
        generatedGridWithBalls[x, y].Position = TransformGridToVectorPosition(x, y);
        return generatedGridWithBalls[x, y];
    }

    public void RegisterBallEmpty(GridCell cell, Ball ball)
    {
        generatedGridWithBalls[cell.X, cell.Y].Ball = ball;
    }

    public void RemoveBallFromGridCell(GridCell cell)
    {
        generatedGridWithBalls[cell.X, cell.Y].Ball = null;
    }

    public bool IsBallNull(int x, int y)
    {
        // Out-of-grid positions return false, so true means a valid, empty cell.
        if (IsValidGridPosition(x, y) && generatedGridWithBalls[x, y].Ball == null)
        {
            return true;
        }
        return false;
    }

    public GridCell FindNearestGridCell(GridCell cellClue, Vector3 position)
    {
        List<GridCell> listNeighbors = GetNeighborCells(cellClue.X, cellClue.Y);
        return findNearestGridCellInList(listNeighbors, position);
    }

    public List<GridCell> GetNeighborCells(int x, int y)
    {
        List<GridCell> listNeighbors = new List<GridCell>();
        List<GridCell> tempList = new List<GridCell>();
        // Even rows are the unshifted ones, so their upper and lower neighbours sit at x-1 and x;
        // on shifted odd rows they sit at x and x+1. The temporary GridCells carry only
        // coordinates. The returned list holds the real cells for positions that pass
        // IsValidGridPosition.
        if (y % 2 == 0)     // Array is 0 base so use modulo division
        {
            tempList.Add(new GridCell(x - 1, y + 1));
            tempList.Add(new GridCell(x, y + 1));
            tempList.Add(new GridCell(x + 1, y));
            tempList.Add(new GridCell(x, y - 1));
            tempList.Add(new GridCell(x - 1, y - 1));
            tempList.Add(new GridCell(x - 1, y));
        }
        else   // odd row
        {
            tempList.Add(new GridCell(x, y + 1));
            tempList.Add(new GridCell(x + 1, y + 1));
            tempList.Add(new GridCell(x + 1, y));
            tempList.Add(new GridCell(x + 1, y - 1));
            tempList.Add(new GridCell(x, y - 1));
            tempList.Add(new GridCell(x - 1, y));
        }
        foreach (GridCell cell in tempList)
        {
            if (IsValidGridPosition(cell.X, cell.Y))
            {
                listNeighbors.Add(generatedGridWithBalls[cell.X, cell.Y]);
            }
        }
        return listNeighbors;
    }
    private GridCell findNearestGridCellInList(List<GridCell> listNeighbors, Vector3 position)
    {
        // Only free cells are considered; returns null when every valid neighbour is occupied.
        float nearest = 9999f;
        GridCell closestGridCell = null;
        foreach (GridCell cell in listNeighbors)
        {
            if (!IsOccupiedBall(cell.X, cell.Y))
            {
                float distance = Vector3.Distance(cell.Position, position);
                if (distance < nearest)
                {
                    nearest = distance;
                    closestGridCell = cell;
                }
            }
        }
        return closestGridCell;
    }

    public bool IsOccupiedBall(int x, int y)
    {
        if (IsValidGridPosition(x, y))
        {
            return generatedGridWithBalls[x, y].Ball != null;
        }
        // Positions outside the grid count as unoccupied.
        return false;
    }

    public bool IsValidGridPosition(int x, int y)
    {
        bool validX = x < _gridSizeX && x >= 0;       // In array x starts at 0 so we can calculate directly _gridSizeX - 1
        bool validY = y < _gridSizeY && y >= 0;
        // Odd rows lose their last column to match their half-cell shift; with 8 columns, odd rows
        // accept x from 0 to 6.
        bool nonValidXForOddRow = y % 2 == 0 || x < _gridSizeX - 1;
        return validX && validY && nonValidXForOddRow;
    }

    public List<GridCell> GetListBottom()
    {
        List<GridCell> listGridCell = new List<GridCell>();

        // 데이터 밑에가 Maximum Y보다 높으면 실행하고 해당 Size Count만큼 변수 조작
        if(C_Data.instance.MaximumY >= _gridSizeY)
        {
            // MaximumY is the next row to fill and is persisted. When it reaches the current
            // height, the grid grows by one initial height. Example: with 10 initial rows and
            // MaximumY at 10, MoreSizeCount becomes 2 and the height becomes 20.
            C_Data.instance.MoreSizeCount++;
            _gridSizeY = _initGridSizeY * C_Data.instance.MoreSizeCount;
            ResizeBidimArrayWithElements<GridCell>(ref this.generatedGridWithBalls, this._gridSizeX, this._gridSizeY);
        }
        
        // Odd rows yield one fewer cell, following IsValidGridPosition.
        for (int x = 0; x < _gridSizeX - C_Data.instance.MaximumY % 2; ++x)
        {
          listGridCell.Add(generatedGridWithBalls[x, C_Data.instance.MaximumY]);
        }
        C_Data.instance.MaximumY += 1;
        return listGridCell;
    }

    /// <summary>
    /// Returns every column of the lowest-indexed row that holds a ball, as found by FindMinimumY.
    /// </summary>
    public List<GridCell> GetListTopOne()
    {
        List<GridCell> listGridCell = new List<GridCell>();

        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY()]);
        }
        return listGridCell;
    }

    public List<GridCell> GetListTop()
    {
        List<GridCell> listGridCell = new List<GridCell>();

        // Eight consecutive rows from the lowest ball row, each taken across all columns,
        // including the last column of odd rows.
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY()]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 1]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 2]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 3]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 4]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 5]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 6]);
        }
        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, FindMinimumY() + 7]);
        }

        return listGridCell;
    }

    public List<GridCell> GetListBottomEdge()
    {
        List<GridCell> listGridCell = new List<GridCell>();

        // FindMaximumY returns the largest ball row plus one, so this is the largest row holding a
        // ball, or 0 with no balls.
        int bottomY = FindMaximumY() - 1;

        // 데이터 밑에가 Maximum Y보다 높으면 실행하고 해당 Size Count만큼 변수 조작
        if(bottomY >= _gridSizeY)
        {
            // Same growth step as GetListBottom, driven here by the bottom ball row.
            C_Data.instance.MoreSizeCount++;
            _gridSizeY = _initGridSizeY * C_Data.instance.MoreSizeCount;
            ResizeBidimArrayWithElements<GridCell>(ref this.generatedGridWithBalls, this._gridSizeX, this._gridSizeY);
        }

        for (int x = 0; x < _gridSizeX; ++x)
        {
            listGridCell.Add(generatedGridWithBalls[x, bottomY]);
        }
        return listGridCell;
    }
    /// <summary>
    /// Builds a full grid of fresh cells, then copies the old cells over column by column.
    /// Array.Copy treats both arrays as flat, so column i starts at i times its row count, and the
    /// first minCols entries of each column are kept. Existing balls therefore stay in their cells,
    /// and only the added rows are new.
    /// </summary>
    private void ResizeBidimArrayWithElements<T>(ref GridCell[,] original, int rows, int cols)
    {
        GridCell[,] newarray = new GridCell[rows, cols];

        int minRows = Math.Min(original.GetLength(0), newarray.GetLength(0));
        int minCols = Math.Min(original.GetLength(1), newarray.GetLength(1));

        for (int i = 0; i < rows; ++i)
        {
            for (int k = 0; k < cols; ++k)
            {
                newarray[i, k] = new GridCell(i, k, TransformGridToVectorPosition(i, k));
            }
        }

        for (int i = 0; i < minRows; ++i)
            Array.Copy(original, i * original.GetLength(1), newarray, i * newarray.GetLength(1), minCols);

        original = newarray;
    }

    /// <summary>
    /// Returns the ball with the smallest world y. Unless includeItem is set, only Normal balls
    /// count. Returns null when none qualifies.
    /// </summary>
    public Ball FindHighestBallPosition(bool includeItem = false)
    {
        float lowestY = 10000.0f;
        Ball ball = null;
        foreach (Ball b in C_Ball.instance.ballList)
        {
            if (b.transform.position.y < lowestY)
            {
                if(!includeItem)
                {
                    if(b.GetItems() == Enum.Items.Normal)
                    {
                        lowestY = b.transform.position.y;
                        ball = b;
                    }
                }
                else
                {
                    lowestY = b.transform.position.y;
                    ball = b;
                }
            }
        }
        return ball;
    }

    public List<Ball> GetListSameHeightBallList(Ball ball, bool onlyBallList = false)
    {
      List<Ball> listBall = new List<Ball>();
      if(!onlyBallList)
      {
        // Spawns a pooled vertical particle at x 0 and the ball's height before collecting.
        C_Ball.instance.verticalParticlePools.TryGetNextObject(new Vector3(0.0f, ball.transform.position.y, 0.0f), Quaternion.identity);
      }

      foreach (Ball b in C_Ball.instance.ballList)
      {
        // Matches by grid row, so the given ball itself is included when it is in ballList.
        if (b.GetGridPosition().Y == ball.GetGridPosition().Y)
        {
            listBall.Add(b);
        }
      }
      return listBall;
    }
    /// <summary>
    /// Breadth-first expansion from the bullet's cell. Each pass finds same-colour neighbours of
    /// the frontier and drops cells already in the frontier, the next frontier, the result, or the
    /// bullet's own cell. It stops when a pass adds nothing, and the result excludes the bullet's
    /// cell.
    /// </summary>
    public List<GridCell> GetListNeighborsSameColorRecursive(Ball bullet)
    {
        List<GridCell> sameColors = new List<GridCell>();

        List<GridCell> neighbors = GetNeighborSameColorBalls(bullet.GetBallColor(), bullet.GetGridPosition().X, bullet.GetGridPosition().Y);
        GridCell gridCell = bullet.GetGridPosition();

        do
        {
            List<GridCell> listTemp = new List<GridCell>();

            foreach (GridCell gc in neighbors)
            {
                // Matching uses the colour of the ball in the bullet's cell, not the colour at gc,
                // so a rainbow (All) cell passes the search on in the bullet's colour.
                List<GridCell> listNeighborNeighbor = GetNeighborSameColorBalls(gridCell.Ball.GetBallColor(), gc.X, gc.Y);
                listNeighborNeighbor = listNeighborNeighbor.FindAll(c => !neighbors.Contains(c));           // 꼬리에 꼬리를 무는 현상을 방지하기 위해서
                listNeighborNeighbor = listNeighborNeighbor.FindAll(c => !listTemp.Contains(c));            // 중복된 값이 들어가는 것을 방지하기 위해서
                listNeighborNeighbor = listNeighborNeighbor.FindAll(c => !sameColors.Contains(c));          // 중복된 값이 들어가는 것을 방지하기 위해서
                if (listNeighborNeighbor.Contains(gridCell))
                {
                    listNeighborNeighbor.Remove(gridCell);
                }
                listTemp.AddRange(listNeighborNeighbor);
            }
            sameColors.AddRange(neighbors);
            neighbors = listTemp;

        } while (neighbors.Count > 0);
        return sameColors;
    }

    /// <summary>
    /// Matches the given colour or All and skips Splash items. Seeing an All ball sets
    /// includeRainbowBall, which nothing here resets.
    /// </summary>
    public List<GridCell> GetNeighborSameColorBalls(Enum.BallColors color, int x, int y)
    {
        List<GridCell> listNeighbors = new List<GridCell>();
        // 이웃한 같은 Color일 경우 Neighbor에 추가
        List<GridCell> neighbors = GetNeighborCells(x, y);
        foreach (GridCell cell in neighbors)
        {
            if (cell.Ball != null)
            {
                if(cell.Ball.GetBallColor() == color || cell.Ball.GetBallColor() == Enum.BallColors.All)
                {
                    if (cell.Ball.GetItems() != Enum.Items.Splash)
                    {
                        if (cell.Ball.GetBallColor() == Enum.BallColors.All)
                        {
                            includeRainbowBall = true;
                        }
                        listNeighbors.Add(cell);
                    }
                }
            }
        }

        return listNeighbors;
    }

    public void GetListUnHoldBallsAndUnHoldFromGridRecursive()
    {
        // Seeds from balls on the largest occupied row, adding them and their occupied neighbours
        // to aliveBallList; GetListChild then spreads outward through occupied neighbours.
        List<GridCell> bottomEdge = GetListBottomEdge();

        List<GridCell> listTemp = new List<GridCell>();

        foreach (GridCell gc in bottomEdge)
        {
            if (gc.Ball != null)
            {
                aliveBallList.Add(gc.Ball);

                List<GridCell> listNeighborNeighbor = GetNeighborCells(gc.X, gc.Y);

                foreach (GridCell neighborNeighbor in listNeighborNeighbor)
                {
                    if (neighborNeighbor.Ball != null)
                    {
                        if (!aliveBallList.Contains(neighborNeighbor.Ball))
                        {
                            aliveBallList.Add(neighborNeighbor.Ball);
                            listTemp.Add(neighborNeighbor);
                        }
                    }
                }
            }
        }
        GetListChild(listTemp);
    }

    /// <summary>
    /// Each call handles one layer and recurses on the cells it found, ending when a layer finds
    /// none. The aliveBallList check stops any ball from being visited twice.
    /// </summary>
    void GetListChild(List<GridCell> list)
    {
        List<GridCell> nextCells = new List<GridCell>();

        foreach (GridCell gc in list)
        {
            if (gc.Ball != null)
            {
                List<GridCell> listNeighborNeighbor = GetNeighborCells(gc.X, gc.Y);

                foreach (GridCell neighborNeighbor in listNeighborNeighbor)
                {
                    if(neighborNeighbor.Ball != null)
                    {
                        if (!list.Contains(neighborNeighbor) && !aliveBallList.Contains(neighborNeighbor.Ball))
                        {
                            aliveBallList.Add(neighborNeighbor.Ball);
                            nextCells.Add(neighborNeighbor);
                        }
                    }
                }
            }
        }

        if (nextCells.Count == 0)
        {
            return;
        }
        GetListChild(nextCells);
    }

    /// <summary>
    /// Returns occupied cells in row y+1 that touch the cell, chosen by row parity as in
    /// GetNeighborCells.
    /// </summary>
    private List<GridCell> GetParentBallsBasedCell(GridCell cell)
    {
        List<GridCell> listChild = new List<GridCell>();
        List<GridCell> neighbors = new List<GridCell>();
        neighbors.Add(new GridCell(cell.X, cell.Y + 1));
        if (cell.Y % 2 == 0)
        {
            neighbors.Add(new GridCell(cell.X - 1, cell.Y + 1));
        }
        else
        {
            neighbors.Add(new GridCell(cell.X + 1, cell.Y + 1));
        }
        foreach (GridCell gc in neighbors)
        {
            if (IsValidGridPosition(gc.X, gc.Y))
            {
                if (IsOccupiedBall(gc.X, gc.Y))
                {
                    listChild.Add(generatedGridWithBalls[gc.X, gc.Y]);
                }
            }
        }

        return listChild;
    }

    private List<GridCell> GetSameLevelBallsBasedCell(GridCell cell)
    {
        List<GridCell> listChild = new List<GridCell>();
        List<GridCell> neighbor = new List<GridCell>();
        neighbor.Add(new GridCell(cell.X - 1, cell.Y));
        neighbor.Add(new GridCell(cell.X + 1, cell.Y));
        foreach (GridCell gc in neighbor)
        {
            if (IsValidGridPosition(gc.X, gc.Y))
            {
                if (IsOccupiedBall(gc.X, gc.Y))
                {
                    listChild.Add(generatedGridWithBalls[gc.X, gc.Y]);
                }
            }
        }
        return listChild;
    }

    /// <summary>
    /// Keeps the occupied left and right neighbours that have no occupied cell touching them in row
    /// y+1.
    /// </summary>
    private List<GridCell> GetSameLevelNoParentBallBasedCell(GridCell cell)
    {
        List<GridCell> listChild = new List<GridCell>();

        List<GridCell> sameLevelList = GetSameLevelBallsBasedCell(cell);
        foreach (GridCell gc in sameLevelList)
        {
            List<GridCell> listParent = GetParentBallsBasedCell(gc);

            if (listParent.Count == 0)
            {
                listChild.Add(gc);
            }
        }

        return listChild;
    }

    private List<Ball> GetListBallsFromListCells(List<GridCell> listCell)
    {
        List<Ball> listBall = new List<Ball>();

        foreach (GridCell gc in listCell)
        {
            if (gc.Ball != null)
            {
                listBall.Add(gc.Ball);
            }
        }

        return listBall;
    }

    public int GetGridSizeX()
    {
        return _gridSizeX;
    }

    public int GetGridSizeY()
    {
        return _gridSizeY;
    }

    public float GetCellSizeY()
    {
        return _cellSizeY;
    }

    /// <summary>
    /// Largest ball row plus one; with no balls, 1.
    /// </summary>
    private int FindMaximumY()
    {
        int y = 0;
        foreach (Ball b in C_Ball.instance.ballList)
        {
            if(b.y > y) 
            {
                y = b.y;
            }
        }

        return y + 1;
    }
    /// <summary>
    /// Smallest ball row; 10000 when ballList is empty.
    /// </summary>
    private int FindMinimumY()
    {
        int y = 10000;
        foreach (Ball b in C_Ball.instance.ballList)
        {
            if (b.y < y)
            {
                y = b.y;
            }
        }

        return y;
    }

}

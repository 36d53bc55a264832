/*
 * Runs the ball field: it fills grid cells with pooled balls, explodes matched groups and special
 * balls, drops balls that lose support, and then lowers the grid while adding new balls. Every
 * ball lives both in ballList and in a C_Grid cell, and AssignBallToGrid and RemoveBallFromGrid
 * keep the two in step. Explosion coroutines end by calling PushDown, unless they run as part of a
 * chain. PushDown runs RemoveAllUnHoldBall, then PushDownCoroutine, which adds balls, moves
 * PivotGrid down and, unless CheckDead ends the game, rebuilds edge flags and saves the grid.
 * explodeList, the rainbows images and pushDownCoroutine are shared between these coroutines.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using EZObjectPools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Ball : MonoBehaviour
{
    public static C_Ball instance;
    public Sprite[] items;
    public Transform PivotGrid, deadLine;
    public EZObjectPool ballPools, bombPools, lightPools, backgroundLightPools, verticalParticlePools;
    public List<Ball> ballList = new List<Ball>();
    /// <summary>
    /// Highlight images are indexed by a running counter k, one per ball in the group being shown,
    /// so this array needs at least as many entries as the largest highlighted group.
    /// </summary>
    public UnityEngine.UI.Image[] rainbows;

    private int numberOfInitRow;
    private int numberOfDiffColor;
    /// <summary>
    /// Filled by CollectRainbowExplodeList, possibly across several calls, without duplicates, then
    /// consumed and cleared by ExplodeRainbowBallCoroutine.
    /// </summary>
    private List<GridCell> explodeList = new List<GridCell>();
    private GameObject lightRenderer;
    /// <summary>
    /// Non-null while a push-down is running, so PushDown ignores repeated calls; it is reset at
    /// the end of PushDownCoroutine.
    /// </summary>
    private Coroutine pushDownCoroutine = null;
    /// <summary>
    /// Raised once before each MakeMoreBall call, which is twice per push-down; MakeMoreBall adds
    /// an item when this is a multiple of 8.
    /// </summary>
    public int countPushDown;

    /// <summary>
    /// Wait objects are cached and reused by the coroutines below instead of being allocated on
    /// each yield.
    /// </summary>
    WaitForSeconds waitSeconds = new WaitForSeconds(0.1f);
    WaitForSeconds waitSeconds2 = new WaitForSeconds(0.02f);

    WaitForSeconds splashWaitTime = new WaitForSeconds(0.2f);
    WaitForSeconds verticalWaitTime = new WaitForSeconds(0.4f);
    WaitForSeconds pushDownTime = new WaitForSeconds(0.7f);

    private void Awake()
    {
        instance = this;
    }

    public IEnumerator InitBalls(LevelProfile level)
    {
        numberOfInitRow = level.GetInitRow();
        numberOfDiffColor = level.GetNumColor();
        int countBall = 0;
        // Indexed as occupied[column][row], matching the x and y loops below.
        bool[][] occupied = new bool[level.GetInitGridColumn()][];

        for (int i = 0; i < level.GetInitGridColumn(); i++)
        {
            occupied[i] = new bool[level.GetInitGridRow()];
        }

        // With 20 grid rows and 6 starting rows, MaximumY is 20 / 2 + 6 = 16, and the pivot moves
        // down by 16 cell heights.
        C_Data.instance.MaximumY = (level.GetInitGridRow() / 2 + numberOfInitRow);
        PivotGrid.localPosition -= new Vector3(0, (level.GetInitGridRow() / 2 + numberOfInitRow) * C_Grid.instance.GetCellSizeY());

        // Fills numberOfInitRow rows, starting at the middle row index of the grid.
        for (int y = level.GetInitGridRow() / 2; y < (level.GetInitGridRow() / 2 + numberOfInitRow); y++)
        {
            // Column 0 and the last two columns are never filled at start.
            for (int x = 1; x < (level.GetInitGridColumn() - 2); x++)
            {

                if (C_Grid.instance.IsValidGridPosition(x, y) && Random.Range(0, 100) < 50 && !occupied[x][y])
                {
                    // Passing numberOfDiffColor + 1 gives colors 1 through numberOfDiffColor,
                    // because RandomBallColor's upper bound is exclusive.
                    Ball ball = InstantiateNewBall(RandomBallColor(numberOfDiffColor + 1), RandomItem());
                    ballList.Add(ball);
                    AssignBallToGrid(ball, x, y);
                    occupied[x][y] = true;
                    ball.FixPosition();
                    countBall++;
                }
            }
            // A row is kept only once more than 2 balls have been placed. Otherwise the coroutine
            // waits a frame and y-- repeats the same row. countBall keeps its value across retries
            // and occupied stops cells from being filled twice, so 1 ball on the first pass plus 2
            // on the retry gives 3 and moves on.
            if (countBall > 2)
                countBall = 0;
            else
            {
                yield return null;
                y--;
            }
        }

        // Edge flags must be set before RemoveAllUnHoldBall, which reads ball.edge to decide
        // whether anything is supported.
        CheckEdge();
        yield return StartCoroutine(RemoveAllUnHoldBall());

        foreach (Ball ball in ballList)
        {
            ball.CheckSelfTouchable();
            yield return waitSeconds2;
        }
        C_Grid.instance.SaveGrid();
        C_Data.instance.InGame = true;

        if (C_Data.instance.Tutorial)
        {
            UI_Game.instance.ActiveTutorialUI();
            List<GridCell> topRow = C_Grid.instance.GetListTopOne();
            // Scans the top row from its last cell down to index 1, and puts the finger on the
            // first ball it finds; index 0 is not visited.
            for (int j = topRow.Count - 1; j > 0; j--)
            {
                if (topRow[j].Ball != null)
                {
                    UI_Game.instance.tutorialFinger.SetActive(true);
                    UI_Game.instance.tutorialFinger.transform.parent = topRow[j].Ball.gameObject.transform;

                    UI_Game.instance.tutorialFinger.transform.localPosition = new Vector3(0.84f,0.96f,1);
                    // SetLoops(-1) repeats the finger movement with no end until the tween is
                    // stopped elsewhere.
                    UI_Game.instance.tutorialFinger.transform.DOLocalMove( new Vector2(1.81f, 1.94f), 2).SetLoops(-1);
             
                    break;
                }
            }
        }

        C_Game.instance.gameState = Enum.Game.Playing;
    }

    /// <summary>
    /// Restores a layout through C_Grid.LoadGrid instead of generating one; only the color count is
    /// read from the level here.
    /// </summary>
    public void LoadBalls(LevelProfile level)
    {
        numberOfDiffColor = level.GetNumColor();

        C_Grid.instance.LoadGrid();
        CheckEdge();
        foreach (Ball ball in ballList)
        {
            ball.CheckSelfTouchable();
        }

        C_Game.instance.gameState = Enum.Game.Playing;
    }


    /// <summary>
    /// Random.Range with ints excludes the upper bound, so num = 4 yields 1, 2 or 3 and never 0.
    /// </summary>
    Enum.BallColors RandomBallColor(int num)
    {
        return (Enum.BallColors)Random.Range(1, num);
    }

    Enum.Items RandomItem()
    {
        return Enum.Items.Normal;
    }

    /// <summary>
    /// rand is 0 to 99, so Rainbow and Splash each have a 50% chance.
    /// </summary>
    Enum.Items RandomItems()
    {
        int rand = Random.Range(0, 100);

        if (rand < 50)
        {
            return Enum.Items.Rainbow;
        }
        else if (rand < 100)
        {
            return Enum.Items.Splash;
        }
        else
        {
            return Enum.Items.Rainbow;
        }
    }

    /// <summary>
    /// Gives one uniformly chosen ball a random item; does nothing when there are no balls.
    /// </summary>
    public void SetRandomItem()
    {
        if (ballList.Count > 0)
        {
            int num = Random.Range(0, ballList.Count);
            ballList[num].SetItems(RandomItems());
        }
    }


    public Ball InstantiateNewBall(Enum.BallColors color, Enum.Items item)
    {
        GameObject ball;

        // The ball is parked far off at x = -1000 until AssignBallToGrid moves it into a cell;
        // null is returned when the pool has no free object.
        if (ballPools.TryGetNextObject(Vector3.zero, Quaternion.identity, out ball))
        {
            ball.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            ball.transform.localPosition = new Vector3(-1000, 0, 0);
            Ball newBall = ball.GetComponent<Ball>();
            newBall.SetBallColor(color);
            newBall.SetItems(item);

            return newBall;
        }

        return null;
    }

    /// <summary>
    /// Snaps the bullet to the cell nearest its position, searched from gridCellClue, and registers
    /// it there in every case. Returns false only when that cell is the one the bullet already held
    /// and checkWall is false.
    /// </summary>
    public bool AssignBulletToGrid(Ball bullet, GridCell gridCellClue)
    {
        bullet.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        GridCell gridPosition = C_Grid.instance.FindNearestGridCell(gridCellClue, bullet.transform.localPosition);

        if (bullet.GetGridPosition() == gridPosition && !bullet.checkWall)
        {
            AssignBallToGrid(bullet, gridPosition.X, gridPosition.Y);
            return false;
        }
        else
        {
            AssignBallToGrid(bullet, gridPosition.X, gridPosition.Y);
            return true;
        }
    }

    public void AssignBallToGrid(Ball ball, int x, int y)
    {

        // The grid registers the ball first, and the cell it returns then supplies the ball's
        // position.
        GridCell gridCell = C_Grid.instance.RegisterBall(x, y, ball);
        ball.x = x;
        ball.y = y;
        ball.SetGridPosition(gridCell);
        ball.transform.localPosition = ball.GetGridPosition().Position;
        ball.name = "Ball_" + x.ToString() + y.ToString();
    }


    public IEnumerator ExplodeSameColorBall(Ball ball)
    {
        // PushDown runs after the match coroutine finishes, even if no group was large enough to
        // explode.
        yield return StartCoroutine(CheckAndExplodeSameColorBall(ball));
        PushDown();
    }

    public bool CollectRainbowExplodeList(Ball ball)
    {
        List<GridCell> listSameColors = C_Grid.instance.GetListNeighborsSameColorRecursive(ball);

        // A match needs the grid to report at least two same-colored connected cells.
        bool hasMatch = listSameColors.Count >= 2;
        if (hasMatch)
        {
            foreach (GridCell cell in listSameColors)
            {
                if (!explodeList.Contains(cell))
                    explodeList.Add(cell);
            }
        }

        return hasMatch;
    }

    public IEnumerator ExplodeRainbowBall(Ball ball)
    {
        yield return StartCoroutine(ExplodeRainbowBallCoroutine(ball));
        PushDown();
    }

    public IEnumerator ExplodeRainbowBallCoroutine(Ball ball)
    {
        // The rainbow ball's own cell goes first, so it is highlighted and exploded with the
        // collected cells.
        explodeList.Insert(0, ball.GetGridPosition());
        int noBallsSameColor = explodeList.Count;
        // Highlighting takes about 0.3 s in total: with 6 entries, each step waits 0.05 s.
        float time = 0.3f / noBallsSameColor;

        int k = 0;
        foreach (GridCell item in explodeList)
        {
            // Empty cells are skipped so that k only counts highlighted balls; the second loop
            // walks the same list in the same order, so each rainbows[k] it clears is the one that
            // was set.
            if (item.Ball != null)
            {
                rainbows[k].transform.position = item.Ball.transform.position;
                rainbows[k].DOFillAmount(1, 0.1f);
                k++;
                yield return new WaitForSeconds(time);
            }
        }

        yield return waitSeconds;

        k = 0;
        foreach (GridCell cell in explodeList)
        {
            if (cell.Ball != null)
            {
                rainbows[k].fillAmount = 0;
                k++;
                cell.Ball.StartCoroutine(cell.Ball.EffectExplodeBall());
                RemoveBallFromGrid(cell);
            }
        }
        // The score grows by every entry in the list, including any whose ball had already gone.
        C_Data.instance.Score += noBallsSameColor;
        explodeList.Clear();
    }



    /// <summary>
    /// Splash and Vertical balls are passed chain = true, so they do not push down themselves; the
    /// caller handles PushDown. The score is added after the 0.1 s wait.
    /// </summary>
    public IEnumerator ExplodeOneBall(Ball ball)
    {
        if (ball.GetItems() == Enum.Items.Splash)
        {
            ball.StartCoroutine(ExplodeSplash(ball, true));
        }
        else if (ball.GetItems() == Enum.Items.Vertical)
        {
            ball.StartCoroutine(ExplodeVertical(ball, true));
        }
        else
        {
            ball.StartCoroutine(ball.EffectExplodeBall());
            RemoveBallFromGrid(ball.GetGridPosition());
        }

        yield return new WaitForSeconds(0.1f);
        C_Data.instance.Score += 1;
    }

    public IEnumerator ExplodeSplash(Ball ball, bool chain = false)
    {
        GridCell gc = ball.GetGridPosition();
        // The splash ball's own cell is added to its neighbors so it is lit and exploded with
        // them.
        List<GridCell> listNeighbor = C_Grid.instance.GetNeighborCells(gc.X, gc.Y);
        Ball chainBall = null;
        listNeighbor.Add(gc);

        foreach (GridCell cell in listNeighbor)
        {
            // A light particle is drawn from the splash ball to each occupied cell while the pool
            // has free objects.
            if (cell.Ball != null && lightPools.TryGetNextObject(ball.transform.position, Quaternion.identity, out lightRenderer))
            {
                lightRenderer.GetComponent<LightParticle>().SetPosition(ball.transform.position, cell.Ball.transform.position);
            }
        }

        yield return splashWaitTime;

        int count = 0;
        foreach (GridCell cell in listNeighbor)
        {
            if (cell.Ball != null)
            {
                // Another Splash ball, or any Vertical ball, is not exploded here but kept for a
                // chain, and only the last one found is kept. The starting ball is Splash but is
                // its own cell, so it explodes normally.
                if (cell.Ball.GetItems() == Enum.Items.Splash && cell != gc)
                {
                    chainBall = cell.Ball;
                }
                else if (cell.Ball.GetItems() == Enum.Items.Vertical)
                {
                    chainBall = cell.Ball;
                }
                else
                {
                    cell.Ball.StartCoroutine(cell.Ball.EffectExplodeBall());
                    count++;
                    RemoveBallFromGrid(cell);
                }
            }
        }

        // The wait grows with the number of balls exploded: 4 balls give 0.5 s.
        yield return new WaitForSeconds(0.1f * count + 0.1f);

        // The chained ball runs its own explosion with chain = true, and this coroutine waits a
        // fixed time instead of waiting for it to finish.
        if (chainBall != null)
        {
            if (chainBall.GetItems() == Enum.Items.Splash)
            {
                chainBall.StartCoroutine(ExplodeSplash(chainBall, true));
                yield return splashWaitTime;
            }
            else if (chainBall.GetItems() == Enum.Items.Vertical)
            {
                chainBall.StartCoroutine(ExplodeVertical(chainBall, true));
                yield return verticalWaitTime;
            }
        }
        // Only the outermost call of a chain pushes down.
        if (!chain)
        {
            PushDown();
        }
    }

    public IEnumerator ExplodeVertical(Ball ball, bool chain = false)
    {
        // Every ball that the grid reports at the same height as this one gets the explode effect.
        List<Ball> rowBalls = C_Grid.instance.GetListSameHeightBallList(ball, false);
        foreach (Ball rowBall in rowBalls)
        {
            rowBall.StartCoroutine(rowBall.EffectExplodeBall());
        }
        yield return verticalWaitTime;
        if (!chain)
        {
            PushDown();
        }
    }

    public List<GridCell> GetExplodedColorBall(Ball bullet)
    {
        return C_Grid.instance.GetListNeighborsSameColorRecursive(bullet);
    }

    public IEnumerator CheckAndExplodeSameColorBall(Ball bullet)
    {
        List<GridCell> listSameColors = C_Grid.instance.GetListNeighborsSameColorRecursive(bullet);
        bool isExploded = listSameColors.Count >= 2;
        if (isExploded)
        {
            // The bullet's cell is added in front, so a bullet plus two matching cells explodes
            // three balls.
            listSameColors.Insert(0, bullet.GetGridPosition());
            int noBallsSameColor = listSameColors.Count;
            float time = 0.3f / noBallsSameColor;

            int k = 0;
            // With includeRainbowBall set, all balls are highlighted first and then exploded
            // together. Without it, they explode one per step of 0.3 s divided by the group size.
            // The flag is reset only when a match exploded.
            if (C_Grid.instance.includeRainbowBall)
            {
                foreach (GridCell cell in listSameColors)
                {
                    if (cell.Ball != null)
                    {
                        rainbows[k].transform.position = cell.Ball.transform.position;
                        rainbows[k].DOFillAmount(1, 0.1f);
                        k++;
                        yield return new WaitForSeconds(time);
                    }
                }

                yield return waitSeconds;
            }

            k = 0;
            foreach (GridCell cell in listSameColors)
            {
                if (cell.Ball != null)
                {
                    cell.Ball.StartCoroutine(cell.Ball.EffectExplodeBall());
                    RemoveBallFromGrid(cell);
                    rainbows[k].fillAmount = 0;
                    k++;

                    if(!C_Grid.instance.includeRainbowBall)
                    yield return new WaitForSeconds(time);

                }
            }
            C_Grid.instance.includeRainbowBall = false;
            C_Data.instance.Score += noBallsSameColor;
        }
    }

    private void RemoveBallFromGrid(GridCell cell)
    {
        C_Grid.instance.RemoveBallFromGridCell(cell);
    }


    /// <summary>
    /// Needs CheckEdge to have run, since support is judged from ball.edge.
    /// </summary>
    IEnumerator RemoveAllUnHoldBall()
    {
        int checkCount = 0;
        foreach (Ball ball in ballList)
        {
            if (ball.edge)
            {
                checkCount++;
            }
        }

        // 맨 아랫줄이 없는 경우
        if (checkCount == 0)
        {
            List<Ball> fallingBalls = new List<Ball>();
            fallingBalls.AddRange(ballList);
            foreach (Ball ball in fallingBalls)
            {
                ball.StartCoroutine(ball.EffectFallingBall());
            }
        }
        else
        {
            // The grid fills aliveBallList with the balls it still counts as held; every other
            // ball in ballList falls, one every 0.02 s, and the list is cleared afterward for the
            // next check.
            C_Grid.instance.GetListUnHoldBallsAndUnHoldFromGridRecursive();
            List<Ball> removeBallList = new List<Ball>();
            foreach (Ball ball in ballList)
            {
                if (!C_Grid.instance.aliveBallList.Contains(ball))
                {
                    removeBallList.Add(ball);
                }
            }

            foreach (Ball ball in removeBallList)
            {
                StartCoroutine(ball.EffectFallingBall());
                yield return waitSeconds2;
            }
            C_Grid.instance.aliveBallList.Clear();
        }
    }

    /// <summary>
    /// Returns true when at least one ball other than the given one is not held in the grid's
    /// current state. It only counts balls; nothing is dropped.
    /// </summary>
    public bool CheckUnHoldBall(Ball ball)
    {
        int count = 0;
        C_Grid.instance.GetListUnHoldBallsAndUnHoldFromGridRecursive();
        foreach (Ball other in ballList)
        {
            if (!C_Grid.instance.aliveBallList.Contains(other) && (other != ball))
            {
                count++;
            }
        }
        C_Grid.instance.aliveBallList.Clear();

        if (count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public void PushDown()
    {
        if (pushDownCoroutine == null)
        {
            pushDownCoroutine = StartCoroutine(PushDownCoroutines());
        }
    }

    IEnumerator PushDownCoroutines()
    {
        yield return StartCoroutine(RemoveAllUnHoldBall());
        StartCoroutine(PushDownCoroutine());
        // 0.85 s matches the 0.7 s wait plus the 0.15 s move in PushDownCoroutine; Defense then
        // restores Playing unless the game has ended.
        Invoke("Defense",0.85f);
    }

    IEnumerator PushDownCoroutine()
    {
        yield return pushDownTime;

        float heightUp = C_Grid.instance.GetCellSizeY();
        // countPushDown starts at 0 and rises by 2 per push, so a push reaches 8, 16 and so on
        // every fourth time, and the second of that push's MakeMoreBall calls adds an item.
        countPushDown++;
        MakeMoreBall();
        countPushDown++;
        MakeMoreBall();

        // The grid moves down two cell heights over 0.15 s. The death check, edge and touch
        // refresh, and grid save all wait for that move to end.
        PivotGrid.transform.DOLocalMoveY(PivotGrid.localPosition.y - heightUp * 2, 0.15f).OnComplete(() =>
        {
            if (!CheckDead())
            {
                CheckEdge();
                foreach (Ball item in instance.ballList)
                {
                    item.CheckSelfTouchable();
                }
                C_Grid.instance.SaveGrid();
                C_Game.instance.gameState = Enum.Game.Playing;
            }
        });
        // Cleared as soon as the move starts, so a new PushDown can begin before the move
        // finishes.
        pushDownCoroutine = null;
    }

    void Defense()
    {
        if (C_Game.instance.gameState != Enum.Game.GameOver)
            C_Game.instance.gameState = Enum.Game.Playing;
    }
    // 밀어서 내려갔을 때 빈곳 채우기
    private void MakeMoreBall()
    {
        List<GridCell> listBottom = C_Grid.instance.GetListBottom();
        List<Ball> newBalls = new List<Ball>();
        // Row parity of the bottom cells decides which two cells in row Y-1 count as neighbors:
        // X-1 and X on even rows, X+1 and X on odd rows.
        bool evenRow = listBottom[0].Y % 2 == 0;
        int count = 0;
        bool addItem = false;

        if (countPushDown % 8 == 0)
        {
            addItem = true;
        }

        foreach (GridCell bottom in listBottom)
        {
            if (evenRow)
            {
                // A bottom cell gets a ball when exactly one of its two neighbors is occupied: at
                // least one, but not both. On an even row with X = 3, an occupied (2, Y-1) and an
                // empty (3, Y-1) give a new ball.
                if (C_Grid.instance.IsOccupiedBall(bottom.X - 1, bottom.Y - 1) || C_Grid.instance.IsOccupiedBall(bottom.X, bottom.Y - 1))
                {
                    if (!C_Grid.instance.IsOccupiedBall(bottom.X - 1, bottom.Y - 1) || !C_Grid.instance.IsOccupiedBall(bottom.X, bottom.Y - 1))
                    {
                        newBalls.Add(MakeBall(bottom.X, bottom.Y));
                        count++;
                    }
                }
            }
            else
            {
                if (C_Grid.instance.IsOccupiedBall(bottom.X + 1, bottom.Y - 1) || C_Grid.instance.IsOccupiedBall(bottom.X, bottom.Y - 1))
                {
                    if (!C_Grid.instance.IsOccupiedBall(bottom.X + 1, bottom.Y - 1) || !C_Grid.instance.IsOccupiedBall(bottom.X, bottom.Y - 1))
                    {
                        newBalls.Add(MakeBall(bottom.X, bottom.Y));
                        count++;
                    }
                }
            }
        }

        // When fewer than 4 balls were added, random empty bottom cells are filled until the count
        // reaches 4.
        if (count < 4)
        {
            int safe = 0;
            while (true)
            {
                int rand = Random.Range(0, listBottom.Count);

                if (listBottom[rand].Ball == null)
                {
                    newBalls.Add(MakeBall(listBottom[rand].X, listBottom[rand].Y));
                    count++;
                    safe++;

                    if (count >= 4)
                        break;
                }

                if (safe > 100)
                    break;
            }
        }

        // On item pushes, one of the balls just added is chosen at random to get a Rainbow or
        // Splash item.
        int ran = Random.Range(0, newBalls.Count);
        if (addItem)
        {
            newBalls[ran].SetItems(RandomItems());
        }
    }

    Ball MakeBall(int x, int y)
    {
        Ball ball = InstantiateNewBall(RandomBallColor(numberOfDiffColor  + 1), RandomItem());
        ballList.Add(ball);
        AssignBallToGrid(ball, x, y);
        ball.FixPosition();

        return ball;
    }

    bool CheckDead()
    {
        // Item balls in the row returned for FindHighestBallPosition(true) explode once they reach
        // the dead line.
        Ball highestBall = C_Grid.instance.FindHighestBallPosition(true);
        List<Ball> rowBalls = C_Grid.instance.GetListSameHeightBallList(highestBall, true);
        foreach (Ball ball in rowBalls)
        {
            if (ball.GetItems() != Enum.Items.Normal)
            {
                if (deadLine.position.y >= ball.transform.position.y)
                {
                    ball.StartCoroutine(ball.EffectExplodeBall());
                }
            }
        }
        highestBall = C_Grid.instance.FindHighestBallPosition(false);
        if (highestBall != null)
        {
            // A ball at or below the dead line's y ends the game. If it is more than 2 units
            // above, a gap of up to 4 turns the warning on and a larger gap turns it off. With the
            // line at 0, a ball at 3 warns, one at 5 clears the warning, and one at 1.5 changes
            // neither.
            if (deadLine.position.y >= highestBall.transform.position.y)
            {
                C_Sound.instance.PlayGameEnd();
                C_Game.instance.GameOver();
                return true;
            }
            else if (deadLine.position.y + 2 < highestBall.transform.position.y)
            {
                // 3칸 아래일때 사망경고 아웃라인
                if (deadLine.position.y + 4 >= highestBall.transform.position.y)
                {
                    UI_Game.instance.DeadLineWarning();

                }
                else
                {
                    UI_Game.instance.DeadLineNotWarning();
                }
            }
        }
        return false;
    }

    public void ReGameBallRemove()
    {
        // Active balls in the top cells start their explode effect, and then every ball's
        // touchability is refreshed.
        List<GridCell> topCells = C_Grid.instance.GetListTop();
        foreach (GridCell c in topCells)
        {
            if (c.Ball != null)
            {
                if (c.Ball.gameObject.activeSelf)
                {
                    c.Ball.StartCoroutine(c.Ball.EffectExplodeBall());
                }
            }
        }
        foreach (Ball ball in ballList)
        {
            ball.CheckSelfTouchable();
        }
    }

    /// <summary>
    /// Clears every edge flag and then sets it only on balls in the grid's bottom-edge cells.
    /// </summary>
    public void CheckEdge()
    {
        List<GridCell> bottomEdge = C_Grid.instance.GetListBottomEdge();
        foreach (Ball ball in ballList)
            ball.edge = false;
        for (int i = 0; i < bottomEdge.Count; i++)
        {
            Ball ball = bottomEdge[i].Ball;
            if (ball != null)
                ball.edge = true;
        }
    }
}

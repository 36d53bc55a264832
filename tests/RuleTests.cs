/*
 * Each test checks one rule on a board built through GameTest, by reading grid queries, bubble
 * flags or counters directly, with no full play of a job. Cells reduces grid results to sorted (X,
 * Y) pairs so that they can be compared with fixed arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the hex grid, the colour search, touchability, the touch, the grid's growth, the achievements.</summary>
public class RuleTests : GameTest
{
    static IEnumerable<(int, int)> Cells(IEnumerable<GridCell> cells) => cells.Select(c => (c.X, c.Y)).OrderBy(c => c);

    [Fact]
    public void HexNeighboursAndValidCellsDifferOnEvenAndOddRows()
    {
        Resume(TopRowAnd());
        C_Grid grid = C_Grid.instance;
        // On even row 10 a cell has six neighbours, from (x-1, y-1) to (x+1, y).
        Assert.Equal(new[] { (2, 9), (2, 10), (2, 11), (3, 9), (3, 11), (4, 10) }, Cells(grid.GetNeighborCells(3, 10)));
        // Odd row 11 lists only five, because (7,11) lies outside the odd row, which ends at x 6.
        Assert.Equal(new[] { (5, 11), (6, 10), (6, 12), (7, 10), (7, 12) }, Cells(grid.GetNeighborCells(6, 11)));
        Assert.Equal(new[] { (0, 1), (1, 0) }, Cells(grid.GetNeighborCells(0, 0)));
        Assert.True(grid.IsValidGridPosition(7, 10));
        Assert.False(grid.IsValidGridPosition(7, 11));
        Assert.False(grid.IsValidGridPosition(8, 10));
        // At the current grid size, row 20 is outside the grid.
        Assert.False(grid.IsValidGridPosition(0, 20));
    }

    [Fact]
    public void SameColourSearchGoesThroughARainbowAndSkipsSplashBubbles()
    {
        Resume(TopRowAnd((3, 13, Red, Normal), (2, 13, Red, Splash), (4, 13, White, Rainbow), (5, 13, Red, Normal), (6, 13, Blue, Normal)));
        Assert.False(C_Grid.instance.includeRainbowBall);
        // The search from the red at (3,13) passes through the rainbow at (4,13) to reach the red
        // at (5,13). It skips the red splash at (2,13), never reaches the blue, and leaves out the
        // start bubble itself.
        Assert.Equal(new[] { (4, 13), (5, 13) }, Cells(C_Grid.instance.GetListNeighborsSameColorRecursive(BallAt(3, 13))));
        Assert.True(C_Grid.instance.includeRainbowBall);
    }

    [Fact]
    public void ABubbleIsTouchableOnlyWithTwoEmptyNeighboursSideBySideAndNothingHangingOnIt()
    {
        Resume(TopRowAnd((3, 13, Blue, Normal)));
        // (3,14) and (4,14) hold the blue below them, so they cannot be touched; (5,14) holds
        // nothing.
        Assert.False(BallAt(3, 14).Touchable);
        Assert.False(BallAt(4, 14).Touchable);
        Assert.True(BallAt(5, 14).Touchable);
        Assert.True(BallAt(3, 13).Touchable);

        Resume(TopRowAnd((2, 13, Red, Normal), (3, 13, Red, Normal), (4, 13, Red, Normal), (3, 12, Red, Normal), (3, 11, Red, Normal)));
        // The red column 13 to 11 can be touched only at its bottom, (3,11), since each higher red
        // holds the one below it.
        Assert.False(BallAt(3, 13).Touchable);
        Assert.False(BallAt(3, 12).Touchable);
        Assert.True(BallAt(3, 11).Touchable);
        Assert.True(BallAt(3, 11).nonTouch.activeSelf == false && BallAt(3, 12).nonTouch.activeSelf);
    }

    [Fact]
    public void OnlyAReleaseOffATouchableBubbleInPlayShoots()
    {
        Resume(TopRowAnd((3, 13, Blue, Normal)));
        // Three tries must not shoot: a shot from the untouchable (3,14), a drag of only 0.3 and a
        // shot made while paused.
        Shoot(3, 14, 0, -1);
        Play.Drag(PositionOf(3, 13), PositionOf(3, 13) + new Vector2(0.3f, 0));
        Play.Run("tap Pause");
        Shoot(3, 13, 0, -1);
        Play.Run("tap Resume");
        Assert.Equal(0, (int)C_Data.instance.ShootBubble);
        Assert.True(Occupied(3, 13) && Occupied(3, 14));
        Assert.False(Active("ObstacleLine"));

        Shoot(3, 13, 0, -1);
        Assert.Equal(1, (int)C_Data.instance.ShootBubble);
        Assert.False(Occupied(3, 13));
    }

    [Fact]
    public void TheGridGrowsPastItsRowsOnLoadAndOnPush()
    {
        var top = Enumerable.Range(0, 8).Select(x => (x, 38, new[] { 1, 3, 4, 5 }[x % 4], 0));
        // The pivot puts row 38 at the top: 8.97 - 0.63 - 1.26 × 38 = -39.54, where 1.26 is the
        // row step seen in the push-down tests.
        Resume(top.Append((0, 37, Red, Normal)).ToArray(), 8.97f - 0.63f - 1.26f * 38, ("MoreSizeCount", 2), ("MaximumY", 39));
        Assert.Equal(9, C_Ball.instance.ballList.Count);
        Shoot(0, 37, 0, -1);
        // The push grows the grid again, so MoreSizeCount goes from 2 to 3, the grid reaches 60
        // rows, and rows up to 40 are filled, with MaximumY now 41.
        Assert.Equal(3, (int)C_Data.instance.MoreSizeCount);
        Assert.Equal(60, C_Grid.instance.GetGridSizeY());
        Assert.Contains(C_Ball.instance.ballList, b => b.y == 40);
        Assert.Equal(41, (int)C_Data.instance.MaximumY);
    }

    [Fact]
    public void ScoreAndShotAchievementsAreReportedAtTheirThresholds()
    {
        Start();
        C_Data data = C_Data.instance;
        data.BestScore = 99;
        data.ShootBubble = 29;
        Assert.Empty(Social.achievements);
        // The jump from 99 to 1200 is expected to report only the 1000 achievement. A later rise
        // to 1300 reports 500 but still not 300.
        data.BestScore = 1200;
        Assert.Equal(new[] { "bubbloo_score1000" }, Social.achievements.Keys);
        data.BestScore = 1300;
        Assert.Contains("bubbloo_score500", Social.achievements.Keys);
        Assert.DoesNotContain("bubbloo_score300", Social.achievements.Keys);

        // Each shot count is assigned in turn, so each threshold it passes is reported, and the
        // last value, 100, is saved.
        foreach (int shots in new[] { 30, 31, 50, 100 }) data.ShootBubble = shots;
        Assert.Contains("bubbloo_shootBubble30", Social.achievements.Keys);
        Assert.Contains("bubbloo_shootBubble50", Social.achievements.Keys);
        Assert.Contains("bubbloo_shootBubble100", Social.achievements.Keys);
        Assert.Equal(100, PlayerPrefs.GetInt("ShootBubble"));
    }
}

using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, reads what the stand-ins printed, and ends with no script exception.</summary>
public abstract class GameTest : IDisposable
{
    const float Pivot = -9.3f;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string prefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        File.WriteAllText(prefsFile, "{}");
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
        Assert.Equal(0, Engine.Errors);
    }

    protected string Printed => output.ToString();
    protected void ClearPrinted() => output.GetStringBuilder().Clear();

    protected void Start(int seed = 1) => Play.Start(seed, prefsFile);

    protected void NewGame(int seed = 1)
    {
        Start(seed);
        Play.Tap(Play.Find("LobbyBall").transform.position);
        Play.Wait(4);
    }

    /// <summary>Writes prefs as the game would have saved them, then starts.</summary>
    protected void StartWith(params (string key, object value)[] prefs)
    {
        Engine.Reset();
        PlayerPrefs.UseFile(prefsFile);
        foreach ((string key, object value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        Start();
    }

    /// <summary>A saved game with these bubbles (top row 14 at y 8.97) resumed from the start.</summary>
    protected void Resume((int x, int y, int color, int item)[] balls, float pivotY = Pivot, params (string, object)[] more)
    {
        string map = JsonHelper.ToJson(balls.Select(b => new SaveData { x = b.x, y = b.y, color = b.color, item = b.item }).ToArray());
        StartWith(new (string, object)[] { ("NewVersion", 0), ("InGame", 1), ("MaximumY", 15), ("PivotX", -5.6f), ("PivotY", pivotY), ("Map", map) }.Concat(more).ToArray());
        Play.Wait(2);
    }

    /// <summary>Row 14 full, colours cycling so no two neighbours share one, plus the given bubbles.</summary>
    protected static (int, int, int, int)[] TopRowAnd(params (int, int, int, int)[] balls) =>
        Enumerable.Range(0, 8).Select(x => (x, 14, new[] { 1, 3, 4, 5 }[x % 4], 0)).Concat(balls).ToArray();

    protected const int White = 1, Red = 2, Blue = 3, Normal = 0, Rainbow = 1, Splash = 2, Super = 3, Vertical = 4;

    protected static Ball BallAt(int x, int y) => C_Ball.instance.ballList.FirstOrDefault(b => b.x == x && b.y == y && b.gameObject.activeInHierarchy);

    protected static bool Occupied(int x, int y) => C_Grid.instance.IsOccupiedBall(x, y);

    protected static Vector2 PositionOf(int x, int y) => C_Ball.instance.PivotGrid.position + C_Grid.instance.TransformGridToVectorPosition(x, y);

    /// <summary>Pulls the bubble at a cell and flings it in a direction, then lets the shot play out.</summary>
    protected static void Shoot(int x, int y, float dx, float dy, float seconds = 3)
    {
        Vector2 from = PositionOf(x, y);
        Play.Drag(from, from + new Vector2(dx, dy) * 3);
        Play.Wait(seconds);
    }

    protected static bool Active(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
}

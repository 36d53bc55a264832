/*
 * Each test builds a game state through the inherited GameTest helpers, either by starting from
 * saved prefs, by opening a new game or by resuming a hand-built board of (x, y, colour, item)
 * cells. It then drives play with taps, keys, drags, waits and shots. Results are read back from
 * the controller singletons, the active UI objects, PlayerPrefs, the Social score and achievement
 * tables and the Printed log of sounds, ads and links. Printed is cleared before a second phase so
 * that phase's checks see only its own output. Resume and NearTheDeadLine rebuild the board, so
 * one test can play several boards in turn.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, played from the start.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartUpLoadsTheScenesAndInitsTheServices()
    {
        Start();
        // Carriage returns are stripped so that the two scene lines match as one "\n"-joined block
        // whatever line ending the log uses.
        Assert.Contains("[scene] 00. Splash\n[scene] 01. Load", Printed.Replace("\r", ""));
        Assert.Contains("[scene] 02. Game", Printed);
        Assert.Contains("[ads] init", Printed);
        Assert.True(UM_InAppPurchaseManager.Client.IsConnected);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(60, Application.targetFrameRate);
        // Logging is expected to be switched off once startup finishes.
        Assert.False(Debug.logger.logEnabled);
        Assert.Equal(Enum.Scene.Game, C_Scene.instance.currentScene);
        Assert.NotNull(UI_Game.instance);
    }

    [Fact]
    public void LobbyShowsBestScoreOneTextBubbleAndCountsTheVisit()
    {
        // BestScore is seeded before start so the lobby label can be checked against a known
        // value.
        StartWith(("BestScore", 42));
        Assert.Equal(Enum.Game.Lobby, C_Game.instance.gameState);
        Assert.True(Active("LobbyUI"));
        Assert.Equal("42", Play.Find("LobbyBestScore").GetComponent<TMPro.TextMeshPro>().text);
        Assert.Single(UI_Game.instance.lobbyUiObject.textBubbles, b => b.activeSelf);
        // The first lobby visit raises RateUsCount from nothing to 1;
        // RateUsAsksOnTheFourthVisitOnce relies on this count per start.
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsCount"));
        Assert.True(Active("NoAds"));
        Assert.Contains("[cross promotion] shown", Printed);

        // Only the second start's output should be checked, so the log of the first run is cleared
        // here.
        ClearPrinted();
        // With NoAds set, both the NoAds button and the cross promotion are expected to be gone.
        StartWith(("NoAds", 1));
        Assert.False(Active("NoAds"));
        Assert.DoesNotContain("[cross promotion]", Printed);
    }

    [Fact]
    public void NewGameHangsRowsOfBubblesAndShowsTheTutorial()
    {
        NewGame();
        Assert.False(Active("LobbyUI"));
        Assert.True(Active("GameUI"));
        Assert.True(Active("DeadLine"));
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);
        Assert.True(C_Data.instance.InGame);
        var balls = C_Ball.instance.ballList;
        // A fresh board is expected to hang several rows, so more than ten bubbles; the exact
        // count is not fixed.
        Assert.True(balls.Count > 10);
        Assert.All(balls, b => Assert.InRange((int)b.GetBallColor(), 1, 4));
        // The nonTouch overlay must be showing exactly when a bubble cannot be touched.
        Assert.All(balls, b => Assert.Equal(!b.Touchable, b.nonTouch.activeSelf));
        Assert.Contains(balls, b => b.Touchable);
        Assert.True(Active("TutorialUI"));
        Assert.True(UI_Game.instance.tutorialFinger.activeInHierarchy);
    }

    [Fact]
    public void ShotBurstsThreeOfAColourDropsLooseBubblesAndPushesTheBoardDown()
    {
        // The board is the top row plus a red bubble to shoot, two reds at (5,13) and (6,13) and a
        // blue at (5,12) that hangs only from the red pair.
        Resume(TopRowAnd((0, 13, Red, Normal), (5, 13, Red, Normal), (6, 13, Red, Normal), (5, 12, Blue, Normal)));
        float pivotY = C_Ball.instance.PivotGrid.position.y;
        string savedMap = PlayerPrefs.GetString("Map");

        // Fired right from (0,13), the ball stops at (4,13) beside the reds, which makes three of
        // a colour.
        Shoot(0, 13, 1, 0);

        // Three reds burst and the blue they held falls loose, so the score is 3 + 1 = 4.
        Assert.Equal(3 + 1, (int)C_Data.instance.Score);
        Assert.False(Occupied(4, 13) || Occupied(5, 13) || Occupied(6, 13) || Occupied(5, 12));
        Assert.Equal(1, (int)C_Data.instance.ShootBubble);
        // Two push-downs are expected after the shot, each moving the pivot down one 1.26 row
        // step, so the total drop is 2.52.
        Assert.Equal(2, C_Ball.instance.countPushDown);
        Assert.Equal(pivotY - 2 * 1.26f, C_Ball.instance.PivotGrid.position.y, 3);
        // Rows above the old top appear once the board is pushed, so a bubble at y == 16 is
        // expected.
        Assert.Contains(C_Ball.instance.ballList, b => b.y == 16);
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);
        // The saved map must change after the shot, which shows the board is saved after each
        // move.
        Assert.NotEqual(savedMap, PlayerPrefs.GetString("Map"));
        Assert.Contains("[sound] colliderBall", Printed);
    }

    [Fact]
    public void StrayShotPushesDownAndAFlatBouncingShotIsSentDown()
    {
        Resume(TopRowAnd((0, 13, Red, Normal)));
        // A straight-down shot meets no bubble, yet the board still pushes down twice and the shot
        // ball leaves (0,13).
        Shoot(0, 13, 0, -1);
        Assert.Equal(2, C_Ball.instance.countPushDown);
        Assert.False(Occupied(0, 13));

        Resume(TopRowAnd((0, 13, Red, Normal)));
        // A nearly flat shot bounces between the walls; it is expected to be sent down and the
        // push-down count is still 2.
        Shoot(0, 13, 1, -0.02f, 5);
        // Splitting on the sound line gives one more part than there are matches, so more than 6
        // parts means at least six wall bounces.
        Assert.True(Printed.Split("[sound] crashWall").Length > 6);
        Assert.Equal(2, C_Ball.instance.countPushDown);
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);
    }

    [Fact]
    public void RainbowBubbleBurstsEachColourWithTwoNeighboursElsePushesDown()
    {
        // The rainbow bubble lands at (4,13), beside two reds in a row.
        Resume(TopRowAnd((0, 13, White, Rainbow), (5, 13, Red, Normal), (6, 13, Red, Normal)));
        Shoot(0, 13, 1, 0);
        // The two reds and the rainbow burst, 3 points, and the use-rainbow achievement is
        // reported at 100 percent.
        Assert.Equal(3, (int)C_Data.instance.Score);
        Assert.False(Occupied(4, 13) || Occupied(5, 13) || Occupied(6, 13));
        Assert.Contains("[sound] rainbowBall", Printed);
        Assert.Equal(100, Social.achievements["bubbloo_useRainbowBubble"]);

        ClearPrinted();
        // With a single red beside it there is no group of three, so nothing bursts and the board
        // pushes down instead.
        Resume(TopRowAnd((0, 13, White, Rainbow), (5, 13, Red, Normal)));
        Shoot(0, 13, 1, 0);
        Assert.Equal(0, (int)C_Data.instance.Score);
        Assert.True(Occupied(5, 13));
        Assert.Equal(2, C_Ball.instance.countPushDown);
        Assert.DoesNotContain("rainbowBall", Printed);
    }

    [Fact]
    public void SplashBubbleBurstsItsNeighboursAndChainsIntoASplashNeighbour()
    {
        Resume(TopRowAnd((0, 13, White, Splash), (5, 13, Red, Splash), (6, 13, Blue, Normal)));
        // The splash bubble stops at (4,13). On this odd row its neighbours are (3,13), (4,12),
        // (4,14), (5,12), (5,13) and (5,14), and the red splash at (5,13) is among them.
        Shoot(0, 13, 1, 0, 1.5f);
        Assert.False(Occupied(4, 13) || Occupied(4, 14) || Occupied(5, 14) || Occupied(5, 13));
        // The chained splash at (5,13) clears its own neighbours (6,14) and (6,13), the latter
        // holding the blue.
        Assert.False(Occupied(6, 14) || Occupied(6, 13));
        // (3,14) is not a neighbour of (4,13), so it is expected to survive.
        Assert.True(Occupied(3, 14));
        Assert.Contains("[sound] splashBall", Printed);
    }

    [Fact]
    public void VerticalBubbleBurstsItsWholeRowWithTheLineEffect()
    {
        Resume(TopRowAnd((0, 13, White, Vertical), (5, 13, Red, Normal), (6, 13, Blue, Normal)));
        Shoot(0, 13, 1, 0, 1);
        // The vertical bubble clears every bubble of row 13, its landing row, and leaves the top
        // row 14 untouched.
        Assert.DoesNotContain(C_Ball.instance.ballList, b => b.y == 13);
        Assert.True(Occupied(0, 14));
        // A single line effect is expected in the vertical particle pool for one burst.
        Assert.Equal(1, C_Ball.instance.verticalParticlePools.transform.childCount);
        Assert.Contains("[sound] verticalBall", Printed);
    }

    [Fact]
    public void SuperBubblePassesThroughBurstingWhatItTouchesThenPushesDown()
    {
        Resume(TopRowAnd((0, 13, White, Super), (5, 13, Red, Normal), (6, 13, Blue, Normal)));
        // The reference is taken before the shot so the same object can be checked after it has
        // moved.
        Ball super = BallAt(0, 13);
        Shoot(0, 13, 1, 0, 1);
        // Once fired, the super bubble's collider is a trigger, so it passes through the bubbles
        // it touches.
        Assert.True(super.GetComponent<CircleCollider2D>().isTrigger);
        // Each bubble the super ball touches, the red and the blue, scores 1, for 2.
        Assert.Equal(2, (int)C_Data.instance.Score);
        Assert.False(Occupied(5, 13) || Occupied(6, 13));
        // The push-down comes only after a delay: none right after the shot, two after waiting 1.5
        // seconds.
        Assert.Equal(0, C_Ball.instance.countPushDown);
        Play.Wait(1.5f);
        Assert.Equal(2, C_Ball.instance.countPushDown);
        Assert.DoesNotContain(C_Ball.instance.ballList, b => b.GetItems() == Enum.Items.Super);
        Assert.Equal(100, Social.achievements["bubbloo_useSuperBubble"]);
    }

    /// <summary>A column hangs from row 14 down to row 7, 0.05 above the line's reach; two stray shots push it past the line.</summary>
    void NearTheDeadLine(params (string, object)[] more)
    {
        // Range(7, 7) yields rows 7 through 13, one blue each in column 3.
        var column = Enumerable.Range(7, 7).Select(y => (3, y, Blue, Normal));
        // -9.5 is the pivot height that leaves the column just above the line, and extra prefs are
        // passed on unchanged.
        Resume(TopRowAnd(column.Concat(new[] { (6, 13, Red, Normal), (0, 13, Red, Normal) }).ToArray()), -9.5f, more);
    }

    [Fact]
    public void DeadLineWarnsThenGameOverOffersOneMore()
    {
        NearTheDeadLine();
        // The first stray shot pushes the column into the warning zone. The warning shows, but
        // play goes on.
        Shoot(6, 13, 0, -1);
        Assert.True(UI_Game.instance.warningRenderer.color.a > 0);
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);

        Assert.False(Active("OnemoreUI"));

        // The second push carries the column past the line. With OneMore unused, the game ends and
        // offers one more try.
        Shoot(0, 13, 0, -1);
        Assert.True(Active("OnemoreUI"));
        Assert.Equal(Enum.Game.GameOver, C_Game.instance.gameState);
        Assert.False(C_Data.instance.InGame);
        Assert.Contains("[sound] gameEnd", Printed);
    }

    [Fact]
    public void OneMoreYesBurstsTheNearestRowsAndPlayGoesOn()
    {
        NearTheDeadLine();
        Shoot(6, 13, 0, -1);
        Shoot(0, 13, 0, -1);
        Play.Wait(1);
        // Choosing yes plays a rewarded video, and then clears every bubble below row 15, so only
        // the top rows remain.
        Play.Run("tap OneMoreYes");
        Play.Wait(1);
        Assert.Contains("[ads] rewarded video", Printed);
        Assert.False(Active("OnemoreUI"));
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);
        // The OneMore flag stays set afterwards, which marks the extra try as spent.
        Assert.True(C_Data.instance.OneMore);
        Assert.DoesNotContain(C_Ball.instance.ballList, b => b.y < 15);
        Assert.Contains(C_Ball.instance.ballList, b => b.Touchable);
    }

    [Fact]
    public void GameOverScreenShowsANewBestAndReportsIt()
    {
        // A score of 120 against a best of 90 must show a new best, store 120 and report the
        // score-100 achievement.
        NearTheDeadLine(("Score", 120), ("BestScore", 90));
        Shoot(6, 13, 0, -1);
        Shoot(0, 13, 0, -1);
        Play.Wait(1);
        Play.Run("tap OneMoreNo");
        Play.Wait(1);
        Assert.True(Active("GameOverUI"));
        Assert.True(Active("NewScore"));
        Assert.Equal("120", Play.Find("GameOverScore").GetComponent<TextMesh>().text);
        Assert.Equal("120", Play.Find("GameOverBestScore").GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(120, Social.scores["bubbloo_bestScore"]);
        Assert.Equal(100, Social.achievements["bubbloo_score100"]);
        Assert.Contains("[ads] interstitial", Printed);
        Assert.Contains("[sound] newScore", Printed);

        // Leaving for home from the game-over screen resets the score to 0.
        Play.Run("tap GameOverHome");
        Play.Wait(1);
        Assert.Equal(Enum.Game.Lobby, C_Game.instance.gameState);
        Assert.Equal(0, (int)C_Data.instance.Score);
    }

    [Fact]
    public void PauseStopsTimeAndResumesOrGoesHome()
    {
        NewGame();
        Play.Run("tap TutorialBackground");
        Play.Run("tap Pause");
        // Pausing sets the time scale to 0, and the touch state switches to pause.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Enum.Touch.pause, C_Touch.instance.touchState);
        Play.Wait(1);
        // After a second the pause popup is expected to have settled at y 0.
        Assert.Equal(0, Play.Find("PausePopup").transform.position.y, 3);
        Play.Run("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseUI"));

        // Escape during play opens the same pause screen as the button.
        Play.Run("key escape");
        Assert.True(Active("PauseUI"));
        Play.Wait(1);
        Play.Run("tap PauseHome");
        Play.Wait(1);
        Assert.Contains("[ads] interstitial", Printed);
        // Going home from pause shows an interstitial and puts the time scale back to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("LobbyUI"));
        Assert.False(C_Data.instance.InGame);
    }

    [Fact]
    public void SoundButtonTogglesKeepsAndMutes()
    {
        Resume(TopRowAnd((0, 13, Red, Normal), (6, 13, Red, Normal)));
        Play.Run("tap Pause");
        Play.Wait(1);
        Play.Run("tap Sound");
        // The sound setting is stored as 0 in prefs and the button sprite switches to its off
        // image.
        Assert.False(C_Data.instance.Sound);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOff", Play.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
        Play.Run("tap Resume");
        ClearPrinted();
        // With sound off, a scoring shot must log no sound at all.
        Shoot(0, 13, 1, 0);
        Assert.DoesNotContain("[sound]", Printed);

        Play.Run("tap Pause");
        Play.Wait(1);
        Play.Run("tap Sound");
        Play.Run("tap Resume");
        // After sound is turned back on, a diagonal shot hits a wall and the crash sound is logged
        // again.
        Shoot(6, 13, 1, -1);
        Assert.Contains("[sound] crashWall", Printed);
    }

    [Fact]
    public void EscapeInTheLobbyAsksToQuit()
    {
        Start();
        Play.Run("key escape");
        Assert.True(Active("GameEndUI"));
        // Declining keeps the game running. The second escape and yes then ask the engine to quit.
        Play.Run("tap QuitNo");
        Assert.False(Active("GameEndUI"));
        Assert.False(Engine.QuitRequested);
        Play.Wait(0.2f);
        Play.Run("key escape");
        Play.Run("tap QuitYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TutorialButtonShowsTheTutorialAndItsBackgroundClosesIt()
    {
        Resume(TopRowAnd());
        Play.Run("tap Tutorial");
        Assert.True(Active("TutorialUI"));
        Assert.Equal(Enum.Touch.tutorial, C_Touch.instance.touchState);
        // A tap at world point (2, -2) lands on the tutorial background, which closes it and
        // returns touch to in-game.
        Play.Tap(new Vector2(2, -2));
        Assert.False(Active("TutorialUI"));
        Assert.Equal(Enum.Touch.inGame, C_Touch.instance.touchState);
    }

    [Fact]
    public void CreditsOpenFromTheGameOverScreenAndBackReturns()
    {
        // With OneMore already used, the second push goes straight to the game-over screen and
        // skips the offer.
        NearTheDeadLine(("OneMore", 1));
        Shoot(6, 13, 0, -1);
        Shoot(0, 13, 0, -1);
        Assert.True(Active("GameOverUI"));
        // The wait gives the game-over screen time to finish before Credit is tapped.
        Play.Wait(1.5f);
        Play.Run("tap Credit");
        Assert.True(Active("CreditUI"));
        Assert.False(Active("GameOverUI"));
        Play.Run("tap CreditBack");
        Assert.True(Active("GameOverUI"));
    }

    [Fact]
    public void LeaderboardAndAchievementButtonsShowWhatWasReported()
    {
        StartWith(("ShootBubble", 29));
        // Adding one to 29 reaches the 30-shot mark, and 300 reaches the 300 score mark. The
        // achievements screen lists both at 100 percent.
        C_Data.instance.ShootBubble += 1;
        C_Data.instance.BestScore = 300;
        Play.Run("tap Achievements");
        Assert.Contains("[achievements] bubbloo_shootBubble30 100%, bubbloo_score300 100%", Printed);
        C_GPGS.instance.UpdateLeaderBoard("bubbloo_bestScore", 300);
        Play.Run("tap Leaderboard");
        Assert.Contains("[leaderboard] bubbloo_bestScore 300", Printed);
    }

    /// <summary>
    /// A store client that reports every product as already bought and completes every purchase
    /// with a successful result and a fixed Google purchase record.
    /// </summary>
    class PaidStore : UM_InAppPurchaseManager
    {
        public override bool IsProductPurchased(string id) => true;

        public override void Purchase(string id) => FinishPurchase(new UM_PurchaseResult
        {
            isSuccess = true,
            product = new UM_InAppProduct { id = id },
            Google_PurchaseInfo = new UM_GooglePurchaseInfo { PackageName = "game", SKU = id, Token = "token" },
        });
    }

    [Fact]
    public void RemoveAdsIsUnpaidHereAndAPaidOrderFailsTheReceiptCheck()
    {
        Start();
        // With the default store client, tapping NoAds opens no popup and ads stay on.
        Play.Run("tap NoAds");
        Assert.Null(MNPopup.Open);
        Assert.False(C_Data.instance.NoAds);
        Assert.True(Active("NoAds"));

        // With the paid client connected, the purchase completes but is turned down with an
        // "Unverified Order" popup, so ads stay on.
        UM_InAppPurchaseManager.Client = new PaidStore();
        UM_InAppPurchaseManager.Client.Connect();
        Play.Run("tap NoAds");
        Assert.Equal("Unverified Order", MNPopup.Open.message);
        Play.Run("popup Ok");
        Assert.False(C_Data.instance.NoAds);
        Assert.True(Active("NoAds"));
    }

    [Fact]
    public void RestoreFindsNothingUnpaidAndRemovesAdsWhenPaid()
    {
        Start();
        // The default client has nothing to restore. The paid client restores, which sets NoAds
        // and hides its button.
        Play.Run("tap Restore");
        Assert.Equal("You don't have Restore Items", MNPopup.Open.message);
        Play.Run("popup Ok");
        Assert.False(C_Data.instance.NoAds);

        UM_InAppPurchaseManager.Client = new PaidStore();
        Play.Run("tap Restore");
        Assert.Equal("Restore Complete", MNPopup.Open.message);
        Play.Run("popup Ok");
        Assert.True(C_Data.instance.NoAds);
        Assert.False(Active("NoAds"));
    }

    [Fact]
    public void RateUsAsksOnTheFourthVisitOnce()
    {
        // Since each start adds one, this start makes RateUsCount 3, with no prompt, and the next
        // start makes it 4, which shows the prompt.
        StartWith(("RateUsCount", 2));
        Assert.False(Active("RateUsUI"));
        Play.Run("quit");
        Start();
        Assert.True(Active("RateUsUI"));
        // Answering yes opens the store page and the prompt never returns on later starts.
        Play.Run("tap RateUsYes");
        Assert.Contains("[open url] market://details?id=com.examplestudio.bubbloo", Printed);
        Assert.False(Active("RateUsUI"));
        Play.Run("quit");
        Start();
        Assert.False(Active("RateUsUI"));
    }

    [Fact]
    public void LinksOpenTheirAddressOnlyWhileNoPopupHoldsTheTouch()
    {
        // A count of 3 makes this start the fourth visit, so the rate-us popup is open and holds
        // the touch.
        StartWith(("RateUsCount", 3));
        Play.Run("tap Facebook");
        Assert.DoesNotContain("[open url]", Printed);
        // Only after the popup is dismissed do the link buttons open their addresses.
        Play.Run("tap RateUsNo");
        Play.Run("tap Facebook");
        Play.Run("tap Youtube");
        Play.Run("tap MoreGames");
        Assert.Contains("[open url] https://www.facebook.com/examplestudio/", Printed);
        Assert.Contains("[open url] https://www.youtube.com/examplestudio", Printed);
        Assert.Contains("[open url] https://play.google.com/store/apps/dev?id=0000000000000000000", Printed);
    }

    [Fact]
    public void AGameLeftMidWayResumesOnTheNextStart()
    {
        NewGame();
        Play.Run("tap TutorialBackground");
        Ball ball = C_Ball.instance.ballList.First(b => b.Touchable);
        Shoot(ball.x, ball.y, 0, -1);
        C_Data.instance.Score = 7;
        // The board is reduced to sorted "x,y,colour,item" entries, so the comparison after
        // restart ignores list order.
        string board = string.Join(";", C_Ball.instance.ballList.Select(b => $"{b.x},{b.y},{b.GetBallColor()},{b.GetItems()}").OrderBy(s => s));
        Vector3 pivot = C_Ball.instance.PivotGrid.position;
        Play.Run("quit");

        // A restart with saved in-game prefs must restore the same board, pivot height, score and
        // playing state.
        Start(2);
        Play.Wait(2);
        Assert.Equal(board, string.Join(";", C_Ball.instance.ballList.Select(b => $"{b.x},{b.y},{b.GetBallColor()},{b.GetItems()}").OrderBy(s => s)));
        Assert.Equal(pivot.y, C_Ball.instance.PivotGrid.position.y, 3);
        Assert.Equal(7, (int)C_Data.instance.Score);
        Assert.Equal(Enum.Game.Playing, C_Game.instance.gameState);

        // Once the NewVersion entry is removed from the saved prefs JSON, the next start goes to
        // the lobby and does not resume.
        File.WriteAllText(prefsFile, File.ReadAllText(prefsFile).Replace("\"NewVersion\":[\"int\",0],", ""));
        Start(3);
        Assert.True(Active("LobbyUI"));
        Assert.False(C_Data.instance.InGame);
    }

    [Fact]
    public void ClearDataDeletesAllPrefsOnQuit()
    {
        // Prefs exist while the game runs, where the first visit sets RateUsCount to 1. On quit
        // the whole prefs file is emptied to "{}".
        Play.Start(1, prefsFile, clearData: true);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsCount"));
        Play.Run("quit");
        Assert.Equal("{}", File.ReadAllText(prefsFile));
    }

    [Fact]
    public void FrameRateCounterShowsSixty()
    {
        Start();
        Assert.Contains("FPS: 60", GUI.labels);
        Assert.Contains("label FPS: 60", Play.Show());
    }
}

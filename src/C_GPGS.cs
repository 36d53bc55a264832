/*
 * Wraps Unity's Social API behind a static instance. InitGameService starts sign-in and logs the
 * result. Achievement and score reports are sent only while the local user is authenticated, and
 * their results are ignored. The two show methods open the platform screens with no check.
 */
using UnityEngine;

public class C_GPGS : MonoBehaviour
{
    public static C_GPGS instance;

    private void Awake()
    {
        instance = this;
    }

    public void InitGameService()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("로그인 : " + success);
        });
    }

    public void UpdateAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            // A progress of 100.0 reports the achievement as fully complete.
            Social.ReportProgress(id, 100.0, (bool success) => { });
        }
    }

    public void UpdateLeaderBoard(string id, int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, id, (bool success) => { });
        }
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}

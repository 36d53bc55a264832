/*
 * Holds the game's persistent state as anti-cheat obscured values, each exposed through a property
 * whose setter writes the new value to ObscuredPrefs at once; some setters also refresh UI_Game or
 * report to C_GPGS. Init fills the backing fields from ObscuredPrefs directly, so loading causes
 * no writes and no UI or achievement side effects. The run values (score, MaximumY, MoreSizeCount,
 * OneMore) are restored only when a run was in progress. Until Init runs, the getters return field
 * defaults, and other classes reach this data through the static instance set in Awake.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class C_Data : MonoBehaviour
{
    public static C_Data instance;

    /// <summary>
    /// Inspector switch: when set, OnApplicationQuit deletes every ObscuredPrefs entry.
    /// </summary>
    public bool clearData;

    private ObscuredBool inGame;
    private ObscuredInt score;
    private ObscuredInt bestScore;
    private ObscuredInt maximumY;
    private ObscuredBool sound;
    private ObscuredBool oneMore;
    private ObscuredBool noAds;
    private ObscuredInt rateUsCount;
    private ObscuredBool rateUsCheck;
    private ObscuredBool tutorial;
    private ObscuredInt shootBubble;
    private bool newVersion;
    /// <summary>
    /// Starts at 1, so the row multiplier C_Grid applies keeps the initial height when nothing has
    /// been saved.
    /// </summary>
    private ObscuredInt moreSizeCount = 1;

    public ObscuredBool InGame
    {
        get { return inGame; }
        set
        {
            inGame = value;
            ObscuredPrefs.SetBool("InGame", inGame);
        }
    }

    public ObscuredInt Score
    {
        get { return score; }
        set
        {
            score = value;
            ObscuredPrefs.SetInt("Score", score);
            if (UI_Game.instance != null)
            {
                UI_Game.instance.SetScoreText(score.ToString());
            }
        }
    }

    public ObscuredInt BestScore
    {
        get { return bestScore; }
        set
        {
            bestScore = value;
            ObscuredPrefs.SetInt("BestScore", bestScore);
            // The else-if chain reports at most one tier per set, highest first. Example: if best
            // jumps from 0 to 1000, this set reports only the 1000 tier. A later set with best
            // still at 1000 or more finds that flag stored and falls through to report 500, and so
            // on. The stored flags keep a tier from being reported twice.
            if (bestScore >= 1000 && !ObscuredPrefs.GetBool("bubbloo_score1000"))
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_score1000");
                ObscuredPrefs.SetBool("bubbloo_score1000", true);
            }
            else if (bestScore >= 500 && !ObscuredPrefs.GetBool("bubbloo_score500"))
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_score500");
                ObscuredPrefs.SetBool("bubbloo_score500", true);
            }
            else if (bestScore >= 300 && !ObscuredPrefs.GetBool("bubbloo_score300"))
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_score300");
                ObscuredPrefs.SetBool("bubbloo_score300", true);
            }
            else if (bestScore >= 100 && !ObscuredPrefs.GetBool("bubbloo_score100"))
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_score100");
                ObscuredPrefs.SetBool("bubbloo_score100", true);
            }
        }
    }

    public ObscuredInt MaximumY
    {
        get { return maximumY; }
        set
        {
            maximumY = value;
            ObscuredPrefs.SetInt("MaximumY", maximumY);
        }
    }

    public ObscuredInt MoreSizeCount
    {
        get { return moreSizeCount; }
        set
        {
            moreSizeCount = value;
            ObscuredPrefs.SetInt("MoreSizeCount", moreSizeCount);
        }
    }

    public ObscuredBool Sound
    {
        get { return sound; }
        set
        {
            sound = value;
            ObscuredPrefs.SetBool("Sound", sound);
        }
    }

    public ObscuredBool OneMore
    {
        get { return oneMore; }
        set
        {
            oneMore = value;
            ObscuredPrefs.SetBool("OneMore", oneMore);
        }
    }

    public ObscuredBool NoAds
    {
        get { return noAds; }
        set
        {
            noAds = value;
            ObscuredPrefs.SetBool("NoAds", noAds);
            // Hides the lobby no-ads object for any assigned value, and dereferences
            // UI_Game.instance without a null check.
            UI_Game.instance.lobbyUiObject.noAds.SetActive(false);
        }
    }

    public ObscuredInt RateUsCount
    {
        get { return rateUsCount; }
        set
        {
            rateUsCount = value;
            ObscuredPrefs.SetInt("RateUsCount", rateUsCount);
            // Once the count passes 3 (the fourth increment from zero), RateUsCheck is set and
            // persisted before the prompt is shown, so the prompt opens only once across launches.
            if (rateUsCount > 3 && !RateUsCheck)
            {
                RateUsCheck = true;
                UI_Game.instance.ActiveRateUsUI();
            }
        }
    }

    public ObscuredBool RateUsCheck
    {
        get { return rateUsCheck; }
        set
        {
            rateUsCheck = value;
            ObscuredPrefs.SetBool("RateUsCheck", rateUsCheck);
        }
    }

    public ObscuredBool Tutorial
    {
        get { return tutorial; }
        set
        {
            tutorial = value;
            ObscuredPrefs.SetBool("Tutorial", tutorial);
        }
    }

    public ObscuredInt ShootBubble
    {
        get { return shootBubble; }
        set
        {
            shootBubble = value;
            ObscuredPrefs.SetInt("ShootBubble", shootBubble);
            // These are exact matches: the achievement is reported when the count lands on 30, 50
            // or 100. No flag is stored, so setting the same value again reports it again.
            if (shootBubble == 30)
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_shootBubble30");
            }
            else if (shootBubble == 50)
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_shootBubble50");
            }
            else if (shootBubble == 100)
            {
                C_GPGS.instance.UpdateAchievement("bubbloo_shootBubble100");
            }
        }
    }

    public bool NewVersion
    {
        get { return newVersion; }
        set
        {
            newVersion = value;
            ObscuredPrefs.SetBool("NewVersion", newVersion);
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        sound = ObscuredPrefs.GetBool("Sound", true);
        inGame = ObscuredPrefs.GetBool("InGame", false);
        bestScore = ObscuredPrefs.GetInt("BestScore", 0);
        noAds = ObscuredPrefs.GetBool("NoAds", false);
        rateUsCheck = ObscuredPrefs.GetBool("RateUsCheck", false);
        rateUsCount = ObscuredPrefs.GetInt("RateUsCount", 0);
        shootBubble = ObscuredPrefs.GetInt("ShootBubble", 0);
        tutorial = ObscuredPrefs.GetBool("Tutorial", true);
        newVersion = ObscuredPrefs.GetBool("NewVersion", true);

        // NewVersion defaults to true when no pref exists. On first launch, or after prefs are
        // cleared, it is stored as false and InGame is forced to false, so the check below skips
        // restoring any saved run.
        if (newVersion)
        {
            NewVersion = false;
            InGame = false;
        }

        // Run values are read only for a resumed run; otherwise they keep their defaults of 0, 0,
        // 1 and false.
        if (inGame)
        {
            score = ObscuredPrefs.GetInt("Score", 0);
            maximumY = ObscuredPrefs.GetInt("MaximumY", 0);
            moreSizeCount = ObscuredPrefs.GetInt("MoreSizeCount", 1);
            oneMore = ObscuredPrefs.GetBool("OneMore", false);
        }
    }

    private void OnApplicationQuit()
    {
        if (clearData)
        {
            ObscuredPrefs.DeleteAll();
        }
    }
}

/*
 * Drives the scene's panels: lobby, in-game, pause, one-more, game over, credits, rate-us,
 * game-end and tutorial. Each public method toggles panels, sets C_Touch.instance.touchState to
 * the matching Enum.Touch value, and plays DOTween entrance or exit animations. Along the way it
 * reads and updates shared state on C_Data.instance such as Score, BestScore, NoAds and InGame.
 * Other code reaches it through the static instance set in Awake. DeadLineWarning and
 * DeadLineNotWarning switch the dead line between green and a pulsing red warning.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UI_Game : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so callers need this object's Awake to have run before using it.
    /// </summary>
    public static UI_Game instance;
    public TextMeshScript score;
    //UI
    public GameObject lobbyUI;
    public GameObject gameUI;
    public GameObject pauseUI;
    public GameObject onemoreUI;
    public GameObject creditUI;
    public GameObject gameOverUI;
    public GameObject backgroundUI;
    public GameObject rateUsUI;
    public GameObject gameEndUI;
    public GameObject tutorialUI;


    public UI_LobbyObject lobbyUiObject;
    public UI_GameObject gameUiObject;
    public UI_PauseObject pauseUiObject;
    public UI_OnemoreObject oneMoreUiObject;
    public UI_GameOverObject gameOverUiObject;

    public GameObject pivot;
    public GameObject deadLine;
    public SpriteRenderer inGameBackground;
    public SpriteRenderer[] outlineGradient;
    public SpriteRenderer deadLineRenderer;
    public SpriteRenderer warningRenderer;
    public GameObject warning;
    public Color deadLineGreen;
    public Color deaddLineRed;
    public GameObject tutorialFinger;
    WaitForSeconds uiTime = new WaitForSeconds(1.5f);

    private void Awake()
    {
        instance = this;
    }

    public void SetScoreText(string s)
    {
        if(score.gameObject.activeSelf || score != null)
        {
            score.SetText(s);
        }
       
    }

    /// <summary>
    /// Returns to the lobby: hides the game panel and dead line, bumps RateUsCount once per call,
    /// fades the outline gradients to half alpha, and shows one random speech bubble with looping
    /// and slide-in tweens.
    /// </summary>
    public void ActiveLobbyUI()
    {
        C_Touch.instance.touchState = Enum.Touch.inGame;

        C_Data.instance.RateUsCount++;
        gameUI.SetActive(false);
        deadLine.SetActive(false);
        lobbyUI.SetActive(true);
        if(C_Data.instance.NoAds)
        {
            lobbyUiObject.noAds.SetActive(false);
        }

        foreach (SpriteRenderer sr in outlineGradient)
            sr.DOFade(0.5f, 0.5f);

        if (!C_Data.instance.NoAds)
            Percent.CrossPromotion.showAds();

        // Random.Range with ints excludes the upper bound, so random is 0, 1 or 2, and textBubbles
        // needs at least three entries.
        int random = Random.Range(0, 3);
        lobbyUiObject.textBubbles[random].SetActive(true);
        lobbyUiObject.textBubbles[random].transform.DORotate(new Vector3(0, 0, 10), 0.5f).SetLoops(-1, LoopType.Yoyo);
        // The parents are placed first; the child tweens below then move each child to a fixed
        // world Y from there.
        lobbyUiObject.topIcon.transform.position = new Vector3(0, 5f, 0);
        lobbyUiObject.bottomIcon.transform.position = new Vector3(0, -5f, 0);
        lobbyUiObject.triangle.transform.DOMoveY(-2, 0.4f).SetLoops(-1, LoopType.Yoyo);

        // Staggered slide-in: the three bottom children start at 0, 0.2 and 0.4 seconds and each
        // take 0.4 seconds, so the sequence ends at 0.8 seconds. The top sequence does the same
        // for two children and ends at 0.6 seconds.
        DOTween.Sequence().Append(lobbyUiObject.bottomIcon.transform.GetChild(0).DOMoveY(-9.61f, 0.4f).SetEase(Ease.OutBack)).Insert(0.2f, lobbyUiObject.bottomIcon.transform.GetChild(1).DOMoveY(-9.61f, 0.4f).SetEase(Ease.OutBack)).Insert(0.4f, lobbyUiObject.bottomIcon.transform.GetChild(2).DOMoveY(-9.61f, 0.4f).SetEase(Ease.OutBack));

        DOTween.Sequence().Append(lobbyUiObject.topIcon.transform.GetChild(0).DOMoveY(9.55f, 0.4f).SetEase(Ease.OutBack)).Insert(0.2f, lobbyUiObject.topIcon.transform.GetChild(1).DOMoveY(9.55f, 0.4f).SetEase(Ease.OutBack));

    }

    public void ActiveRateUsUI()
    {
        C_Touch.instance.touchState = Enum.Touch.rateUs;
        rateUsUI.SetActive(true);
    }
    public void DeActiveRateusUI()
    {
        C_Touch.instance.touchState = Enum.Touch.inGame;
        rateUsUI.SetActive(false);
    }

    public void ActiveGameEndUI()
    {
        C_Touch.instance.touchState = Enum.Touch.gameEnd;
        gameEndUI.SetActive(true);
    }
    public void DeActiveGameEndUI()
    {
        C_Touch.instance.touchState = Enum.Touch.inGame;
        gameEndUI.SetActive(false);
    }
    /// <summary>
    /// Both coroutines start in the same frame. The lobby's exit tweens run for about one second,
    /// while EnableGameUI waits 1.5 seconds before swapping panels, so the lobby stays visible
    /// while it animates out.
    /// </summary>
    public void ActiveGameUI()
    {
        StartCoroutine(DisableLobbyUI());
        StartCoroutine(EnableGameUI());
    }
    /// <summary>
    /// A paused touch state is left unchanged, so opening or closing the tutorial during a pause
    /// does not overwrite it.
    /// </summary>
    public void ActiveTutorialUI()
    {
        if(C_Touch.instance.touchState != Enum.Touch.pause)
            C_Touch.instance.touchState = Enum.Touch.tutorial;
        tutorialUI.SetActive(true);
    }
    public void DeActiveTutorialUI()
    {
        if (C_Touch.instance.touchState != Enum.Touch.pause)
            C_Touch.instance.touchState = Enum.Touch.inGame;
        tutorialUI.SetActive(false);
    }

    IEnumerator DisableLobbyUI()
    {

        lobbyUiObject.topIcon.transform.DOMoveY(5f, 1f).SetEase(Ease.InBack);
        DOTween.Sequence().Append(lobbyUiObject.bottomIcon.transform.GetChild(0).DOMoveY(-14.61f, 0.4f).SetEase(Ease.InBack)).Insert(0.2f, lobbyUiObject.bottomIcon.transform.GetChild(1).DOMoveY(-14.61f, 0.4f).SetEase(Ease.InBack)).Insert(0.4f, lobbyUiObject.bottomIcon.transform.GetChild(2).DOMoveY(-14.61f, 0.4f).SetEase(Ease.InBack));

        DOTween.Sequence().Append(lobbyUiObject.topIcon.transform.GetChild(0).DOMoveY(14.55f, 0.4f).SetEase(Ease.InBack)).Insert(0.2f, lobbyUiObject.topIcon.transform.GetChild(1).DOMoveY(14.55f, 0.4f).SetEase(Ease.InBack));

        lobbyUiObject.text.SetActive(false);
        lobbyUiObject.title.transform.DOMoveX(15f, 1f).SetEase(Ease.InBack);
        lobbyUiObject.bestScoreCanvas.transform.DOMoveX(-15f, 1f).SetEase(Ease.InBack);
        yield return uiTime;
    }

    IEnumerator EnableGameUI()
    {
        foreach (SpriteRenderer sr in outlineGradient)
            sr.DOFade(1f, 0.5f);
        // The outline gradients fade to full alpha first; the panels switch only after the 1.5
        // second wait.
        yield return uiTime;
        inGameBackground.DOFade(1f,1f);
        lobbyUI.SetActive(false);
        gameUI.SetActive(true);
        deadLine.SetActive(true);
        if(!C_Data.instance.NoAds)
            gameUiObject.badge.SetActive(true);
        gameUiObject.topIcon.transform.position = new Vector3(0, 5f, 0);
        gameUiObject.topIcon.transform.DOMoveY(0f, 0.5f);
        SetScoreText(C_Data.instance.Score.ToString());
    }
    /// <summary>
    /// DOKill stops earlier tweens on both renderers so that repeated calls do not stack loops. The
    /// dead line is made opaque, tweened to red over 0.5 seconds, and then loops a fade to zero and
    /// back indefinitely, while the warning sprite pulses in parallel.
    /// </summary>
    public void DeadLineWarning()
    {
        //DeadLine Color Change Red
        deadLineRenderer.DOKill();
        warningRenderer.DOKill();
        deadLineRenderer.color = new Color(deadLineRenderer.color.r, deadLineRenderer.color.g, deadLineRenderer.color.b, 1f);
        deadLineRenderer.DOColor(deaddLineRed, 0.5f).OnComplete(() => {
            deadLineRenderer.DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
        });
        warningRenderer.DOFade(1.0f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// Kills the warning loops, uses zero-duration fades to restore the dead line's alpha and hide
    /// the warning, then tweens back to green over 0.2 seconds.
    /// </summary>
    public void DeadLineNotWarning()
    {
        deadLineRenderer.DOKill();
        warningRenderer.DOKill();
        deadLineRenderer.DOFade(1f, 0);
        warningRenderer.DOFade(0f, 0);
        deadLineRenderer.DOColor(deadLineGreen, 0.2f);
    }
    /// <summary>
    /// A timeScale of 0 freezes scaled-time tweens, so every tween here uses SetUpdate(true) to run
    /// on unscaled time; without that, the popup would not animate in.
    /// </summary>
    public void ActivePauseUI()
    {
        Time.timeScale = 0;
        C_Touch.instance.touchState = Enum.Touch.pause;
        gameUI.SetActive(false);
        gameUiObject.badge.SetActive(false);
        pauseUI.SetActive(true);
        // The popup starts below the screen and the buttons at zero scale. The background fades to
        // 0.9 alpha while the popup rises for 0.4 seconds, and the sound, play and home buttons
        // pop in at 0.2, 0.3 and 0.4 seconds.
        pauseUiObject.popup.transform.position = new Vector3(0, -22f, 0);
        pauseUiObject.sound.transform.localScale = Vector3.zero;
        pauseUiObject.play.transform.localScale = Vector3.zero;
        pauseUiObject.home.transform.localScale = Vector3.zero;
        pauseUiObject.background.color = new Color(0,0,0,0);

        Sequence s = DOTween.Sequence();
        s.SetUpdate(true);
        s.Append(pauseUiObject.background.DOFade(0.9f, 0.4f).SetUpdate(true));
        s.Join(pauseUiObject.popup.transform.DOMoveY(0, 0.4f).SetUpdate(true));
        s.Insert(0.2f, pauseUiObject.sound.transform.DOScale(new Vector3(0.005985311f, 0.004066384f, 1f), 0.3f).SetEase(Ease.OutBack).SetUpdate(true));
        s.Insert(0.3f, pauseUiObject.play.transform.DOScale(new Vector3(0.005985311f, 0.004066384f, 1f), 0.3f).SetEase(Ease.OutBack).SetUpdate(true));
        s.Insert(0.4f, pauseUiObject.home.transform.DOScale(new Vector3(0.005985311f, 0.004066384f, 1f), 0.3f).SetEase(Ease.OutBack).SetUpdate(true));

    }
    public void DeActivePauseUI()
    {
        Time.timeScale = 1;
        C_Touch.instance.touchState = Enum.Touch.inGame;
        gameUI.SetActive(true);
        if (!C_Data.instance.NoAds)
            gameUiObject.badge.SetActive(true);
        pauseUI.SetActive(false);
    }
    /// <summary>
    /// Credits replace the game over panel; its badge is hidden here and restored on close unless
    /// NoAds is set.
    /// </summary>
    public void ActiveCreditUI()
    {
        creditUI.SetActive(true);
        gameOverUI.SetActive(false);
        gameOverUiObject.badge.SetActive(false);
    }
    public void DeActiveCreditUI()
    {
        creditUI.SetActive(false);
        gameOverUI.SetActive(true);
        if (!C_Data.instance.NoAds)
            gameOverUiObject.badge.SetActive(true);
    }
    public void ActiveOnemoreUI()
    {
        // Calling DeActivePauseUI first sets timeScale back to 1, which the scaled-time tweens
        // below need in order to play; it also shows the game panel and resets the touch state to
        // inGame.
        DeActivePauseUI();
        onemoreUI.SetActive(true);
        C_Data.instance.InGame = false;
        oneMoreUiObject.yes.transform.localScale = Vector3.zero;
        oneMoreUiObject.no.transform.localScale = Vector3.zero;
        oneMoreUiObject.popup.transform.position = new Vector3(0, -20f, 0);
        oneMoreUiObject.background.color= new Color (0,0,0,0);
        oneMoreUiObject.background.DOFade(0.9f, 0.4f);
        // Chained: once the popup reaches Y 0 after 0.4 seconds, both buttons scale in, and the
        // yes button then starts a looping shake.
        oneMoreUiObject.popup.transform.DOMoveY(0, 0.4f).OnComplete(()=>
        {
            oneMoreUiObject.yes.transform.DOScale(new Vector3(0.003982303f, 0.004515882f, 1f), 0.4f).OnComplete(()=>
            {
                oneMoreUiObject.yes.transform.DOShakeScale(0.8f, 0.001f, 1, 90).SetLoops(-1, LoopType.Yoyo);
            });
            oneMoreUiObject.no.transform.DOScale(new Vector3(0.003982303f, 0.004515882f, 1f), 0.4f);
        });
    }
    public void DeActiveOneMoreUI()
    {
        onemoreUI.SetActive(false);
    }
    /// <summary>
    /// A new best must be recorded before Score is reset to 0 further down; after the reset the
    /// comparison would run against 0.
    /// </summary>
    public void ActiveGameOverUI()
    {
        if (!C_Data.instance.NoAds)
            if (Percent.CrossPromotion.isInterstitialShowable())
                C_AD.instance.ShowInterstitialAd();
        // Example: with BestScore 40 and Score 55, BestScore becomes 55, the leaderboard is
        // updated, Tutorial is turned off because 55 > 50, and the new-score object replaces the
        // game over text. A tie keeps the old best and plays the game over sound.
        if (C_Data.instance.BestScore < C_Data.instance.Score)
        {
            C_Data.instance.BestScore = C_Data.instance.Score;
            C_GPGS.instance.UpdateLeaderBoard("bubbloo_bestScore", C_Data.instance.BestScore);
            if(C_Data.instance.BestScore > 50)
            {
                C_Data.instance.Tutorial = false;
            }
            gameOverUiObject.newScoreObject.SetActive(true);
            C_Sound.instance.PlayNewScore();
            gameOverUiObject.gameOverText.SetActive(false);
        }
        else
        {
            C_Sound.instance.PlayGameOver();
        }
        C_Data.instance.OneMore = false;
        onemoreUI.SetActive(false);
        gameUI.SetActive(false);
        deadLine.SetActive(false);
        backgroundUI.SetActive(false);
        pivot.SetActive(false);
        deadLine.SetActive(false);
        gameOverUI.SetActive(true);
        gameUiObject.badge.SetActive(false);
        if (!C_Data.instance.NoAds)
            gameOverUiObject.badge.SetActive(true);
        C_Data.instance.InGame = false;
        C_Data.instance.Score = 0;
        // The texts slide in from x ±10 over 0.5 seconds. The sequence waits 0.5 seconds, then
        // grows the bottom icons starting at 0.5, 0.7 and 0.9 seconds, each over 0.4 seconds, and
        // finishes at 1.3 seconds.
        Sequence seq = DOTween.Sequence();
        gameOverUiObject.gameOverText.transform.position = new Vector3(-10f, 0, 0);
        gameOverUiObject.scoreObject.transform.position = new Vector3(10f, 0, 0);
        gameOverUiObject.bestScoreObject.transform.position = new Vector3(-10f, 0, 0);
        gameOverUiObject.bottomIcon.transform.GetChild(0).localScale = new Vector3(0f,0f,0f);
        gameOverUiObject.bottomIcon.transform.GetChild(1).localScale = new Vector3(0f, 0f, 0f);
        gameOverUiObject.bottomIcon.transform.GetChild(2).localScale = new Vector3(0f, 0f, 0f);
        gameOverUiObject.scoreObject.transform.DOMoveX(0f, 0.5f);
        gameOverUiObject.gameOverText.transform.DOMoveX(0f, 0.5f);
        gameOverUiObject.bestScoreObject.transform.DOMoveX(0f, 0.5f);
        seq.AppendInterval(0.5f);
        seq.Append(gameOverUiObject.bottomIcon.transform.GetChild(0).DOScale(new Vector3(1.75f, 1.75f, 1f), 0.4f));
        seq.Insert(0.7f, gameOverUiObject.bottomIcon.transform.GetChild(1).DOScale(new Vector3(1.4f, 1.4f, 1f), 0.4f));
        seq.Insert(0.9f, gameOverUiObject.bottomIcon.transform.GetChild(2).DOScale(new Vector3(1.4f, 1.4f, 1f), 0.4f));
    }
}

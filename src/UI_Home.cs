/// <summary>
/// Restores timeScale to 1 and, if NoAds is off and an interstitial is showable, shows one. It then
/// clears InGame, OneMore and Score and calls C_Scene.instance.GoToGame.
/// </summary>
public class UI_Home : Iui {
    public override void B_Button()
    {
        UnityEngine.Time.timeScale = 1;
        if (!C_Data.instance.NoAds)
        {
            if (Percent.CrossPromotion.isInterstitialShowable())
            {
                C_AD.instance.ShowInterstitialAd();
            }
        }
        C_Data.instance.InGame = false;
        C_Data.instance.OneMore = false;
        C_Data.instance.Score = 0;
        C_Scene.instance.GoToGame();
    }
}

/*
 * Opens the app's store page through a market: link and then closes the rate-us UI, only in the
 * rateUs touch state.
 */
using UnityEngine;

public class UI_RateUsYes : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.rateUs)
        {
            Application.OpenURL("market://details?id=com.examplestudio.bubbloo");
            UI_Game.instance.DeActiveRateusUI();
        }
    }
}

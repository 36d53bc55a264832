/*
 * Closes the rate-us UI, but only while the touch state is rateUs.
 */
using UnityEngine;

public class UI_RateUsNo : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.rateUs)
        {
            UI_Game.instance.DeActiveRateusUI();
        }
    }
}

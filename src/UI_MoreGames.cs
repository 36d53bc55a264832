/*
 * Opens a Google Play developer page, but only while the touch state is inGame.
 */
using UnityEngine;

public class UI_MoreGames : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
}

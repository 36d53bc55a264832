/*
 * Starts restoring purchases through C_InApp, but only while the touch state is inGame.
 */
using UnityEngine;

public class UI_Restore : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
        {
            C_InApp.instance.RestoreItem();
        }
    }
}

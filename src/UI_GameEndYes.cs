/*
 * Quits the application, but only while the touch state is gameEnd.
 */
using UnityEngine;

public class UI_GameEndYes : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.gameEnd)
        {
            Application.Quit();
        }
    }
}

/*
 * Closes the game-end UI, but only while the touch state is gameEnd.
 */
using UnityEngine;

public class UI_GameEndNo : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.gameEnd)
        {
            UI_Game.instance.DeActiveGameEndUI();
        }
    }
}

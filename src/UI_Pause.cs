/*
 * Opens the pause UI unless C_Game's state is GameOver.
 */
using UnityEngine;

public class UI_Pause : Iui
{
    public override void B_Button()
    {
        if (C_Game.instance.gameState != Enum.Game.GameOver)
            UI_Game.instance.ActivePauseUI();
    }
}

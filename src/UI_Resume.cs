/*
 * Closes the pause UI through UI_Game, in any touch state.
 */
using UnityEngine;

public class UI_Resume : Iui
{
    public override void B_Button()
    {
        UI_Game.instance.DeActivePauseUI();
    }
}

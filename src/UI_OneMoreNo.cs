/*
 * Shows the game-over UI through UI_Game, in any touch state.
 */
using UnityEngine;

public class UI_OneMoreNo : Iui {
    public override void B_Button()
    {
        UI_Game.instance.ActiveGameOverUI();
    }
}

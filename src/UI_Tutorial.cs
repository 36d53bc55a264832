/*
 * Opens the tutorial UI through UI_Game, in any touch state.
 */
using UnityEngine;

public class UI_Tutorial : Iui
{
    public override void B_Button()
    {
        UI_Game.instance.ActiveTutorialUI();
    }
}

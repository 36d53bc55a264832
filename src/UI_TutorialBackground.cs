/*
 * Closes the tutorial UI when tapped, but only while the touch state is tutorial or pause.
 */
using UnityEngine;

public class UI_TutorialBackground : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.tutorial || C_Touch.instance.touchState == Enum.Touch.pause)
        {
            UI_Game.instance.DeActiveTutorialUI();
        }
    }
}

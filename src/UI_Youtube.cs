/*
 * Opens a YouTube channel page, but only while the touch state is inGame.
 */
using UnityEngine;

public class UI_Youtube : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
        {
            Application.OpenURL("https://www.youtube.com/examplestudio");
        }
    }
}

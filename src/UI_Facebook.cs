/*
 * Opens a Facebook page in the browser, but only while the touch state is inGame.
 */
using UnityEngine;

public class UI_Facebook : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
        {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }
    }
}

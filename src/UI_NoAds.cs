/// <summary>
/// Starts the noAds purchase through C_InApp, but only while the touch state is inGame.
/// </summary>
public class UI_NoAds : Iui
{
    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
        {
            C_InApp.instance.PurchaseItem("noAds");
        }
    }
}

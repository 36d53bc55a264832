/// <summary>
/// Overrides the button handler with an empty body, so pressing this object does nothing.
/// </summary>
public class UI_Background : Iui
{
    public override void B_Button()
    {
    }
}

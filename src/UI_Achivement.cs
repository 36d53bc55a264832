/// <summary>
/// Button that opens the achievements screen through C_GPGS, in any touch state.
/// </summary>
public class UI_Achivement : Iui
{
    public override void B_Button()
    {
        C_GPGS.instance.ShowAchievement();
    }
}

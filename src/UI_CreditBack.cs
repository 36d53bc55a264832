/// <summary>
/// Button that closes the credits UI through UI_Game, in any touch state.
/// </summary>
public class UI_CreditBack : Iui
{
    public override void B_Button()
    {
        UI_Game.instance.DeActiveCreditUI();
    }
}

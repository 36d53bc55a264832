/// <summary>
/// Button that opens the credits UI through UI_Game, in any touch state.
/// </summary>
public class UI_Credit : Iui
{
    public override void B_Button()
    {
        UI_Game.instance.ActiveCreditUI();
    }
}

/*
 * Button that opens the leaderboard through C_GPGS, in any touch state.
 */
using UnityEngine;

public class UI_LB : Iui
{
    public override void B_Button()
    {
        C_GPGS.instance.ShowLeaderBoard();
    }
}

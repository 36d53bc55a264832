/*
 * Clears InGame on Awake; the start button handler hands off to C_Scene.instance.GoToGame.
 */
using UnityEngine;

public class UI_Lobby : MonoBehaviour
{
    private void Awake()
    {
        C_Data.instance.InGame = false;
    }
    public void B_START()
    {
        C_Scene.instance.GoToGame();
    }
}

/*
 * Tracks the app's scene phase and switches to the game scene by name, through a static instance
 * set in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class C_Scene : MonoBehaviour
{
    public static C_Scene instance;

    public Enum.Scene currentScene;

    private void Awake()
    {
        instance = this;
        currentScene = Enum.Scene.Load;
    }

    public void GoToGame()
    {
        currentScene = Enum.Scene.Loading;
        SceneManager.LoadScene("02. Game");
        currentScene = Enum.Scene.Game;
    }
}

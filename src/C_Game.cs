/*
 * Drives the top-level game flow. On Start it either resumes a saved run, restoring grid and balls
 * after a 1.5 second delay, or shows the lobby, then starts a coroutine that maps Escape to the
 * end or pause screen. Game over offers a single continue, tracked by C_Data.OneMore, and Regame
 * resumes play and saves the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Game : MonoBehaviour
{
    public static C_Game instance;

    public LevelProfile level;

    public Enum.Game gameState;

    public int wallCount;

    WaitForSeconds ws = new WaitForSeconds(0.1f);

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if(C_Data.instance.InGame)
        {
            // Invoke finds the method by its name string, so renaming InitBall breaks this call;
            // gameState is not set on this path.
            Invoke("InitBall", 1.5f);
            UI_Game.instance.ActiveGameUI();
        }
        else
        {
            gameState = Enum.Game.Lobby;
            UI_Game.instance.ActiveLobbyUI();
        }

        StartCoroutine(Updates());
    }

    IEnumerator Updates()
    {
        while (true)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (UI_Game.instance.lobbyUI.activeSelf)
                {
                    UI_Game.instance.ActiveGameEndUI();
                }
                else if (UI_Game.instance.gameUI.activeSelf)
                {
                    UI_Game.instance.ActivePauseUI();
                }
                // Waiting 0.1 s after a press keeps a held key from firing on every frame.
                yield return ws;
            }
            else
            {
                yield return null;
            }
        }
    }

    void InitBall()
    {
        C_Grid.instance.Init(level);
        C_Ball.instance.LoadBalls(level);
    }
    
    public void InitGame()
    {
        C_Grid.instance.Init(level);
        C_Ball.instance.StartCoroutine(C_Ball.instance.InitBalls(level));
    }

    public void GameOver()
    {
        gameState = Enum.Game.GameOver;
        if(!C_Data.instance.OneMore)
        {
          UI_Game.instance.ActiveOnemoreUI();
        }
        else
        {
          UI_Game.instance.ActiveGameOverUI();
        }
    }

    public void Regame()
    {
        gameState = Enum.Game.Playing;
        C_Data.instance.OneMore = true;
        UI_Game.instance.DeadLineNotWarning();
        UI_Game.instance.DeActiveOneMoreUI();
        // The grid is saved after ReGameBallRemove and before InGame is set, so a resumed session
        // loads the layout left after the continue.
        C_Ball.instance.ReGameBallRemove();
        C_Grid.instance.SaveGrid();
        C_Data.instance.InGame = true;
    }
}

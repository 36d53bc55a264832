/*
 * Ends a stray shot when it reaches the line while the game is Waiting: the board is pushed down,
 * the shot's trail fades over 0.9 s, and then the shot is deactivated.
 */
using UnityEngine;
using DG.Tweening;

public class DeadLine : MonoBehaviour
{
   

    /// <summary>
    /// Blocks a second push while a shot's fade is still running; it is cleared in the fade's
    /// completion callback.
    /// </summary>
    bool during;
    void OnTriggerEnter2D(Collider2D col)
    {
        if(C_Game.instance.gameState == Enum.Game.Waiting && during == false)
        {
            during = true;
            C_Ball.instance.PushDown();          
            // The entering object must have a TrailRenderer on itself.
            col.gameObject.GetComponent<TrailRenderer>().DOTime(0f, 0.9f).OnComplete(() =>
            {
                col.gameObject.SetActive(false);
                during = false;
            });
        }
    }
}

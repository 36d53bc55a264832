/*
 * Turns mouse input into button presses and bubble flings. A press on a collider with an Iui calls
 * its B_Button. A press on a touchable bubble during play selects it and shows the aim line, which
 * follows the pointer while the button is held. Releasing away from the bubble sets the game to
 * Waiting and pushes the bubble toward the release point.
 */
using UnityEngine;

public class C_Touch : MonoBehaviour
{
    public static C_Touch instance;

    public Enum.Touch touchState;

    public GameObject whiteParticle;
    public GameObject bluePaticle;
    public GameObject pinkParticle;
    public GameObject yellowParticle;
    public GameObject greenParticle;

    public ObstacleLine obstacleLine;

    private Ball selectBall;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // The point is converted every frame, before any branch, so press, hold and release all
        // use the same world point.
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            Collider2D col = Physics2D.OverlapPoint(point);
            if (col != null)
            {
                Iui ui = col.GetComponent<Iui>();
                Ball ball = col.GetComponent<Ball>();
                if (ui != null)
                {
                    // Buttons respond in any game or touch state; only bubble selection checks the
                    // states.
                    ui.B_Button();
                }
                else if (ball != null && touchState == Enum.Touch.inGame && C_Game.instance.gameState == Enum.Game.Playing && ball.Touchable)
                {
                    selectBall = ball;
                    obstacleLine.gameObject.SetActive(true);
                }
            }
        }

        // With no selected bubble there is nothing to aim or fire, so the hold and release
        // handling is skipped.
        if (selectBall == null)
            return;

        // In the release frame the button is no longer held, so this branch is skipped and the
        // release branch below runs.
        if (Input.GetMouseButton(0))
        {
            obstacleLine.SetPositions(selectBall.transform.position, point);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            obstacleLine.gameObject.SetActive(false);
            // 버블 위에서 손을 떼면 발사하지 않음
            Collider2D col = Physics2D.OverlapPoint(point);
            if (col == null || col.gameObject != selectBall.gameObject)
            {
                C_Game.instance.gameState = Enum.Game.Waiting;
                // The force is the vector from the bubble to the release point: a bubble at (0, 0)
                // released at (2, -3) gets (2, -3). The state is set to Waiting just before this.
                selectBall.AddForce(point - (Vector2)selectBall.transform.position);
            }
            selectBall = null;
        }
    }
}

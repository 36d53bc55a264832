/*
 * Reacts to each 2D collision with this wall: it plays a sound, shakes the camera sideways, and
 * tracks in C_Game.instance.wallCount how many hits in a row came in nearly horizontal. A Ball
 * that hits the wall also leaves a pooled glow in its own color. The colliding object needs a
 * Rigidbody2D, which is read twice.
 */
using UnityEngine;
using DG.Tweening;

public class Wall : MonoBehaviour
{
    GameObject particle;
    SpriteRenderer spriteRenderer;
    Ball ball;
    void OnCollisionEnter2D(Collision2D col)
    {
        C_Sound.instance.PlayCrashWall();
        float velocityAngle = Vector2.Angle(col.gameObject.GetComponent<Rigidbody2D>().velocity, Vector2.right);

        // Vector2.Angle is unsigned, from 0 to 180, so these two bands catch motion within 5° of
        // straight left or straight right. For example, velocity (-10, 0.5) gives about 177°.
        if (velocityAngle < 180f && velocityAngle > 175)
        {
            C_Game.instance.wallCount++;
        }
        else if (velocityAngle > 0 && velocityAngle < 5)
        {
            C_Game.instance.wallCount++;
        }
        else
        {
            C_Game.instance.wallCount = 0;
        }

        if (col.gameObject.GetComponent<Ball>() != null)
        {
            ball = col.gameObject.GetComponent<Ball>();
            ball.checkWall = true;
            if (C_Ball.instance.backgroundLightPools.TryGetNextObject(col.gameObject.transform.position, Quaternion.identity, out particle))
            {
                spriteRenderer = particle.GetComponent<SpriteRenderer>();
                spriteRenderer.color = ball.GetRealColor(ball.GetBallColor());
                float ran = Random.Range(2f, 6f);
                particle.transform.localScale = new Vector3(ran, ran, 1);
                spriteRenderer.DOFade(0, 4);
            }
        }

        int side = Random.Range(0, 2);
        // DOKill cancels any shake already running, and both branches end with the camera back at
        // x = 0.
        Camera.main.transform.DOKill();
        if (side == 0)
        {
            Camera.main.transform.DOMoveX(-0.2f, 0.1f).OnComplete(() =>
            {
                Camera.main.transform.DOMoveX(0f, 0.1f);
            });
        }
        else
        {
            Camera.main.transform.DOMoveX(0.2f, 0.1f).OnComplete(() =>
            {
                Camera.main.transform.DOMoveX(0f, 0.1f);
            });
        }

        // More than five means the sixth near-horizontal hit in a row pushes the body down and
        // restarts the count.
        if (C_Game.instance.wallCount > 5)
        {
            col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -1000));
            C_Game.instance.wallCount = 0;
        }

    }
}

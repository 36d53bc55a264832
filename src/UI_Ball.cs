/*
 * Runs the ball that starts a round. Awake picks one of five colors at random and uses it for the
 * sprite, for a trail that fades to transparent, and for a matching C_Touch particle placed at the
 * ball. B_Button, accepted only in the inGame touch state, turns the ball into a dynamic body,
 * launches it upward to a random side, swaps the touch particle for the shoot particles, and calls
 * C_Game.instance.InitGame 1.5 s later.
 */
using UnityEngine;

public class UI_Ball : Iui
{

    Rigidbody2D _rigidBody;
    public TrailRenderer trailRenderer;
    SpriteRenderer spriteRenderer;
    public GameObject shootParticle1;
    public GameObject shootParticle2;
    public Sprite[] ballSprite;

    /// <summary>
    /// Set by GetRandomColor to whichever C_Touch particle was shown, so B_Button can hide it.
    /// </summary>
    GameObject touchparticle;

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Integer Random.Range excludes 5 and yields 0 to 4. ballSprite needs at least five
        // entries, in the same order as the cases in GetRandomColor.
        int num = Random.Range(0, 5);
        Color color = GetRandomColor(num);
        Color clearColor = new Color(color.r, color.g, color.b, 0);
        spriteRenderer.sprite = ballSprite[num];
        trailRenderer.startColor = color;
        trailRenderer.endColor = clearColor;
        trailRenderer.sortingLayerName = "UNIT";
        trailRenderer.sortingOrder = 1;
    }

    public override void B_Button()
    {
        if (C_Touch.instance.touchState == Enum.Touch.inGame)
        {
            _rigidBody.bodyType = RigidbodyType2D.Dynamic;
            _rigidBody.gravityScale = 10;
            int side = Random.Range(0, 2);
            if (side == 0)
            {
                // The direction is (x, 1) with x in [0, 1], normalized. For example, x = 1 gives
                // about (0.71, 0.71) × 1500 ≈ (1061, 1061), and the other branch mirrors this to
                // the left.
                _rigidBody.AddForce(new Vector3(Random.Range(0f, 1f), 1f).normalized * 1500);
            }
            else if (side == 1)
            {
                _rigidBody.AddForce(new Vector3(Random.Range(-1f, 0f), 1f).normalized * 1500);
            }
            touchparticle.SetActive(false);
            shootParticle1.SetActive(true);
            shootParticle2.SetActive(true);
            trailRenderer.enabled = true;
            trailRenderer.time = 2;
            GetComponent<CircleCollider2D>().radius = 0.79f;

            UI_Game.instance.ActiveGameUI();
            // InitGame is invoked by name, so renaming that method breaks the delayed start.
            Invoke("InitGame", 1.5f);
        }
    }

    void InitGame()
    {
        C_Game.instance.InitGame();
    }

    Color GetRandomColor(int i)
    {
        Color color = Color.white;


        switch (i)
        {
            case 0:
                // Color32 converts to Color by dividing each channel by 255, so 230 becomes about
                // 0.90.
                color = new Color32(230, 230, 230, 255);
                C_Touch.instance.whiteParticle.transform.position = gameObject.transform.position;
                C_Touch.instance.whiteParticle.SetActive(true);
                touchparticle = C_Touch.instance.whiteParticle;
                break;
            case 1:
                color = new Color32(0, 88, 190, 255);
                C_Touch.instance.bluePaticle.transform.position = gameObject.transform.position;
                C_Touch.instance.bluePaticle.SetActive(true);
                touchparticle = C_Touch.instance.bluePaticle;
                break;
            case 2:
                color = new Color32(199, 27, 86, 255);
                C_Touch.instance.pinkParticle.transform.position = gameObject.transform.position;
                C_Touch.instance.pinkParticle.SetActive(true);
                touchparticle = C_Touch.instance.pinkParticle;
                break;
            case 3:
                color = new Color32(239, 193, 0, 255);
                C_Touch.instance.yellowParticle.transform.position = gameObject.transform.position;
                C_Touch.instance.yellowParticle.SetActive(true);
                touchparticle = C_Touch.instance.yellowParticle;
                break;
            case 4:
                color = new Color32(137, 224, 0, 255);
                C_Touch.instance.greenParticle.transform.position = gameObject.transform.position;
                C_Touch.instance.greenParticle.SetActive(true);
                touchparticle = C_Touch.instance.greenParticle;
                break;
        }
        return color;
    }
}

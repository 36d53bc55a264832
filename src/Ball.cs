/*
 * Drives one bubble from launch to removal: AddForce makes it a dynamic body and launches it, and
 * a collision (or, for the super bubble, a trigger) runs the handler that SetItems subscribed for
 * its item type. The handlers freeze the bubble, put it back in C_Ball.instance.ballList, attach
 * it to the grid next to the bubble it hit and start C_Ball's explode coroutines.
 * EffectExplodeBall and EffectFallingBall play the removal effects and then deactivate the object.
 * OnDisable resets the object to a still, touchable bubble with no handlers. CheckSelfTouchable
 * decides from the neighbouring cells whether the overlay that marks a bubble as not touchable is
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class Ball : MonoBehaviour
{
    public delegate void ColliderEvent(Collision2D col);
    public delegate void TriggerEvent(Collider2D col);

    public SpriteRenderer spriteRenderer;
    public SpriteRenderer itemRenderer;
    public SpriteRenderer unTouchRenderer;
    public TrailRenderer trailRenderer;

    public ColliderEvent colliderEvent;
    public TriggerEvent triggerEvent;

    /// <summary>
    /// Cell this bubble occupies; AddForce and the effect methods clear that cell through C_Grid,
    /// and CheckSelfTouchable reads its neighbours.
    /// </summary>
    private GridCell _gridPosition;
    private Rigidbody2D _rigidBody;
    private CircleCollider2D _circleCollider;

    /// <summary>
    /// Cached waits so the coroutines do not allocate a new WaitForSeconds on every run.
    /// </summary>
    private WaitForSeconds explodeWaitTime = new WaitForSeconds(0.1f);
    private WaitForSeconds fallingWaitTime = new WaitForSeconds(0.35f);
    private WaitForSeconds removeBallTime = new WaitForSeconds(1.2f);

    private bool touchable;

    private Enum.BallColors _color;
    private Enum.Items _item;

    /// <summary>
    /// True only between a launch and a landing or removal, so a bubble resting in the grid ignores
    /// being hit and only the flying one runs a handler.
    /// </summary>
    private bool isMoving;
    public int x;
    public int y;

    public GameObject nonTouch;

    public GameObject shootParticle1;
    public GameObject shootParticle2;
    public GameObject superParticle;

    public TrailRenderer superBall1;
    public TrailRenderer superBall2;

    public Sprite[] ballColorSprite;
    private GameObject bomb;
    private GameObject particle;

    /// <summary>
    /// Read only by CheckSelfTouchable to choose the edge rules; landing and OnDisable clear it and
    /// checkWall.
    /// </summary>
    public bool edge;
    public bool checkWall;

    /// <summary>
    /// Setting this also shows or hides the nonTouch overlay through SetFade, so assign the
    /// property rather than the field.
    /// </summary>
    public bool Touchable
    {
        get { return touchable; }
        set
        {
            touchable = value;
            SetFade();
        }
    }

    /// <summary>
    /// A re-enabled object would otherwise draw a trail from where it last was, so the trail is
    /// cleared and switched off and the super streaks are shortened to nothing before the bubble
    /// fades in.
    /// </summary>
    void OnEnable()
    {
        trailRenderer.time = 0;
        trailRenderer.Clear();
        trailRenderer.enabled = false;

        superBall1.time = 0;
        superBall2.time = 0;
        FadeIn();
    }

    /// <summary>
    /// Sorting order 2 draws the two super streaks above the normal trail at order 1 on the same
    /// layer.
    /// </summary>
    void Awake()
    {
        Touchable = true;
        _circleCollider = GetComponent<CircleCollider2D>();
        _rigidBody = GetComponent<Rigidbody2D>();
        trailRenderer.sortingLayerName = "UNIT";
        trailRenderer.sortingOrder = 1;
        superBall1.sortingLayerName = "UNIT";
        superBall1.sortingOrder = 2;
        superBall2.sortingLayerName = "UNIT";
        superBall2.sortingOrder = 2;
    }

    /// <summary>
    /// Sets alpha to 0 at once on all three renderers and keeps their RGB, so a later FadeIn only
    /// has to tween alpha back to 1.
    /// </summary>
    public void FadeOut()
    {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);
        itemRenderer.color = new Color(itemRenderer.color.r, itemRenderer.color.g, itemRenderer.color.b, 0);
        unTouchRenderer.color = new Color(unTouchRenderer.color.r, unTouchRenderer.color.g, unTouchRenderer.color.b, 0);
    }

    public void FadeIn()
    {
        spriteRenderer.DOFade(1, 0.2f);
        itemRenderer.DOFade(1, 0.2f);
        unTouchRenderer.DOFade(1, 0.2f);
    }

    /// <summary>
    /// A static body stays in its cell when later shots collide with it; AddForce and
    /// EffectFallingBall switch it back to dynamic.
    /// </summary>
    public void FixPosition()
    {
        _rigidBody.bodyType = RigidbodyType2D.Static;
    }

    /// <summary>
    /// Launches the bubble; whatever force is passed, only its direction counts.
    /// </summary>
    public void AddForce(Vector2 force)
    {
        _rigidBody.bodyType = RigidbodyType2D.Dynamic;
        isMoving = true;
        C_Grid.instance.RemoveBallFromGridCell(GetGridPosition());
        // The force is normalised, so every shot gets the same strength; for example (3, 4)
        // becomes (0.6, 0.8) × 1500 = (900, 1200).
        _rigidBody.AddForce(force.normalized * 1500f, ForceMode2D.Force);

        // A super bubble becomes a trigger on the "Super" layer, so it passes through bubbles and
        // fires OnTriggerEnter2D for each one instead of stopping at the first.
        if (_item == Enum.Items.Super)
        {
            gameObject.layer = LayerMask.NameToLayer("Super");
            _circleCollider.isTrigger = true;
            superParticle.SetActive(true);
            superParticle.GetComponent<SuperParticle>().SetRotation(force.normalized);
            superBall1.gameObject.SetActive(true);
            superBall2.gameObject.SetActive(true);

            superBall1.time = 5;
            superBall2.time = 5;
            // The two streaks swing to ±0.69 local X and back every 0.1 s until the bubble is disabled,
            // while their trail time drops from 5 to 0 over 2 s.
            superBall1.transform.DOLocalMoveX(-0.69f, 0.1f).SetLoops(-1, LoopType.Yoyo);
            superBall2.transform.DOLocalMoveX(0.69f, 0.1f).SetLoops(-1, LoopType.Yoyo);
            superBall1.DOTime(0f, 2f);
            superBall2.DOTime(0f, 2f);

            // The super bubble never lands; after 1.4 s SuperBallDeActive disables it and pushes
            // the board down.
            Invoke("SuperBallDeActive", 1.4f);

            // Super Bubble 습득
            if (!ObscuredPrefs.GetBool("bubbloo_useSuperBubble"))
            {
                // The ObscuredPrefs flag makes the achievement update run only on the first super
                // bubble ever fired.
                C_GPGS.instance.UpdateAchievement("bubbloo_useSuperBubble");
                ObscuredPrefs.SetBool("bubbloo_useSuperBubble", true);
            }

            C_Sound.instance.PlaySuperBall();
        }

        C_Data.instance.ShootBubble += 1;
        // A flying bubble is out of ballList; each collider handler adds it back when it lands.
        C_Ball.instance.ballList.Remove(this);
        shootParticle1.SetActive(true);
        shootParticle2.SetActive(true);
        trailRenderer.enabled = true;
        trailRenderer.time = 5;
    }

    public Enum.BallColors GetBallColor()
    {
        return _color;
    }

    public Enum.Items GetItems()
    {
        return _item;
    }

    /// <summary>
    /// Uses (int)color as the index into ballColorSprite, so the array needs an entry for every
    /// colour value, All included.
    /// </summary>
    public void SetBallColor(Enum.BallColors color)
    {
        _color = color;
        spriteRenderer.sprite = ballColorSprite[(int)color];
        var col = GetRealColor(color);
        trailRenderer.startColor = col;
        // The trail ends in the same colour at zero alpha, so it fades out along its length.
        trailRenderer.endColor = new Color(col.r,col.g,col.b,0);
      
    }
    
    /// <summary>
    /// Swaps the collision behaviour to the one that matches the item.
    /// </summary>
    public void SetItems(Enum.Items item)
    {
        // This must run before _item changes, because it unsubscribes the handler chosen by the
        // old _item; otherwise the old handler would stay subscribed next to the new one.
        UnRegisterAllColliderAndTriggerEvent();
        _item = item;
        itemRenderer.sprite = C_Ball.instance.items[(int)item];
        switch (item)
        {
            case Enum.Items.Normal:
                //This is Normal Ball Item
                RegisterColliderEvent(NormalCollider);
                itemRenderer.sprite = null;
                break;
            case Enum.Items.Rainbow:
                // Rainbow first sets colour All, which also sets the trail colours, and then hides
                // the colour sprite so only the item sprite shows.
                RegisterColliderEvent(RainbowCollider);
                SetBallColor(Enum.BallColors.All);
                spriteRenderer.sprite = null;
                break;
            case Enum.Items.Splash:
                RegisterColliderEvent(SplashCollider);
                spriteRenderer.sprite = null;
                break;
            case Enum.Items.Vertical:
                RegisterColliderEvent(VerticalCollider);
                spriteRenderer.sprite = null;
                trailRenderer.startColor = new Color32(61, 228, 255, 255);
                trailRenderer.endColor = new Color(0, 0, 0, 0);
                break;
            case Enum.Items.Super:
                RegisterTriggerEvent(SuperTrigger);
                trailRenderer.startColor = Color.black;
                trailRenderer.endColor = new Color(0, 0, 0, 0);
                spriteRenderer.sprite = null;
                break;
        }
    }

    /// <summary>
    /// Trail and background light colour for each colour value; any value not listed, such as All,
    /// gives white.
    /// </summary>
    public Color GetRealColor(Enum.BallColors color)
    {
        Color output = Color.white;
        switch (color)
        {
            case Enum.BallColors.White:
                output = new Color32 (230, 230, 230,255);
                break;
            case Enum.BallColors.Blue:
                output = new Color32 (0, 88, 190,255);
                break;
            case Enum.BallColors.Red:
                output = new Color32 (199, 27, 86,255);
                break;
            case Enum.BallColors.Yellow:
                output = new Color32 (239, 193, 0,255);
                break;
            case Enum.BallColors.Green:
                output = new Color32 (137, 224, 0,255);
                break;
        }
        return output;
    }

    /// <summary>
    /// Burst particle colours; only Blue and Yellow differ from GetRealColor.
    /// </summary>
    Color GetParticleColor(Enum.BallColors color)
    {
        Color output = Color.white;
        switch (color)
        {
            case Enum.BallColors.White:
                output = new Color32(230, 230, 230, 255);
                break;
            case Enum.BallColors.Blue:
                output = new Color32(44, 142, 251, 255);
                break;
            case Enum.BallColors.Red:
                output = new Color32(199, 27, 86, 255);
                break;
            case Enum.BallColors.Yellow:
                output = new Color32(255, 212, 32, 255);
                break;
            case Enum.BallColors.Green:
                output = new Color32(137, 224, 0, 255);
                break;
        }
        return output;
    }
   
    /// <summary>
    /// Handles only contacts with objects tagged "ball", and only while this bubble is flying, so
    /// wall bounces never reach the handlers.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("ball") && isMoving)
        {
            colliderEvent(col);
        }
    }

    /// <summary>
    /// Only the super bubble is a trigger, so this path fires only for it while it flies through
    /// other bubbles.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("ball") && isMoving)
        {
            triggerEvent(col);
        }
    }

    public GridCell GetGridPosition()
    {
        return _gridPosition;
    }

    public void SetGridPosition(GridCell grid)
    {
        _gridPosition = grid;
    }

    /// <summary>
    /// Pops a bubble and plays its burst; it is an iterator, so the caller must start it as a
    /// coroutine. The bubble leaves ballList at once, leaves its grid cell after 0.1 s, and
    /// deactivates about 1.2 s later.
    /// </summary>
    public IEnumerator EffectExplodeBall()
    {
        C_Ball.instance.ballList.Remove(this);
        yield return explodeWaitTime;
        gameObject.layer = LayerMask.NameToLayer("Default");
        trailRenderer.enabled = false;
        C_Grid.instance.RemoveBallFromGridCell(GetGridPosition());
        // A burst is spawned only if the bomb pool returns an object; the fade-out and the later
        // deactivation happen either way.
        if (C_Ball.instance.bombPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out bomb))
        {
            var bombBall = bomb.GetComponent<ParticleSystem>().main;
            bombBall.startColor = GetParticleColor(GetBallColor());

            var bombBallChild = bomb.transform.GetChild(0).GetComponent<ParticleSystem>().main;
            bombBallChild.startColor = GetParticleColor(GetBallColor());

            C_Sound.instance.PlayBombBall();
        }

        FadeOut();
        StartCoroutine(RemoveBallEffect());
    }
    /// <summary>
    /// Drops a loose bubble: it turns dynamic with gravity scale 10 and gets a small upward kick to
    /// the left or right. After 0.35 s it scores 1 point, leaves its grid cell, fades and bursts,
    /// and it deactivates 1.2 s later.
    /// </summary>
    public IEnumerator EffectFallingBall()
    {
        C_Ball.instance.ballList.Remove(this);
        _rigidBody.bodyType = RigidbodyType2D.Dynamic;
        gameObject.layer = LayerMask.NameToLayer("Default");
        _rigidBody.gravityScale = 10;
        trailRenderer.enabled = false;

        // Random.Range(0, 2) on ints returns 0 or 1, so each side is chosen half the time.
        if (Random.Range(0,2)==0)
        {
            _rigidBody.AddForce(new Vector3(1, 1) * 250, ForceMode2D.Force);
        }
        else
        {
            _rigidBody.AddForce(new Vector3(-1, 1) * 250, ForceMode2D.Force);
        }


        yield return fallingWaitTime;
     
        C_Data.instance.Score += 1;

        FadeOut();
        C_Grid.instance.RemoveBallFromGridCell(GetGridPosition());
        if (C_Ball.instance.bombPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out bomb))
        {
            var bombBall = bomb.GetComponent<ParticleSystem>().main;
            bombBall.startColor = GetParticleColor(GetBallColor());

            var bombBallChild = bomb.transform.GetChild(0).GetComponent<ParticleSystem>().main;
            bombBallChild.startColor = GetParticleColor(GetBallColor());

            C_Sound.instance.PlayBombBall();
        }

        StartCoroutine(RemoveBallEffect());
    }

    /// <summary>
    /// Deactivating runs OnDisable, which undoes the gravity, layer and trigger changes made by the
    /// effects.
    /// </summary>
    IEnumerator RemoveBallEffect()
    {
        yield return removeBallTime;
        isMoving = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Decides whether the nonTouch overlay is hidden. Super, splash and vertical bubbles are
    /// always touchable; other bubbles are touchable only when two neighbouring cells next to each
    /// other are empty.
    /// </summary>
    public void CheckSelfTouchable()
    {
        if (_item == Enum.Items.Super || _item == Enum.Items.Splash || _item == Enum.Items.Vertical)
        {
            Touchable = true;
            return;
        }

        // The bubble leaves its cell while C_Ball.CheckUnHoldBall runs, and RegisterBallEmpty puts
        // it back on both paths.
        C_Grid.instance.RemoveBallFromGridCell(_gridPosition);
        if (C_Ball.instance.CheckUnHoldBall(this))
        {
            Touchable = false;
            C_Grid.instance.RegisterBallEmpty(_gridPosition, this);
            return;
        }

        C_Grid.instance.RegisterBallEmpty(_gridPosition, this);

        // Edge cells use checks with no wrap-around that start at a different index for each
        // neighbour count; other cells compare every neighbour with the one before it, wrapping
        // around.
        if (edge)
        {
            var balls = C_Grid.instance.GetNeighborCells(GetGridPosition().X, GetGridPosition().Y);
            if (balls.Count == 6)
            {
                // With six neighbours only the pairs at indices 2-3, 3-4 and 4-5 are checked; for
                // example, if entries 3 and 4 hold no ball, the bubble is touchable.
                for (int i = 2; i < balls.Count; i++)
                {
                    if (i == 2)
                    {
                        if (balls[i].Ball == null && balls[i + 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                    else if (i == balls.Count - 1)
                    {
                        if (balls[i].Ball == null && balls[i - 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                    else
                    {
                        if ((balls[i].Ball == null && balls[i - 1].Ball == null)
                            || (balls[i].Ball == null && balls[i + 1].Ball == null))
                        {
                            Touchable = true;
                            return;
                        }
                    }
                }
            }
            else if (balls.Count == 5)
            {
                // With five neighbours only the pairs at indices 2-3 and 3-4 are checked.
                for (int i = 2; i < balls.Count; i++)
                {
                    if (i == 2)
                    {
                        if (balls[i].Ball == null && balls[i + 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                    else if (i == 3)
                    {
                        if (balls[i].Ball == null && balls[i + 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                }
            }
            else if (balls.Count == 4)
            {
                // With four neighbours, or any other count, any two entries next to each other
                // from index 0 count; the i + 1 bound always holds inside this loop.
                for (int i = 0; i < balls.Count - 1; i++)
                {
                    if (i + 1 < balls.Count && balls[i].Ball == null && balls[i + 1].Ball == null)
                    {
                        Touchable = true;
                        return;
                    }
                }
            }
            else
            {
                for (int i = 0; i < balls.Count - 1; i++)
                {
                    if (i + 1 < balls.Count && balls[i].Ball == null && balls[i + 1].Ball == null)
                    {
                        Touchable = true;
                        return;
                    }
                }
            }
        }
        else
        {
            var balls = C_Grid.instance.GetNeighborCells(GetGridPosition().X, GetGridPosition().Y);
            if (balls.Count > 2)
            {
                // Index 0 is paired with the last entry, so the neighbour list is treated as a
                // ring; with three or fewer entries no check runs and the bubble ends untouchable.
                for (int i = 0; i < balls.Count; i++)
                {
                    if (i == 0)
                    {
                        if (balls[i].Ball == null && balls[balls.Count - 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                    else
                    {
                        if (balls[i].Ball == null && balls[i - 1].Ball == null)
                        {
                            Touchable = true;
                            return;
                        }
                    }
                }
            }
        }
        // Reached only when no pair of empty neighbours was found.
        Touchable = false;
    }

    /// <summary>
    /// The overlay is the only visual that marks a bubble as not touchable; the bubble's own
    /// sprites are left alone.
    /// </summary>
    void SetFade()
    {
        if (Touchable)
        {
            nonTouch.SetActive(false);
        }
        else
        {
            nonTouch.SetActive(true);
        }
    }
    /// <summary>
    /// Landing of a normal bubble: it stops the flight visuals, freezes, rejoins ballList and is
    /// attached next to the bubble it hit.
    /// </summary>
    void NormalCollider(Collision2D col)
    {
        // C_Game's wallCount goes back to 0 on every landing; each landing handler does this.
        C_Game.instance.wallCount = 0;
		C_Sound.instance.PlayColliderBall();

        shootParticle1.SetActive(false);
        shootParticle2.SetActive(false);
        trailRenderer.time = 0;
        FixPosition();

        C_Ball.instance.ballList.Add(this);

        // When AssignBulletToGrid returns true, the matching bubbles from GetExplodedColorBall
        // shake first and the explosion starts once this bubble's own shake finishes; when it
        // returns false, the game goes back to the Playing state.
        if (C_Ball.instance.AssignBulletToGrid(this, col.gameObject.GetComponent<Ball>().GetGridPosition()))
        {
            var cells = C_Ball.instance.GetExplodedColorBall(this);
            foreach (var gridCell in cells)
            {
                gridCell.Ball.transform.DOShakeScale(0.05f, 0.2f, 5, 90);
            }
            gameObject.transform.DOShakeScale(0.05f, 0.2f, 5, 90).OnComplete(() =>  //충돌 흔들림 효과 value 수정 하여 신호 강도 조절
              {
                  // Started on C_Ball, so the explosion keeps running even if this bubble is
                  // deactivated while it runs, which would stop coroutines owned by this object.
                  C_Ball.instance.StartCoroutine(C_Ball.instance.ExplodeSameColorBall(this));
              });
        }
        else
        {
            C_Game.instance.gameState = Enum.Game.Playing;
        }

        // A pooled glow is tinted with the bubble colour, scaled randomly between 2 and 4, and
        // faded out over 4 s.
        if (C_Ball.instance.backgroundLightPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out particle))
        {
            var sr = particle.GetComponent<SpriteRenderer>();
            sr.color = GetRealColor(GetBallColor());
            var rand = Random.Range(2f, 4f);
            particle.transform.localScale = new Vector3(rand, rand, 1);
            sr.DOFade(0, 4f);
        }

        // Clearing isMoving makes later contacts with this resting bubble do nothing.
        isMoving = false;
        checkWall = false;
        edge = false;
    }

    /// <summary>
    /// Rainbow landing: after it is attached to the grid, every colour is tried in turn to collect
    /// bubbles to explode.
    /// </summary>
    void RainbowCollider(Collision2D col)
    {
        // 무지개 버블 얻기
        if (!ObscuredPrefs.GetBool("bubbloo_useRainbowBubble"))
        {
            C_GPGS.instance.UpdateAchievement("bubbloo_useRainbowBubble");
            ObscuredPrefs.SetBool("bubbloo_useRainbowBubble", true);
        }

        C_Game.instance.wallCount = 0;
        bool isExplode = false;
        shootParticle1.SetActive(false);
        shootParticle2.SetActive(false);
        trailRenderer.time = 0;
        

        gameObject.transform.DOShakeScale(0.2f, 0.2f, 5, 90);

        FixPosition();

        C_Ball.instance.ballList.Add(this);

        // The colour here is still All from SetItems, so GetRealColor gives a white glow.
        if (C_Ball.instance.backgroundLightPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out particle))
        {
            var sr = particle.GetComponent<SpriteRenderer>();
            sr.color = GetRealColor(GetBallColor());
            var rand = Random.Range(2f, 4f);
            particle.transform.localScale = new Vector3(rand, rand, 1);
            sr.DOFade(0, 4f);
        }

        if (C_Ball.instance.AssignBulletToGrid(this, col.gameObject.GetComponent<Ball>().GetGridPosition()))
        {
            // Casts indexes 1 to 5 to colours and keeps the bubble's colour set to each one while
            // C_Ball collects matches; the bubble ends on colour 5.
            for (int i = 1; i < 6; i++)
            {
                SetBallColor((Enum.BallColors)i);
                if (C_Ball.instance.CollectRainbowExplodeList(this))
                {
                    isExplode = true;
                }
            }

            // If no colour matched, nothing bursts and the board is pushed down.
            if (isExplode)
            {
                C_Sound.instance.PlayRainbowBall();
                C_Ball.instance.StartCoroutine(C_Ball.instance.ExplodeRainbowBall(this));
            }
            else
            {
                C_Sound.instance.PlayColliderBall();
                C_Ball.instance.PushDown();
            }
        }
        else
        {
            C_Game.instance.gameState = Enum.Game.Playing;
        }

        isMoving = false;
        checkWall = false;
        edge = false;
    }

    /// <summary>
    /// Splash landing: the achievement flag and the sound play first, and then ExplodeSplash starts
    /// whatever AssignBulletToGrid returns.
    /// </summary>
    void SplashCollider(Collision2D col)
    {
        // 스플래시 버블 습득
        if (!ObscuredPrefs.GetBool("bubbloo_useSplashBubble"))
        {
            C_GPGS.instance.UpdateAchievement("bubbloo_useSplashBubble");
            ObscuredPrefs.SetBool("bubbloo_useSplashBubble", true);
        }

        C_Sound.instance.PlaySplashBall();
        C_Game.instance.wallCount = 0;
        shootParticle1.SetActive(false);
        shootParticle2.SetActive(false);
        trailRenderer.time = 0;
        trailRenderer.enabled = false;

        gameObject.transform.DOShakeScale(0.2f, 0.2f, 5, 90);

        FixPosition();

        C_Ball.instance.ballList.Add(this);

        if (C_Ball.instance.backgroundLightPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out particle))
        {
            var sr = particle.GetComponent<SpriteRenderer>();
            sr.color = GetRealColor(GetBallColor());
            var rand = Random.Range(2f, 4f);
            particle.transform.localScale = new Vector3(rand, rand, 1);
            sr.DOFade(0, 4f);
        }

        C_Ball.instance.AssignBulletToGrid(this, col.gameObject.GetComponent<Ball>().GetGridPosition());
        C_Ball.instance.StartCoroutine(C_Ball.instance.ExplodeSplash(this, false));

        isMoving = false;
        checkWall = false;
        edge = false;
    }

    /// <summary>
    /// Vertical landing follows the splash pattern, but starts ExplodeVertical, and the bubble
    /// rejoins ballList before it is attached to the grid.
    /// </summary>
    void VerticalCollider(Collision2D col)
    {


        C_Sound.instance.PlayVerticalBall();
        C_Game.instance.wallCount = 0;
        shootParticle1.SetActive(false);
        shootParticle2.SetActive(false);
        trailRenderer.time = 0;
        trailRenderer.enabled = false;

        gameObject.transform.DOShakeScale(0.2f, 0.2f, 5, 90);

        FixPosition();

        if (C_Ball.instance.backgroundLightPools.TryGetNextObject(gameObject.transform.position, Quaternion.identity, out particle))
        {
            var sr = particle.GetComponent<SpriteRenderer>();
            sr.color = GetRealColor(GetBallColor());
            var rand = Random.Range(2f, 4f);
            particle.transform.localScale = new Vector3(rand, rand, 1);
            sr.DOFade(0, 4f);
        }

        C_Ball.instance.ballList.Add(this);
        C_Ball.instance.AssignBulletToGrid(this, col.gameObject.GetComponent<Ball>().GetGridPosition());
        C_Ball.instance.StartCoroutine(C_Ball.instance.ExplodeVertical(this, false));

        isMoving = false;
        checkWall = false;
        edge = false;
    }

    /// <summary>
    /// Runs once for each bubble the super bubble passes through and explodes just that bubble; col
    /// is tagged "ball", so it is expected to carry a Ball.
    /// </summary>
    void SuperTrigger(Collider2D col)
    {
        Ball ball = col.GetComponent<Ball>();
        C_Ball.instance.StartCoroutine(C_Ball.instance.ExplodeOneBall(ball));
    }

    /// <summary>
    /// The Invoke target named in AddForce: it ends the super shot by deactivating the bubble and
    /// pushing the board down.
    /// </summary>
    void SuperBallDeActive()
    {
        superParticle.SetActive(false);
        gameObject.SetActive(false);
        C_Ball.instance.PushDown();
    }

    /// <summary>
    /// Delegates are multicast; adding the same handler twice would run it twice, which is why
    /// SetItems unsubscribes first.
    /// </summary>
    void RegisterColliderEvent(ColliderEvent e)
    {
        colliderEvent += e;
    }

    void UnRegisterColliderEvent(ColliderEvent e)
    {
        colliderEvent -= e;
    }

    void RegisterTriggerEvent(TriggerEvent e)
    {
        triggerEvent += e;
    }

    void UnRegisterTriggerEvent(TriggerEvent e)
    {
        triggerEvent -= e;
    }

    /// <summary>
    /// Resets the object to a resting normal bubble on the "Ball" layer so it can be used again.
    /// Tweens on this transform and on the two super streaks are killed.
    /// </summary>
    void OnDisable()
    {
        FixPosition();
        transform.DOKill();
        superBall1.transform.DOKill();
        superBall2.transform.DOKill();
        gameObject.layer = LayerMask.NameToLayer("Ball");
        Touchable = true;
        isMoving = false;
        _circleCollider.isTrigger = false;
        checkWall = false;
        edge = false;
        shootParticle1.SetActive(false);
        shootParticle2.SetActive(false);
        superBall1.gameObject.SetActive(false);
        superBall2.gameObject.SetActive(false);
        // The colour sprite is reset from the items array at index 0.
        spriteRenderer.sprite = C_Ball.instance.items[0];
        _rigidBody.gravityScale = 0;
        UnRegisterAllColliderAndTriggerEvent();
    }

    /// <summary>
    /// Removes the handler that matches the current _item; removing a handler that is not
    /// subscribed does nothing, so repeat calls from OnDisable and SetItems are harmless.
    /// </summary>
    void UnRegisterAllColliderAndTriggerEvent()
    {
        switch (_item)
        {
            case Enum.Items.Normal:
                UnRegisterColliderEvent(NormalCollider);
                break;
            case Enum.Items.Rainbow:
                UnRegisterColliderEvent(RainbowCollider);
                break;
            case Enum.Items.Splash:
                UnRegisterColliderEvent(SplashCollider);
                break;
            case Enum.Items.Vertical:
                UnRegisterColliderEvent(VerticalCollider);
                break;
            case Enum.Items.Super:
                UnRegisterTriggerEvent(SuperTrigger);
                break;
        }
    }

}

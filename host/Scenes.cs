// The engine's part: the three scenes the scripts load, built as the editor would have wired them (blank placeholder art and sound).
using System;
using System.Linq;
using DG.Tweening;
using EZObjectPools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        /// <summary>
        /// Each name is the key its builder is registered under in Register, and Start loads Splash
        /// through the same constant.
        /// </summary>
        public const string Splash = "00. Splash", Load = "01. Load", Game = "02. Game";
        /// <summary>
        /// Kept from Register until the Load scene is built, where it is handed to C_Data, so it
        /// has to be set before that scene loads.
        /// </summary>
        static bool clearData;

        /// <summary>The project's settings (layers and their collisions) and a builder for each scene.</summary>
        public static void Register(bool clearDataOnQuit = false)
        {
            clearData = clearDataOnQuit;
            // Layers 8 to 10 are named here, before any NameToLayer("Ball"), ("Super") or ("Wall")
            // lookup in the builders, which run only when their lambdas are invoked.
            LayerMask.layerNames[8] = "Ball";
            LayerMask.layerNames[9] = "Super";
            LayerMask.layerNames[10] = "Wall";
            // Falling bubbles ("Default") and buttons ("UI") touch nothing.
            for (int layer = 0; layer < 32; layer++)
            {
                // The loop covers all 32 layers, so Default and UI also ignore themselves and each
                // other.
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Default"), layer);
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("UI"), layer);
            }
            // Each builder is wrapped in a lambda, so nothing is built at registration time.
            Engine.RegisterScene(Splash, () => Build(Splash, BuildSplash));
            Engine.RegisterScene(Load, () => Build(Load, BuildLoad));
            Engine.RegisterScene(Game, () => Build(Game, BuildGame));
        }

        static void Build(string name, Func<GameObject[]> builder)
        {
            // Prints a "[scene]" marker line to standard output, where it appears among the
            // command and Show output.
            Console.WriteLine("[scene] " + name);
            // Roots are activated in array order, so each builder's return order sets the order
            // their Awake methods run. In Load, controller comes last, after C_AD, C_GPGS, C_InApp
            // and C_Sound have set their static instances.
            foreach (GameObject root in builder()) root.SetActive(true);
        }

        // Roots are built inactive, wired, then activated in order, so each Awake finds its fields set.
        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
        {
            var go = new GameObject(name);
            // The position is local, so x, y and z are offsets from the parent: a button at y 4.55
            // under an icon at y 5 under a root at the origin lands at world y 9.55.
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            // The child copies its parent's layer when created, so the Walls root sets its layer
            // before Wall adds children, and Button overrides the layer afterwards.
            go.layer = parent.layer;
            // An active child of an inactive root still stays inactive in the hierarchy until
            // Build activates the root.
            go.SetActive(active);
            return go;
        }

        static SpriteRenderer Art(GameObject go, string sprite, float alpha = 1)
        {
            var sr = go.AddComponent<SpriteRenderer>();
            // Each sprite is named after its role, and Show prints that name.
            sr.sprite = new Sprite(sprite);
            // The white tint keeps the sprite's own colours; alpha 0 starts it invisible, and Show
            // omits sprites at alpha 0.
            sr.color = new Color(1, 1, 1, alpha);
            return sr;
        }

        static TextMesh Text(GameObject go, string text)
        {
            var tm = go.AddComponent<TextMesh>();
            tm.text = text;
            return tm;
        }

        static ParticleSystem Particle(string name, GameObject parent, bool active = true) =>
            Make(name, parent, active: active).AddComponent<ParticleSystem>();

        /// <summary>A button: its sprite, a box collider on the "UI" layer and its Iui.</summary>
        static T Button<T>(string name, GameObject parent, float x, float y, float z, float w = 1.4f, float h = 1.4f) where T : Iui, new()
        {
            GameObject go = Make(name, parent, x, y, z);
            // This is set after Make, overriding the copied layer, so every button sits on UI
            // whatever its parent's layer is.
            go.layer = LayerMask.NameToLayer("UI");
            Art(go, name);
            // This box is what C_Touch's OverlapPoint finds before it looks for the Iui added
            // next; the default size is 1.4 by 1.4.
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
            return go.AddComponent<T>();
        }

        static GameObject[] BuildSplash()
        {
            GameObject splash = Root("SplashScreen");
            // The splash root's one child holds the Image the SplashScreen is given.
            splash.AddComponent<SplashScreen>().image = Make("Logo", splash).AddComponent<Image>();
            return new[] { splash };
        }

        static GameObject[] BuildLoad()
        {
            GameObject controller = Root("C_Controller"), data = Root("C_Data"), scene = Root("C_Scene"), inApp = Root("C_InApp"),
                ad = Root("C_AD"), gpgs = Root("C_GPGS"), sound = Root("C_Sound"), fps = Root("FPSCounter");
            // FrameSetting sits on the same root as C_Controller and is handed to it before the
            // root activates.
            controller.AddComponent<C_Controller>().frameSetting = controller.AddComponent<FrameSetting>();
            // The --clear-data flag reaches the game only here, through the static field set in
            // Register.
            data.AddComponent<C_Data>().clearData = clearData;
            scene.AddComponent<C_Scene>();
            inApp.AddComponent<C_InApp>();
            ad.AddComponent<C_AD>();
            gpgs.AddComponent<C_GPGS>();
            fps.AddComponent<FPSCounter>();
            // All ten clip fields of C_Sound get a named clip before the root activates, along
            // with the AudioSource they play on.
            C_Sound s = sound.AddComponent<C_Sound>();
            s.audioSource = sound.AddComponent<AudioSource>();
            s.superBall = new AudioClip("superBall");
            s.bombBall = new AudioClip("bombBall");
            s.colliderBall = new AudioClip("colliderBall");
            s.rainbowBall = new AudioClip("rainbowBall");
            s.splashBall = new AudioClip("splashBall");
            s.verticalBall = new AudioClip("verticalBall");
            s.crashWall = new AudioClip("crashWall");
            s.gameEnd = new AudioClip("gameEnd");
            s.newScore = new AudioClip("newScore");
            s.gameOver = new AudioClip("gameOver");
            // The controller is listed last although it was created first, so it activates after
            // every other manager.
            var roots = new[] { data, scene, inApp, ad, gpgs, sound, fps, controller };
            // Every root of this scene gets DontDestroy, while the Game scene's roots get none.
            foreach (GameObject root in roots) root.AddComponent<DontDestroy>();
            return roots;
        }

        static GameObject[] BuildGame()
        {
            GameObject game = Root("C_Game"), grid = Root("C_Grid"), pivot = Root("PivotGrid"), balls = Root("C_Ball"),
                touch = Root("C_Touch"), dead = Root("DeadLine"), walls = Root("Walls"), ui = Root("UI_Game");

            // The level is given 8 columns, 20 rows, 5 initial rows and 4 colours before C_Game's
            // Awake runs.
            game.AddComponent<C_Game>().level = new LevelProfile { initGridColumn = 8, initGridRow = 20, initRow = 5, numColor = 4 };
            grid.AddComponent<C_Grid>();

            // The grid's cell (0, 0) sits at the pivot; eight columns of 1.4 fill the screen's 10.8 between the walls.
            pivot.transform.position = new Vector3(-5.6f, 9.6f, 0);
            // The dead line's trigger box, set below, spans x from -6 to 6 at y -5.
            dead.transform.position = new Vector3(0, -5f, 0);
            dead.layer = LayerMask.NameToLayer("Wall");
            dead.SetActive(false);
            // Its renderer is kept so BuildUI can pass it to UI_Game.
            SpriteRenderer deadLineRenderer = Art(dead, "deadLine");
            var deadBox = dead.AddComponent<BoxCollider2D>();
            deadBox.size = new Vector2(12, 0.2f);
            deadBox.isTrigger = true;
            dead.AddComponent<DeadLine>();

            C_Ball c = balls.AddComponent<C_Ball>();
            // The item sprites are in this fixed order, with index 0 named "normal".
            c.items = new[] { "normal", "rainbow", "splash", "super", "vertical" }.Select(n => new Sprite(n)).ToArray();
            c.PivotGrid = pivot.transform;
            c.deadLine = dead.transform;
            // The ball pool is held by the pivot, while each effect pool gets its own child of
            // C_Ball.
            c.ballPools = Pool(pivot, BallPrefab);
            // Each template call builds a new inactive root with its components, so every pooled
            // object starts hidden and fully wired.
            c.bombPools = Pool(Make("BombPool", balls), () =>
            {
                GameObject bomb = Root("Bomb");
                bomb.AddComponent<ParticleSystem>();
                Particle("Sparks", bomb);
                return bomb;
            });
            c.lightPools = Pool(Make("LightPool", balls), () =>
            {
                GameObject light = Root("Light");
                light.AddComponent<LightParticle>().lineRenderer = light.AddComponent<LineRenderer>();
                return light;
            });
            c.backgroundLightPools = Pool(Make("GlowPool", balls), () =>
            {
                GameObject glow = Root("Glow");
                Art(glow, "glow");
                return glow;
            });
            c.verticalParticlePools = Pool(Make("VerticalPool", balls), () =>
            {
                GameObject line = Root("VerticalLine");
                line.AddComponent<DeActiveSelf>().lineRenderer = line.AddComponent<LineRenderer>();
                return line;
            });
            GameObject rainbows = Make("Rainbows", balls);
            // 120 rainbow Images are made at fill 0, so Show lists none of them until a script
            // raises their fill above 0.
            c.rainbows = Enumerable.Range(0, 120).Select(i =>
            {
                Image image = Make("Rainbow" + i, rainbows).AddComponent<Image>();
                image.fillAmount = 0;
                return image;
            }).ToArray();

            C_Touch t = touch.AddComponent<C_Touch>();
            // The particles start inactive, and the aim line below does too; C_Touch enables the
            // line when a bubble is selected and hides it on release.
            t.whiteParticle = Particle("WhiteParticle", touch, false).gameObject;
            t.bluePaticle = Particle("BlueParticle", touch, false).gameObject;
            t.pinkParticle = Particle("PinkParticle", touch, false).gameObject;
            t.yellowParticle = Particle("YellowParticle", touch, false).gameObject;
            t.greenParticle = Particle("GreenParticle", touch, false).gameObject;
            GameObject aim = Make("ObstacleLine", touch, active: false);
            t.obstacleLine = aim.AddComponent<ObstacleLine>();
            t.obstacleLine.lineRenderer = aim.AddComponent<LineRenderer>();

            // This is set before Wall builds the children, so each wall copies the Wall layer.
            walls.layer = LayerMask.NameToLayer("Wall");
            // The side walls, 1 wide and centred at x ±6.1, have inner faces at ±5.6. The top wall
            // at y 10.1 has its lower face at 9.6. These match the pivot at (-5.6, 9.6).
            Wall(walls, "LeftWall", -6.1f, 0, 1, 40);
            Wall(walls, "RightWall", 6.1f, 0, 1, 40);
            Wall(walls, "TopWall", 0, 10.1f, 14, 1);

            // The UI is built last because it needs the pivot, the dead line and the line's
            // renderer made above.
            BuildUI(ui, pivot, dead, deadLineRenderer);
            return new[] { game, grid, pivot, balls, touch, dead, walls, ui };
        }

        static EZObjectPool Pool(GameObject holder, Func<GameObject> template)
        {
            EZObjectPool pool = holder.AddComponent<EZObjectPool>();
            // Only the template is set here; the pool is returned so it can be stored in a C_Ball
            // field.
            pool.template = template;
            return pool;
        }

        static void Wall(GameObject parent, string name, float x, float y, float w, float h)
        {
            GameObject wall = Make(name, parent, x, y);
            wall.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
            wall.AddComponent<Wall>();
            wall.AddComponent<WallParticle>();
        }

        /// <summary>The bubble prefab: the pool's maker.</summary>
        static GameObject BallPrefab()
        {
            // Built as an inactive root, so all Ball fields are set before the object is first
            // activated.
            GameObject go = Root("Ball");
            go.tag = "ball";
            go.layer = LayerMask.NameToLayer("Ball");
            SpriteRenderer main = go.AddComponent<SpriteRenderer>();
            var body = go.AddComponent<Rigidbody2D>();
            // A static body with zero gravity, so a placed bubble stays where it is.
            body.bodyType = RigidbodyType2D.Static;
            body.gravityScale = 0;
            // A radius of 0.65 makes each bubble 1.3 wide.
            go.AddComponent<CircleCollider2D>().radius = 0.65f;
            TrailRenderer trail = go.AddComponent<TrailRenderer>();
            Ball ball = go.AddComponent<Ball>();
            ball.spriteRenderer = main;
            ball.trailRenderer = trail;
            ball.itemRenderer = Make("Item", go).AddComponent<SpriteRenderer>();
            ball.nonTouch = Make("NonTouch", go);
            ball.unTouchRenderer = Art(ball.nonTouch, "nonTouch");
            ball.shootParticle1 = Particle("ShootParticle1", go, false).gameObject;
            ball.shootParticle2 = Particle("ShootParticle2", go, false).gameObject;
            ball.superParticle = Make("SuperParticle", go, active: false);
            ball.superParticle.AddComponent<ParticleSystem>();
            ball.superParticle.AddComponent<SuperParticle>();
            ball.superBall1 = Make("SuperBall1", go, active: false).AddComponent<TrailRenderer>();
            ball.superBall2 = Make("SuperBall2", go, active: false).AddComponent<TrailRenderer>();
            // System.Enum is spelled out because Enum here names the game's own type that holds
            // BallColors. GetNames gives one name per colour in the enum's value order, and each
            // becomes a sprite of that name.
            ball.ballColorSprite = System.Enum.GetNames(typeof(Enum.BallColors)).Select(n => new Sprite(n)).ToArray();
            return go;
        }

        static void BuildUI(GameObject root, GameObject pivot, GameObject dead, SpriteRenderer deadLineRenderer)
        {
            UI_Game ui = root.AddComponent<UI_Game>();
            ui.pivot = pivot;
            ui.deadLine = dead;
            ui.deadLineRenderer = deadLineRenderer;
            ui.warning = Make("Warning", dead);
            // The warning is a child of the dead line, so it sits at the line's position, and it
            // starts at alpha 0.
            ui.warningRenderer = Art(ui.warning, "warning", 0);
            ui.deadLineGreen = new Color(0.35f, 0.9f, 0.35f, 1);
            ui.deaddLineRed = new Color(0.9f, 0.15f, 0.2f, 1);
            ui.tutorialFinger = Make("TutorialFinger", root, active: false);
            Art(ui.tutorialFinger, "finger");

            // Background, behind everything (z 10); a tap on it does nothing.
            ui.backgroundUI = Make("BackgroundUI", root);
            // The background box, 12 by 20 at the origin, covers x from -6 to 6 and y from -10 to
            // 10.
            UI_Background background = Button<UI_Background>("Background", ui.backgroundUI, 0, 0, 10, 12, 20);
            background.gameObject.AddComponent<BackGroundAni>().animator = background.gameObject.AddComponent<Animator>();
            // InGameBackground sits at z 9, just in front of the background, and starts at alpha
            // 0.
            ui.inGameBackground = Art(Make("InGameBackground", ui.backgroundUI, 0, 0, 9), "inGameBackground", 0);
            ui.outlineGradient = new[] { Art(Make("OutlineLeft", ui.backgroundUI, -5.2f, 0, 8), "outline"), Art(Make("OutlineRight", ui.backgroundUI, 5.2f, 0, 8), "outline") };
            GameObject streak = Make("Streak", ui.backgroundUI, -5.38f, 5.14f, -1);
            GoToRight goToRight = streak.AddComponent<GoToRight>();
            goToRight.tr = streak.AddComponent<TrailRenderer>();
            goToRight.sr = Art(streak, "streak", 0);

            // Lobby: the icons slide in to the screen's edges (y ±9.6).
            ui.lobbyUI = Make("LobbyUI", root);
            UI_LobbyObject lobby = ui.lobbyUiObject = ui.lobbyUI.AddComponent<UI_LobbyObject>();
            lobby.topIcon = Make("LobbyTopIcon", ui.lobbyUI, 0, 5);
            // With the top icon at y 5, NoAds ends at world y 9.55. The bottom buttons at -5 -
            // 4.61 end at -9.61.
            lobby.noAds = Button<UI_NoAds>("NoAds", lobby.topIcon, -4, 4.55f, -1).gameObject;
            Button<UI_Restore>("Restore", lobby.topIcon, -2.4f, 4.55f, -1);
            lobby.bottomIcon = Make("LobbyBottomIcon", ui.lobbyUI, 0, -5);
            Button<UI_LB>("Leaderboard", lobby.bottomIcon, -3, -4.61f, -1);
            Button<UI_Achivement>("Achievements", lobby.bottomIcon, 0, -4.61f, -1);
            Button<UI_MoreGames>("MoreGames", lobby.bottomIcon, 3, -4.61f, -1);
            Button<UI_Facebook>("Facebook", ui.lobbyUI, 2.4f, 9.55f, -1);
            Button<UI_Youtube>("Youtube", ui.lobbyUI, 4, 9.55f, -1);
            lobby.title = Make("Title", ui.lobbyUI, 0, 6);
            Art(lobby.title, "title");
            lobby.text = Make("TapText", ui.lobbyUI, 0, -6.5f);
            Text(lobby.text, "TAP THE BUBBLE");
            lobby.text.AddComponent<Blink>().text = true;
            lobby.triangle = Make("Triangle", ui.lobbyUI, 0, -2.5f);
            Art(lobby.triangle, "triangle");
            lobby.bestScoreCanvas = Make("BestScoreCanvas", ui.lobbyUI, 0, 3.5f);
            Make("LobbyBestScore", lobby.bestScoreCanvas).AddComponent<TextMeshPro>().gameObject.AddComponent<UI_BestScore>();
            lobby.textBubbles = new[] { "Tap me!", "Pull me!", "Fling me!" }
                .Select((s, i) => { GameObject b = Make("TextBubble" + i, ui.lobbyUI, 1.6f, 1.8f, -1, false); Text(b, s); return b; }).ToArray();
            GameObject lb = Make("LobbyBall", ui.lobbyUI, 0, 0, -1);
            // The lobby ball's layer is set to UI after Make copied its parent's. It gets a static
            // body and a collider of radius 0.8.
            lb.layer = LayerMask.NameToLayer("UI");
            lb.AddComponent<SpriteRenderer>();
            lb.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            lb.AddComponent<CircleCollider2D>().radius = 0.8f;
            UI_Ball lobbyBall = lb.AddComponent<UI_Ball>();
            lobbyBall.trailRenderer = lb.AddComponent<TrailRenderer>();
            lobbyBall.shootParticle1 = Particle("LobbyShootParticle1", lb, false).gameObject;
            lobbyBall.shootParticle2 = Particle("LobbyShootParticle2", lb, false).gameObject;
            lobbyBall.ballSprite = new[] { "White", "Blue", "Red", "Yellow", "Green" }.Select(n => new Sprite(n)).ToArray();

            // Game: a top bar that slides down, the score and the ads badge.
            ui.gameUI = Make("GameUI", root, active: false);
            UI_GameObject gameObjects = ui.gameUiObject = ui.gameUI.AddComponent<UI_GameObject>();
            gameObjects.topIcon = Make("GameTopIcon", ui.gameUI, 0, 5);
            // Pause ends at world y 5 + 9 = 14, above the top edge, until its bar moves down.
            Button<UI_Pause>("Pause", gameObjects.topIcon, -4.4f, 9f, -1, 1.2f, 1.2f);
            Button<UI_Tutorial>("Tutorial", gameObjects.topIcon, -2.9f, 9f, -1, 1.2f, 1.2f);
            GameObject score = Make("Score", gameObjects.topIcon, 3, 9f, -1);
            Text(score, "0");
            ui.score = score.AddComponent<TextMeshScript>();
            gameObjects.badge = Make("GameBadge", ui.gameUI, 4.6f, 7.4f, -1, false);
            Art(gameObjects.badge, "badge");

            // Pause (z -5): its buttons grow to a tiny scale, so their boxes are large.
            ui.pauseUI = Make("PauseUI", root, active: false);
            UI_PauseObject pause = ui.pauseUiObject = ui.pauseUI.AddComponent<UI_PauseObject>();
            pause.background = Art(Make("PauseBackground", ui.pauseUI, 0, 0, -4), "dim");
            // The pause popup starts at y -22, far below the ±9.6 edges, with its buttons riding
            // on it.
            pause.popup = Make("PausePopup", ui.pauseUI, 0, -22);
            pause.title = Text(Make("PauseTitle", pause.popup, 0, 3, -5), "PAUSE");
            UI_Sound soundButton = Button<UI_Sound>("Sound", pause.popup, -2.6f, 0, -5, 1.6f / 0.005985311f, 1.6f / 0.004066384f);
            soundButton.spriteRenderer = soundButton.GetComponent<SpriteRenderer>();
            // The sound button starts showing soundOn, and the same sprite is stored as its on
            // state.
            soundButton.soundOn = soundButton.spriteRenderer.sprite = new Sprite("soundOn");
            soundButton.soundOff = new Sprite("soundOff");
            pause.sound = soundButton.gameObject;
            pause.play = Button<UI_Resume>("Resume", pause.popup, 0, 0, -5, 1.6f / 0.005985311f, 1.6f / 0.004066384f).gameObject;
            pause.home = Button<UI_Home>("PauseHome", pause.popup, 2.6f, 0, -5, 1.6f / 0.005985311f, 1.6f / 0.004066384f).gameObject;

            // One more (z -5).
            ui.onemoreUI = Make("OnemoreUI", root, active: false);
            UI_OnemoreObject oneMore = ui.oneMoreUiObject = ui.onemoreUI.AddComponent<UI_OnemoreObject>();
            oneMore.background = Art(Make("OnemoreBackground", ui.onemoreUI, 0, 0, -4), "dim");
            // The one-more popup starts at y -20, below the screen.
            oneMore.popup = Make("OnemorePopup", ui.onemoreUI, 0, -20);
            oneMore.title = Make("OnemoreTitle", oneMore.popup, 0, 3, -5);
            Text(oneMore.title, "ONE MORE?");
            oneMore.video = Make("Video", oneMore.popup, 0, 1, -5);
            Art(oneMore.video, "video");
            oneMore.yes = Button<UI_OneMoreYes>("OneMoreYes", oneMore.popup, -1.8f, -2, -5, 1.6f / 0.003982303f, 1.2f / 0.004515882f).gameObject;
            oneMore.no = Button<UI_OneMoreNo>("OneMoreNo", oneMore.popup, 1.8f, -2, -5, 1.6f / 0.003982303f, 1.2f / 0.004515882f).gameObject;

            // Game over (z -4): the script slides each block to the middle; their children keep them apart.
            ui.gameOverUI = Make("GameOverUI", root, active: false);
            UI_GameOverObject over = ui.gameOverUiObject = ui.gameOverUI.AddComponent<UI_GameOverObject>();
            // Each game-over block sits at the origin; its children carry the offsets: label at 5,
            // score at 2, best at -0.5, icons at -6.
            over.gameOverText = Make("GameOverText", ui.gameOverUI);
            Text(Make("GameOverLabel", over.gameOverText, 0, 5, -4), "GAME OVER").gameObject.AddComponent<FadeIn>();
            // NEW SCORE shares the GAME OVER label's position, y 5, and starts inactive.
            over.newScoreObject = Make("NewScore", ui.gameOverUI, 0, 5, -4, false);
            Text(over.newScoreObject, "NEW SCORE").gameObject.AddComponent<FadeIn>();
            over.scoreObject = Make("ScoreObject", ui.gameOverUI);
            over.score = Text(Make("GameOverScore", over.scoreObject, 0, 2, -4), "0");
            over.score.gameObject.AddComponent<UI_CurrentScore>();
            over.bestScoreObject = Make("BestScoreObject", ui.gameOverUI);
            Make("GameOverBestScore", over.bestScoreObject, 0, -0.5f, -4).AddComponent<TextMeshPro>().gameObject.AddComponent<UI_BestScore>();
            over.bottomIcon = Make("GameOverBottomIcon", ui.gameOverUI, 0, -6);
            // The three bottom buttons sit at x -3, 0 and 3 with 1 by 1 boxes.
            Button<UI_Home>("GameOverHome", over.bottomIcon, -3, 0, -4, 1, 1);
            Button<UI_Credit>("Credit", over.bottomIcon, 0, 0, -4, 1, 1);
            Button<UI_LB>("GameOverLeaderboard", over.bottomIcon, 3, 0, -4, 1, 1);
            over.badge = Make("GameOverBadge", ui.gameOverUI, 4.6f, 7.4f, -4, false);
            Art(over.badge, "badge");
            Particle("GameOverParticle", ui.gameOverUI).gameObject.AddComponent<GameOverParticle>();

            ui.creditUI = Make("CreditUI", root, active: false);
            Text(Make("Credits", ui.creditUI, 0, 2, -4.5f), "CREDITS");
            Button<UI_CreditBack>("CreditBack", ui.creditUI, 0, -7, -4.5f);

            // The rate and quit prompts both sit at z -6, in front of the pause and one-more
            // popups at -5.
            ui.rateUsUI = Make("RateUsUI", root, active: false);
            Text(Make("RateUsTitle", ui.rateUsUI, 0, 2, -6), "RATE US?");
            Button<UI_RateUsYes>("RateUsYes", ui.rateUsUI, -1.8f, -1, -6, 2.4f, 1.2f);
            Button<UI_RateUsNo>("RateUsNo", ui.rateUsUI, 1.8f, -1, -6, 2.4f, 1.2f);

            ui.gameEndUI = Make("GameEndUI", root, active: false);
            Text(Make("QuitTitle", ui.gameEndUI, 0, 2, -6), "QUIT?");
            Button<UI_GameEndYes>("QuitYes", ui.gameEndUI, -1.8f, -1, -6, 2.4f, 1.2f);
            Button<UI_GameEndNo>("QuitNo", ui.gameEndUI, 1.8f, -1, -6, 2.4f, 1.2f);

            // The tutorial covers the whole screen (z -8): a tap anywhere on it closes it.
            ui.tutorialUI = Make("TutorialUI", root, active: false);
            // The tutorial box is 12 by 20, the same size as the background, but at z -8.
            Button<UI_TutorialBackground>("TutorialBackground", ui.tutorialUI, 0, 0, -8, 12, 20);
            Text(Make("TutorialText", ui.tutorialUI, 0, -3, -8), "PULL A BUBBLE OUT AND FLING IT");
        }
    }
}

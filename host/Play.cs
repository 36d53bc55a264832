// The start: runs frames and plays the game by typed commands (tap, drag, key, wait, show, popup, quit).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Play
    {
        /// <summary>
        /// Extra frames run after every tap, drag, key and popup command, so the game has reacted
        /// to the input before the next typed line is read or shown.
        /// </summary>
        const int FramesAfterCommand = 10;

        /// <summary>
        /// Reads --seed N, --prefs FILE and --clear-data, skipping any other argument, starts the
        /// game, then runs one typed command per line from standard input.
        /// </summary>
        public static void Main(string[] args)
        {
            // Without --seed the seed comes from the tick count, so two runs of the same commands
            // match only when both pass the same seed.
            int seed = Environment.TickCount;
            string prefs = "game.prefs.json";
            bool clearData = false;
            for (int i = 0; i < args.Length; i++)
            {
                // The flags that take a value move i past it, so "--seed 7 --clear-data" reads 7
                // as the seed and still sees the later flag.
                if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else if (args[i] == "--prefs") prefs = args[++i];
                else if (args[i] == "--clear-data") clearData = true;
            }
            Start(seed, prefs, clearData);
            string line;
            // The loop ends when a command makes the engine report a quit, or when ReadLine
            // returns null at the end of input.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Only format, argument and index errors are printed, prefixed "? ", and the loop
                // goes on; for example "key" with no second word indexes past the array and prints
                // that message. Any other exception leaves Main.
                try { Run(line); }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("? " + e.Message); }
            }
            // When input ends without a quit, the application is asked to quit here.
            if (!Engine.QuitRequested) Application.Quit();
        }

        /// <summary>A clean engine, the project's settings, the splash; the scripts load the rest.</summary>
        public static void Start(int seed, string prefsFile = null, bool clearData = false)
        {
            // The reset comes first so the seed, prefs file and scene builders all apply to a
            // fresh engine.
            Engine.Reset();
            UnityEngine.Random.InitState(seed);
            if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
            // Register runs before LoadScene, so the splash builder is registered by the time that
            // scene is loaded.
            Scenes.Register(clearData);
            SceneManager.LoadScene(Scenes.Splash);
            // Four seconds at 60 frames each is 240 frames on the splash before Start returns.
            Wait(4);
        }

        public static void Frames(int count)
        {
            // The loop stops early once the engine reports a quit, so no frames are stepped after
            // quitting; a count of zero or less runs none.
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step();
        }

        /// <summary>
        /// This counts 60 frames per second: Wait(0.5f) runs 30 frames and Wait(4) runs 240; a
        /// negative time rounds to a negative count and runs no frames.
        /// </summary>
        public static void Wait(float seconds) => Frames((int)Math.Round(seconds * 60));

        /// <summary>
        /// Commands give world coordinates, so the main camera turns each one into the screen
        /// position the input layer takes.
        /// </summary>
        static void Mouse(bool pressed, Vector2 world) => Input.SetMouse(pressed, Camera.main.WorldToScreenPoint(world));

        /// <summary>Press and release on a point.</summary>
        public static void Tap(Vector2 point)
        {
            // The press is held for one frame so a script polling GetMouseButtonDown sees it
            // before the release; a tap takes 12 frames in all.
            Mouse(true, point);
            Frames(1);
            Mouse(false, point);
            Frames(1 + FramesAfterCommand);
        }

        /// <summary>Press, move over a few frames, release.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            Mouse(true, from);
            Frames(1);
            // The five steps end exactly on the target while still pressed. A drag from (0,0) to
            // (5,0) presses at 0, moves through 1, 2, 3, 4 and 5, then releases, 17 frames in all.
            for (int i = 1; i <= 5; i++)
            {
                Mouse(true, from + (to - from) * (i / 5f));
                Frames(1);
            }
            Mouse(false, to);
            Frames(1 + FramesAfterCommand);
        }

        public static void Key(KeyCode key)
        {
            // The key is held one frame, then released, so a key command takes 11 frames, one
            // fewer than a tap.
            Input.SetKey(key, true);
            Frames(1);
            Input.SetKey(key, false);
            Frames(FramesAfterCommand);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name) ?? throw new ArgumentException("no active object named " + name);

        /// <summary>Runs one typed command.</summary>
        public static void Run(string line)
        {
            // Splitting with empty entries removed makes repeated spaces harmless and a blank line
            // do nothing; the command word is matched without regard to case.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            switch (w[0].ToLowerInvariant())
            {
                case "tap": Tap(Point(w, 1, out _)); break;
                case "drag":
                    // Point reports where its words ended, so each end of a drag may be two
                    // numbers or one name. "drag Ball 0 -3" takes the Ball's position, gets next
                    // 2, and reads (0, -3) from words 2 and 3.
                    Vector2 from = Point(w, 1, out int next);
                    Drag(from, Point(w, next, out _));
                    break;
                case "key":
                    // Only Escape is accepted; any other key name raises an ArgumentException that
                    // Main prints.
                    if (w[1].ToLowerInvariant() != "escape") throw new ArgumentException("only escape");
                    Key(KeyCode.Escape);
                    break;
                case "wait": Wait(Number(w[1])); break;
                case "show": Console.Write(Show()); break;
                case "popup":
                    // The words after "popup" are rejoined with single spaces, so an action name
                    // containing spaces can be typed as Show lists it.
                    if (!MNPopup.Press(string.Join(" ", w.Skip(1)))) throw new ArgumentException("no open popup with that action");
                    Frames(FramesAfterCommand);
                    break;
                case "quit": Application.Quit(); break;
                default: throw new ArgumentException("commands: tap X Y | tap NAME | drag X1 Y1 X2 Y2 | key escape | wait S | show | popup ACTION | quit");
            }
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse the same on any locale; text that is not a
        /// number throws a FormatException, which Main reports.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>X Y, or the name of an active object.</summary>
        static Vector2 Point(string[] w, int at, out int next)
        {
            // A first word that parses as a number is taken as X, and the next word must then be
            // Y. So an object whose name is numeric, such as "3", is read as a coordinate, not a
            // name.
            if (float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
            {
                next = at + 2;
                return new Vector2(x, Number(w[at + 1]));
            }
            next = at + 1;
            // A name moves next on by one word only; Find throws if no active object has that
            // name.
            return Find(w[at]).transform.position;
        }

        /// <summary>The screen as text: what draws, the buttons, each bubble, the GUI labels, the open popup.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            // Objects are listed in the engine's own order, and inactive ones are skipped.
            foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                // Parts nested anywhere under a bubble are skipped, so a bubble prints one line
                // from its own Ball rather than lines for its item, trail or particles.
                if (InBall(go.transform.parent)) continue;
                string where = $"{go.name} at {(Vector2)go.transform.position}";
                Ball ball = go.GetComponent<Ball>();
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                TextMesh tm = go.GetComponent<TextMesh>();
                TextMeshPro tmp = go.GetComponent<TextMeshPro>();
                Image image = go.GetComponent<Image>();
                // Each object prints at most one line, picked by this order of checks: bubble,
                // button, visible TextMesh, TextMeshPro, visible sprite, then a filled visible
                // Image. Objects matching none are left out, for example a rainbow Image at fill
                // 0.
                if (ball != null)
                    sb.AppendLine($"bubble {go.name} grid ({ball.x}, {ball.y}) at {(Vector2)go.transform.position} {ball.GetBallColor()} {ball.GetItems()}{(ball.Touchable ? " touchable" : "")} alpha {ball.spriteRenderer.color.a:0.00}");
                else if (go.GetComponent<Iui>() != null)
                    sb.AppendLine($"button {where}");
                else if (tm != null && tm.color.a > 0)
                    sb.AppendLine($"text {where} \"{tm.text}\" alpha {tm.color.a:0.00}");
                else if (tmp != null)
                    sb.AppendLine($"text {where} \"{tmp.text}\"");
                else if (sr != null && sr.sprite != null && sr.color.a > 0)
                    sb.AppendLine($"sprite {where} {sr.sprite.name} alpha {sr.color.a:0.00}");
                else if (image != null && image.fillAmount > 0 && image.color.a > 0)
                    sb.AppendLine($"image {where} fill {image.fillAmount:0.00} alpha {image.color.a:0.00}");
            }
            foreach (string label in GUI.labels) sb.AppendLine("label " + label);
            if (MNPopup.Open != null) sb.AppendLine($"popup {MNPopup.Open.title}: {MNPopup.Open.message} [{string.Join(", ", MNPopup.Open.ActionNames)}]");
            // The state line appears only while a C_Game instance exists, so the splash and load
            // screens show no score.
            if (C_Game.instance != null)
                sb.AppendLine($"state {C_Game.instance.gameState}, touch {C_Touch.instance.touchState}, score {C_Data.instance.Score}, best {C_Data.instance.BestScore}");
            return sb.ToString();
        }

        /// <summary>
        /// This walks up the parent chain. Show passes the parent, so a bubble itself is listed
        /// unless it sits under another bubble.
        /// </summary>
        static bool InBall(Transform t) => t != null && (t.GetComponent<Ball>() != null || InBall(t.parent));
    }
}

// Stand-in for the engine's drawing types (UnityEngine, UnityEngine.UI): there is no renderer here, these only hold what would be drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        /// <summary>
        /// Empty, since no trail points are kept; Unity removes the trail's points.
        /// </summary>
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        Color start = Color.white;
        public bool isPlaying { get; private set; } = true;
        public MainModule main => new MainModule(this);
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>Writes through to its particle system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get { return system.start; } set { system.start = value; } }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>Labels of the last OnGUI, kept for the host's show.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

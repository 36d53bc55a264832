// Stand-in for the engine's (UnityEngine) object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        internal virtual Object Owner => this;
        internal bool IsDead => Owner.destroyed;

        public string name { get { return Owner.objName; } set { Owner.objName = value; } }

        /// <summary>Marks the root of the object's GameObject to survive scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // This stub walks up from a child to its root and marks that root. Unity only keeps
            // root GameObjects, or components on them, and warns on a child. A target that is
            // neither a GameObject nor a Component throws InvalidCastException here.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.dontDestroy = true;
        }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// This stub gives only the name, while Unity also appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        bool active = true;

        public Transform transform { get; }
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.go = this;
            components.Add(c);
            c.Added();
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy == was) return;
            if (value) Engine.Activate(this);
            else Engine.Deactivate(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override Object Owner => go;
        internal virtual void Added() { }

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
        public bool CompareTag(string t) => go.CompareTag(t);
    }

    /// <summary>position = parent position + parent scale × localPosition; rotation is only stored.</summary>
    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 eulerAngles;

        /// <summary>Keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 world = position;
                parentT?.children.Remove(this);
                parentT = value;
                parentT?.children.Add(this);
                position = world;
            }
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so changing it calls no OnEnable or OnDisable,
        /// unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Added() => Engine.behaviours.Add(this);

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        /// <summary>Calls the method of that name after scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.now + time });
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int readyFrame;
        internal double wakeAt = -1;
        internal Coroutine waitFor;
    }

    /// <summary>Holds only the seconds; the scheduler keeps the time left, so one instance serves many waits.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

// Stand-in for the Unity engine (UnityEngine, with its UI and SceneManagement parts): only the
// members that the game's scripts and the console player call, keeping the engine rules that the
// scripts rely on. Nothing is drawn and nothing is heard: what happens is printed, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's loop: it loads scenes, runs frames and prints what happens.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        public static TextWriter Out = Console.Out;
        /// <summary>Builds scene N's objects; the player sets it.</summary>
        public static Action<int> BuildScene = n => { };
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        // The keys that were held on the frame before: a key still held is not pressed again.
        internal static readonly HashSet<KeyCode> HeldBefore = new HashSet<KeyCode>();
        public static Vector3 Mouse;
        public static bool MouseDown, Quitting;
        internal static int? SceneToLoad;
        static double time;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine { public MonoBehaviour Owner; public IEnumerator Body; public double At; }

        public static void Print(string line) => Out.WriteLine(line);
        public static string F(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>A fresh run of the game, keeping nothing from before, in scene N.</summary>
        public static void Start(int scene)
        {
            foreach (var o in Objects) o.destroyed = true;
            Objects.Clear();
            routines.Clear();
            Keys.Clear();
            HeldBefore.Clear();
            time = 0;
            MouseDown = Quitting = false;
            Load(scene);
        }

        static void Load(int scene)
        {
            foreach (var o in Objects.Where(o => !o.persistent)) o.destroyed = true;
            Objects.RemoveAll(o => o.destroyed);
            routines.RemoveAll(r => r.Owner.gameObject.destroyed);
            toDestroy.Clear();
            SceneToLoad = null;
            BuildScene(scene);
            Print($"scene {scene}");
            StartNew();
        }

        static List<MonoBehaviour> Behaviours() => Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        // Start runs before a behaviour's first Update.
        static void StartNew()
        {
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
        }

        /// <summary>One frame: Start, Update, coroutines, tweens, then what waits for the frame's end.</summary>
        public static void Frame()
        {
            time += FrameTime;
            StartNew();
            foreach (var b in Behaviours().Where(b => b.started)) b.Call("Update");
            foreach (var r in routines.ToList())
            {
                if (time < r.At - 1e-6) continue;
                routines.Remove(r);
                // A coroutine whose object was made inactive still resumes here; Unity stops
                // coroutines when their GameObject is deactivated.
                if (!r.Owner.gameObject.destroyed && !r.Owner.destroyed) Run(r.Owner, r.Body);
            }
            DG.Tweening.DOTween.Step(FrameTime);
            foreach (var a in Objects.SelectMany(o => o.components).OfType<AudioSource>().Where(a => !a.loop))
                a.playing = false;
            foreach (var o in toDestroy)
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            toDestroy.Clear();
            HeldBefore.Clear();
            HeldBefore.UnionWith(Keys);
            if (SceneToLoad is int scene) Load(scene);
        }

        static void Remove(GameObject g)
        {
            // No OnDestroy is called on the removed object's scripts, unlike Unity.
            g.destroyed = true;
            Objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static void Destroy(Object o) => toDestroy.Add(o);

        // A coroutine runs to its next yield at once and waits there.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add(new Routine { Owner = owner, Body = body, At = time + (body.Current is WaitForSeconds w ? w.seconds : 0.001) });
        }

        /// <summary>An object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            Objects.Remove(go);
            return go;
        }
    }

    /// <summary>
    /// Object has no == overload here, so a destroyed object still compares unequal to null, unlike
    /// Unity, where it equals null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.Destroy(obj);
        }

        /// <summary>
        /// The rotation is ignored and only the object's own components are copied, not its
        /// children, unlike Unity, which clones the whole hierarchy; the copy also starts active
        /// whatever the original's state.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)((GameObject)(Object)original).Copy(position);

        /// <summary>
        /// A Component passed here throws an InvalidCastException, whereas Unity's
        /// DontDestroyOnLoad accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake or OnEnable is called on the new component, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SetActive(bool value) => active = value;

        /// <summary>Calls the method on each script of this object; a coroutine is started.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently, whereas Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal GameObject Copy(Vector3 position)
        {
            var go = new GameObject(name + "(Clone)") { tag = tag };
            foreach (var c in components)
            {
                var copy = c.Clone();
                copy.gameObject = go;
                go.components.Add(copy);
            }
            go.transform.localScale = transform.localScale;
            go.transform.position = position;
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName) => Call(methodName);

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var args = m.GetParameters().Length == 1 ? new[] { value } : null;
            if (m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator body) Engine.Run(this, body);
        }
    }

    /// <summary>A child follows its parent's position and turn; scale is its own.</summary>
    public class Transform : Component
    {
        Vector3 local, scale = new Vector3(1, 1, 1);
        float angle;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public bool hasChanged = true;

        public Vector3 position
        {
            // The parent's scale does not stretch the child's offset here, unlike Unity.
            get => up == null ? local : up.position + Turned(local, up.turn);
            set => Change(ref local, up == null ? value : Turned(value - up.position, -up.turn));
        }

        public Vector3 localScale { get => scale; set => Change(ref scale, value); }

        /// <summary>The turn about z, from 0 to 360 degrees.</summary>
        public Vector3 eulerAngles => new Vector3(0, 0, (turn % 360 + 360) % 360);

        // The turn about z in degrees, in the world and against the parent.
        internal float turn { get => (up?.turn ?? 0) + angle; set => localTurn = value - (up?.turn ?? 0); }
        internal float localTurn
        {
            get => angle;
            set { if (value != angle) { angle = value; hasChanged = true; } }
        }

        void Change(ref Vector3 field, Vector3 value)
        {
            if (value == field) return;
            field = value;
            hasChanged = true;
        }

        static Vector3 Turned(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Transform parent { get => up; set => SetParent(value); }

        /// <summary>Keeps the world position and turn.</summary>
        public void SetParent(Transform p)
        {
            var at = position;
            var t = turn;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            position = at;
            turn = t;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        /// <summary>
        /// An exact comparison, unlike Unity's Vector3 ==, which treats vectors less than 1e-5
        /// apart as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class BoxCollider : Component { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    /// <summary>Clips are empty placeholders: a looping one plays until Stop, another ends with its frame.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        internal bool playing;
        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            Engine.Print($"sound {name}");
        }

        public void Stop()
        {
            playing = false;
            Engine.Print($"sound {name} stops");
        }
    }

    public class ParticleSystem : Component
    {
        Color? colour;
        public MainModule main => new MainModule { system = this };

        public void Play() => Engine.Print($"particles {name}" + (colour is Color c ? $" colour {Engine.F(c.r)} {Engine.F(c.g)} {Engine.F(c.b)}" : ""));

        /// <summary>There are no particles to stop: nothing is drawn.</summary>
        public void Stop() { }

        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { set => system.colour = value; }
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.Mouse;
        /// <summary>True on the frame the key goes down only, in whatever scene that frame runs.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key) && !Engine.HeldBefore.Contains(key);
        /// <summary>
        /// Any button other than 0 always reads false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.MouseDown;
    }

    /// <summary>The screen is measured in world units: the view is x -3..3, y -5..5.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Print($"open {url}");

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.Quitting = true;
        }
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();
        public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.SceneToLoad = sceneBuildIndex;
    }
}

// Stand-in for the Unity engine (a plain stand-in, not Unity's code): the types and members that the scripts in
// src/ call, with the engine rules they rely on (shared/DESIGN.md), plus a small host side, Engine, that registers
// scenes, loads them and runs frames at a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub's Quaternion has no components at all, so identity carries no rotation data,
        /// unlike Unity's identity, which is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;

        internal virtual bool Destroyed => false;

        // A destroyed object compares equal to null, as in the engine.
        private static bool Dead(Object o) => o is null || o.Destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Clone(position);

        /// <summary>
        /// The object is removed at once in this stub, whereas Unity's Destroy takes effect only
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) gameObject.Remove();
            else if (obj is Component component && component.gameObject.components.Remove(component)) component.detached = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool removed;
        internal readonly bool inScene;
        private bool active = true;

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        internal override bool Destroyed => removed;

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
            // Activation here only runs Awake on components not yet awoken; this stub never calls
            // OnEnable or OnDisable, which Unity calls on activating and deactivating.
            Engine.Wake(this);
        }

        // Only active objects of the loaded scene are found.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        /// <summary>
        /// A method name with no receiver is silently ignored in this stub, whereas Unity's
        /// SendMessage by default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList()) Engine.Call(component, methodName);
        }

        internal void Remove()
        {
            Engine.objects.Remove(this);
            removed = true;
        }

        // A copy named "<name>(Clone)" in the scene, each component copied field by field, woken once complete.
        internal GameObject Clone(Vector3 position)
        {
            GameObject copy = new GameObject(name + "(Clone)") { active = false };
            copy.transform.position = position;
            copy.transform.localScale = transform.localScale;
            foreach (Component original in components.Where(c => !(c is Transform)))
            {
                Component component = (Component)Activator.CreateInstance(original.GetType());
                for (Type type = original.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every instance field, private ones included, is copied as is, so lists and
                    // arrays end up shared with the original; Unity's Instantiate copies only
                    // serialized fields and gives the clone its own lists and arrays.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(component, field.GetValue(original));
                    }
                }
                component.gameObject = copy;
                copy.components.Add(component);
            }
            copy.SetActive(active);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, detached;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool Destroyed => detached || gameObject.removed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The coroutine runs even on an inactive object here, where Unity refuses to start it, and
        /// deactivating the object does not stop it, as it does in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        // The load takes this many frames.
        internal const int frames = 20;
        internal int steps;

        public float progress => (float)steps / frames;
        public bool isDone => steps >= frames;
    }

    public class Camera : Behaviour
    {
        public float aspect;

        /// <summary>
        /// Any enabled Camera on an active object counts here; Unity's Camera.main takes only a
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        public static void LoadLevel(string name) => Engine.Request(name);

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit() => Engine.quit = true;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    // The player log is standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = new Color(1f, 1f, 1f);
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : default;
    }

    public class Renderer : Component
    {
        public Material[] materials;

        /// <summary>
        /// This returns the shared first material itself, whereas Unity's Renderer.material gives
        /// the renderer its own copy of the material before returning it.
        /// </summary>
        public Material material => materials[0];
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public bool mute;
        private bool playing, paused;

        public bool isPlaying => playing;

        // Resumes a paused clip, else starts it from the beginning.
        public void Play()
        {
            if (!paused) time = 0f;
            paused = false;
            playing = clip != null;
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        private void Awake()
        {
            if (clip != null) Play();
        }

        // The audio clock runs with the frames and stops at the clip's end.
        private void Update()
        {
            if (!playing) return;
            time += Engine.deltaTime;
            if (time >= clip.length)
            {
                playing = false;
                time = 0f;
            }
        }
    }

    /// <summary>
    /// The host side of the stand-in (not Unity API): scenes by name, their loading, and frames at a fixed step.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static string pending;
        private static bool building;
        private static long frames;

        public static string sceneName { get; private set; }
        public static float time => frames * deltaTime;
        // Set by Application.Quit: the host stops.
        public static bool quit { get; internal set; }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resume;
        }

        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) o.Remove();
            builders.Clear();
            routines.Clear();
            loads.Clear();
            pending = sceneName = null;
            quit = false;
            frames = 0;
        }

        public static void Register(string name, Action builder) => builders[name] = builder;

        // An object outside the scene: never found or updated, only copied by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // Destroys every object of the scene, runs the new scene's builder, then wakes its active objects.
        public static void Load(string name)
        {
            if (!Registered(name)) return;
            foreach (GameObject o in objects.ToList()) o.Remove();
            routines.Clear();
            loads.Clear();
            sceneName = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (GameObject o in objects.ToList()) Wake(o);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0 && !quit; i--) Frame();
        }

        internal static void Request(string name)
        {
            if (Registered(name)) pending = name;
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            if (!Registered(name)) return null;
            AsyncOperation operation = new AsyncOperation { sceneName = name };
            loads.Add(operation);
            return operation;
        }

        private static bool Registered(string name)
        {
            if (builders.ContainsKey(name)) return true;
            Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not registered");
            return false;
        }

        internal static void Wake(GameObject o)
        {
            if (building || !o.inScene || o.removed || !o.activeSelf) return;
            foreach (Component component in o.components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                Call(component, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Frame()
        {
            frames++;
            foreach (Behaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (Behaviour behaviour in Live().Where(b => b.started))
            {
                Call(behaviour, "FixedUpdate");
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.Where(r => r.resume <= time + deltaTime / 2).ToList()) Step(routine);
            foreach (AsyncOperation operation in loads.ToList())
            {
                operation.steps++;
                if (!operation.isDone) continue;
                loads.Remove(operation);
                pending = operation.sceneName;
            }
            if (pending != null)
            {
                string next = pending;
                pending = null;
                Load(next);
            }
        }

        private static List<Behaviour> Live() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList();

        // "yield return null" resumes next frame, WaitForSeconds after its seconds; a coroutine ends with its object.
        private static void Step(Routine routine)
        {
            bool more = false;
            if (routine.owner != null)
            {
                try { more = routine.body.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine(e); }
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.resume = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : deltaTime);
        }

        // Calls a method found by name whatever its access, as the engine does; an exception is logged, not thrown.
        internal static void Call(Component component, string methodName)
        {
            if (component == null || !component.gameObject.activeSelf) return;
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { method?.Invoke(component, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}

// Stand-in for the engine's player loop (Unity is not rebuilt here). The host-facing part: start a
// fresh scene, load it, register prefabs, step a frame, feed input and read what the engine put
// out. Per frame: pending Starts, FixedUpdate and 2D/3D physics every fixedDeltaTime of scaled
// time, Update, Invokes, coroutines, then the frame's Destroys. Messages are found by name on the
// script's class, most derived first, private or public; an exception in one is printed and
// kept, and the frame goes on, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene in static lists that Core's objects register into, and steps it one frame at
    /// a time for a host, calling scripts' messages by reflection.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static readonly List<Rigidbody2D> bodies2D = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
        internal static readonly List<Rigidbody> bodies3D = new List<Rigidbody>();
        internal static readonly HashSet<GameObject> pendingDestroy = new HashSet<GameObject>();
        internal static readonly HashSet<Component> pendingComponentDestroy = new HashSet<Component>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int deferAwake;
        internal static double time;
        static double fixedAccumulator;

        /// <summary>Where printed lines go; the console unless the host says otherwise.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Every exception a script threw since the scene started.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Each sound played, by clip name, since the scene started.</summary>
        public static readonly List<string> SoundsPlayed = new List<string>();

        /// <summary>Each address Application.OpenURL opened since the scene started.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static int VibrateCount { get; internal set; }

        static int frameCount;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void Print(string line) { Output?.Invoke(line); }

        /// <summary>Ends every object of the last scene and starts building a new one; PlayerPrefs
        /// are read again from their file, as on a new run.</summary>
        public static void NewScene()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            bodies2D.Clear();
            colliders2D.Clear();
            bodies3D.Clear();
            pendingDestroy.Clear();
            pendingComponentDestroy.Clear();
            prefabs.Clear();
            invokes.Clear();
            coroutines.Clear();
            Errors.Clear();
            SoundsPlayed.Clear();
            OpenedUrls.Clear();
            VibrateCount = 0;
            frameCount = 0;
            QuitRequested = false;
            time = 0;
            fixedAccumulator = 0;
            Time.timeScale = 1f;
            Time.deltaTimeValue = 0;
            Input.Reset();
            PlayerPrefs.Load();
            deferAwake = 1;
        }

        /// <summary>Ends the building of the scene: Awake and OnEnable run for every active object,
        /// in the order the objects were made.</summary>
        public static void LoadScene()
        {
            deferAwake = 0;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) AwakeObject(go);
        }

        /// <summary>What Resources.Load(path) returns; Instantiate calls the builder.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            prefabs[path] = new GameObject(path, builder);
        }

        /// <summary>Every live object of the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void PointerDown(Vector2 screen) { Input.SetPointer(screen, true); }

        public static void PointerMove(Vector2 screen) { Input.SetPointer(screen, Input.held); }

        public static void PointerUp(Vector2 screen) { Input.SetPointer(screen, false); }

        /// <summary>Down for the next frame, then up.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void HoldKey(KeyCode key, bool held) { Input.Hold(key, held); }

        public static void Run(float seconds, float frameTime = 1f / 60f)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step(frameTime);
        }

        public static void Step(float frameTime = 1f / 60f)
        {
            frameCount++;
            float scaled = frameTime * Time.timeScale;
            Time.deltaTimeValue = scaled;
            time += scaled;
            RunStarts();
            fixedAccumulator += scaled;
            // Fixed steps catch up with all the scaled time here, with no cap such as Unity's
            // Time.maximumDeltaTime, so one long frame can run many FixedUpdates.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTimeValue = Time.fixedDeltaTime;
                foreach (Behaviour b in Ready()) Send(b, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Rigidbody.Simulate(Time.fixedDeltaTime);
                Time.deltaTimeValue = scaled;
                RunStarts();
            }
            // No LateUpdate pass follows Update here, though Unity sends LateUpdate to every ready
            // script each frame, so a script's LateUpdate never runs.
            foreach (Behaviour b in Ready()) Send(b, "Update");
            RunInvokes();
            RunCoroutines();
            RunDestroys();
            Input.EndFrame();
        }

        static List<Behaviour> Ready()
        {
            List<Behaviour> ready = new List<Behaviour>();
            foreach (Behaviour b in behaviours)
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) ready.Add(b);
            return ready;
        }

        static void RunStarts()
        {
            bool ran = true;
            while (ran)
            {
                ran = false;
                foreach (Behaviour b in pendingStart.ToArray())
                {
                    if (b.destroyed) { pendingStart.Remove(b); continue; }
                    if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                    pendingStart.Remove(b);
                    b.started = true;
                    Send(b, "Start");
                    ran = true;
                }
            }
        }

        internal static void Register(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (c is Rigidbody2D rb) bodies2D.Add(rb);
            if (c is Collider2D col) colliders2D.Add(col);
            if (c is Rigidbody rb3) bodies3D.Add(rb3);
        }

        /// <summary>An instantiated prefab comes to life: Awake and OnEnable where it is active.</summary>
        internal static void Activate(GameObject root)
        {
            if (deferAwake == 0 && root.activeInHierarchy) AwakeObject(root);
        }

        static void AwakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.awakened) AwakeAndEnable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) AwakeObject(child.gameObject);
        }

        internal static void AwakeAndEnable(Behaviour b)
        {
            b.awakened = true;
            pendingStart.Add(b);
            Send(b, "Awake");
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        /// <summary>An object and its active children came on or went off.</summary>
        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (deferAwake > 0) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (nowActive)
                {
                    if (!b.awakened) AwakeAndEnable(b);
                    else if (b.enabled) Send(b, "OnEnable");
                }
                else
                {
                    if (b is MonoBehaviour mb) StopCoroutines(mb, null);
                    if (b.awakened && b.enabled) Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, nowActive);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the named message if the script has it; a thrown exception is printed.</summary>
        internal static void Send(Behaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            try
            {
                // A Start or other message declared to return IEnumerator only builds the iterator
                // here, and none of its body runs, while Unity runs such a message as a coroutine.
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        /// <summary>Prints and keeps an exception a script threw; the frame goes on.</summary>
        public static void Fail(Exception e)
        {
            Errors.Add(e);
            Print("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        sealed class PendingInvoke
        {
            public MonoBehaviour target;
            public string name;
            public double at;
            public float repeat;
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float delay, float repeat)
        {
            invokes.Add(new PendingInvoke { target = target, name = name, at = time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string name)
        {
            foreach (PendingInvoke i in invokes)
                if (i.target == target && (name == null || i.name == name)) i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string name)
        {
            foreach (PendingInvoke i in invokes)
                if (!i.cancelled && i.target == target && i.name == name) return true;
            return false;
        }

        static void RunInvokes()
        {
            PendingInvoke[] due = invokes.FindAll(i => i.at <= time + 1e-6).ToArray();
            Array.Sort(due, (a, b) => a.at.CompareTo(b.at));
            foreach (PendingInvoke i in due)
            {
                if (i.cancelled) continue;
                if (i.target.destroyed) { i.cancelled = true; continue; }
                if (i.repeat > 0) i.at += i.repeat;
                else i.cancelled = true;
                Send(i.target, i.name);
            }
            invokes.RemoveAll(i => i.cancelled || i.target.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Fail(e);
                return;
            }
            c.resumeFrame = frameCount + 1;
            // Anything yielded other than WaitForSeconds waits one frame here, so yielding a
            // started Coroutine resumes the next frame rather than when that coroutine finishes,
            // as it would in Unity.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            // By name this also stops coroutines started from an IEnumerator, matched by the
            // iterator's type name, while Unity's StopCoroutine(string) stops only coroutines
            // started with StartCoroutine(string).
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && (name == null || c.routine.GetType().Name.StartsWith("<" + name + ">"))) c.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && frameCount >= c.resumeFrame && time >= c.resumeAt) Advance(c);
            coroutines.RemoveAll(c => c.done);
        }

        static void RunDestroys()
        {
            if (pendingDestroy.Count == 0 && pendingComponentDestroy.Count == 0) return;
            foreach (GameObject go in new List<GameObject>(pendingDestroy)) MarkDestroyed(go);
            foreach (Component c in pendingComponentDestroy)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            pendingDestroy.Clear();
            pendingComponentDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            pendingStart.RemoveAll(b => b.destroyed);
            bodies2D.RemoveAll(b => b.destroyed);
            colliders2D.RemoveAll(c => c.destroyed);
            bodies3D.RemoveAll(b => b.destroyed);
            foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
            foreach (PendingInvoke i in invokes) if (i.target.destroyed) i.cancelled = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            Transform parent = go.transform.parentTransform;
            if (parent != null) parent.children.Remove(go.transform);
        }
    }
}

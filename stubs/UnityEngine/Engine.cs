// Stand-in for the Unity engine (not Unity): the frame loop that a host or a test drives.
// One frame = input, Start, FixedUpdate and Update, coroutines, Invoke timers, 2D physics and
// triggers, LateUpdate, OnGUI with Event.current, deferred destroys and level loads; OnApplicationPause
// when the host pauses the app. Messages
// are found by name with reflection, public or private, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Task> requests = new List<Task>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        static readonly Queue<Vector3> taps = new Queue<Vector3>();
        static string pendingLevel;

        /// <summary>Called with the level's name after Application.LoadLevel: the host makes the scene's objects.</summary>
        public static Action<string> SceneHook;
        /// <summary>Frames run so far.</summary>
        public static int frameCount;

        internal class Timer { public MonoBehaviour owner; public string method; public float at, repeat; }

        /// <summary>Makes an object that is not in the scene, as a prefab asset is: Instantiate brings copies in.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        /// <summary>Forgets every object, timer and setting of the last run (a fresh start for a test).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.Kill();
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); requests.Clear();
            awoken.Clear(); started.Clear(); taps.Clear();
            pendingLevel = null; SceneHook = null; frameCount = 0;
            Time.Reset(); Input.Clear(); GUI.Reset(); PlayerPrefs.Reload(); Application.loadedLevelName = "";
        }

        /// <summary>Queues a tap on the object: a press at its position in the next frame, the release in the frame after.</summary>
        public static void Tap(GameObject target) { Tap(target.transform.position); }
        public static void Tap(Vector3 screenPoint) { taps.Enqueue(screenPoint); }
        /// <summary>Holds touches at the given screen points, all at once, in the next frame.</summary>
        public static void Hold(params Vector2[] points)
        {
            Input.held = points.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Stationary, tapCount = 1 }).ToArray();
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to the active behaviours.</summary>
        public static void Pause(bool paused) { foreach (Behaviour b in Live()) if (b.isActiveAndEnabled) Send(b, "OnApplicationPause", paused); }

        /// <summary>Runs frames, n of them.</summary>
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunFor(float seconds) { float end = Time.time + seconds; while (Time.time < end) Step(); }
        /// <summary>Runs frames until the condition holds, at most the given number of frames; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
            return condition();
        }

        public static void Step()
        {
            Task.WaitAll(requests.ToArray(), TimeSpan.FromSeconds(30));
            requests.RemoveAll(t => t.IsCompleted);
            Input.NextFrame(taps);
            if (Input.GetButtonDown("Fire1")) PointerEvent("OnMouseDown", "OnPointerDown");
            if (Input.GetButtonUp("Fire1")) PointerEvent("OnMouseUp", "OnPointerUp");
            foreach (Behaviour b in Live()) if (!started.Contains(b) && b.isActiveAndEnabled) { started.Add(b); Send(b, "Start"); }
            foreach (Behaviour b in Live()) if (started.Contains(b) && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            foreach (Behaviour b in Live()) if (started.Contains(b) && b.isActiveAndEnabled) Send(b, "Update");
            RunCoroutines(false);
            RunTimers();
            Physics2D.Simulate();
            foreach (Behaviour b in Live()) if (b.isActiveAndEnabled) Send(b, "LateUpdate");
            Event.current = new Event { type = EventType.Repaint };
            if (Input.GetButtonUp("Fire1")) Event.current = new Event { type = EventType.MouseUp, mousePosition = Input.mousePosition };
            foreach (Behaviour b in Live()) if (b.isActiveAndEnabled) Send(b, "OnGUI");
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToList())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); Object.DestroyNow(d.Key); }
            if (pendingLevel != null) LoadNow();
            frameCount++;
            Time.Advance();
        }

        static List<Behaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        static void PointerEvent(string mouseMessage, string pointerMessage)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.transform == null) return;
            var data = new EventSystems.PointerEventData { position = Input.mousePosition };
            foreach (Component c in hit.transform.gameObject.components.ToList())
            {
                Send(c, mouseMessage);
                Send(c, pointerMessage, data);
                if (pointerMessage == "OnPointerUp" && c is UI.Button && ((UI.Button)c).interactable) ((UI.Button)c).Click();
            }
        }

        /// <summary>Awake once, then OnEnable, for a component on an active object in the scene.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) Send(c, "Awake");
            if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        /// <summary>OnDisable (if it was live), OnDestroy, and no more coroutines: the component is gone.</summary>
        internal static void Retire(Component c)
        {
            if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled) Send(c, "OnDisable");
            Send(c, "OnDestroy");
            StopCoroutines(c);
            c.destroyed = true;
        }

        internal static void Send(Component c, string method, params object[] args)
        {
            if (c.destroyed || c is Transform) return;
            MethodInfo m = Find(c.GetType(), method, args.Length);
            if (m == null) return;
            // As in Unity, a script's exception is logged and the frame goes on.
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static object Call(Component c, string method, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), method, args.Length);
            if (m == null) throw new MissingMethodException(c.GetType().Name, method);
            return m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
        }

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static MethodInfo Find(Type type, string method, int argCount)
        {
            string key = type.FullName + "." + method + "/" + argCount;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && (x.GetParameters().Length == argCount || x.GetParameters().Length == 0));
            return methodCache[key] = m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Component owner) { coroutines.RemoveAll(c => c.owner == owner); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if ((co.waiting is WaitForEndOfFrame) != endOfFrame || !Ready(co.waiting)) continue;
                Advance(co);
            }
        }

        static bool Ready(object wait)
        {
            if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            return true;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { coroutines.Remove(co); co.done = true; Debug.LogException(e.InnerException ?? e); return; }
                if (!more) { coroutines.Remove(co); co.done = true; return; }
                object y = co.routine.Current;
                if (y is WaitForSeconds) ((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
                if (y is IEnumerator)
                {
                    y = StartCoroutine(co.owner, (IEnumerator)y);
                    if (((Coroutine)y).done) continue;
                }
                co.waiting = y;
                return;
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in invokes.OrderBy(x => x.at).ToList())
            {
                if (t.at > Time.time || !invokes.Contains(t)) continue;
                if (t.owner == null) { invokes.Remove(t); continue; }
                if (t.repeat < 0) invokes.Remove(t); else t.at += Math.Max(t.repeat, Time.deltaTime);
                if (t.owner.gameObject.activeInHierarchy) Call(t.owner, t.method);
            }
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        static void LoadNow()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.keep) go.Kill();
            Application.loadedLevelName = level;
            Debug.Log("[engine] level loaded: " + level);
            if (SceneHook != null) SceneHook(level);
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting;
        internal bool done;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return Application.loadedLevelName == level; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        internal string level;
    }
}

// Stand-in for the Unity engine: the host's part, which Unity has no class for. Scenes are
// registered as builders; the loop runs Awake, OnEnable, Start, Update, coroutines, Invoke,
// trigger overlaps, tweens and level loads one frame at a time, and passes on keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Func<float, bool>> tickers = new List<Func<float, bool>>();
        internal static HashSet<Component> awake = new HashSet<Component>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
        internal static bool building;
        internal static string pendingLevel;
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool HasQuit { get; internal set; }
        public static IEnumerable<GameObject> Objects => Live();

        public static void Register(string scene, Action build)
        {
            if (!sceneNames.Contains(scene)) sceneNames.Add(scene);
            scenes[scene] = build;
        }

        // Destroys all that DontDestroyOnLoad did not keep, builds the scene, wakes its objects
        // (their fields are filled by then, as in Unity) and sends OnLevelWasLoaded to every script.
        public static void LoadScene(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Debug.Log("Scene '" + scene + "' is not registered");
                return;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                Destroy(g);
            Application.loadedLevelName = scene;
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            Wake(objects.Skip(first).Where(g => g.activeInHierarchy).ToList());
            foreach (Component c in Live().SelectMany(g => g.components).ToList())
                Call(c, "OnLevelWasLoaded", sceneNames.IndexOf(scene));
        }

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keysUp = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            StartNew();
            Triggers();
            // Update is the only per-frame message sent, so scripts here never get FixedUpdate or
            // LateUpdate, which Unity also sends each frame.
            foreach (MonoBehaviour m in Scripts())
                if (m.started && Running(m)) Call(m, "Update", null);
            Resume(r => !(r.waitingFor is WaitForEndOfFrame) && (!(r.waitingFor is WaitForSeconds) || Time.time >= r.until));
            foreach (Func<float, bool> tick in tickers.ToList())
                if (!tick(Time.deltaTime)) tickers.Remove(tick);
            Resume(r => r.waitingFor is WaitForEndOfFrame);
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            // What this frame made starts before anything can reach it, as before the next frame's Updates.
            StartNew();
        }

        static void StartNew()
        {
            foreach (MonoBehaviour m in Scripts().Where(m => !m.started))
                if (Running(m))
                {
                    m.started = true;
                    Call(m, "Start", null);
                }
        }

        // Clears everything but the registered scenes, for a test to begin anew.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Destroy(g);
            routines.Clear();
            tickers.Clear();
            awake.Clear();
            touching.Clear();
            keysPressed.Clear();
            keysUp.Clear();
            pendingLevel = null;
            HasQuit = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Billing.paid.Clear();
            Social.Reset();
            MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.NONE;
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Running(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));

        internal static void Wake(IEnumerable<GameObject> list)
        {
            foreach (GameObject g in list.ToList())
                foreach (Component c in g.components.ToList())
                    Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (awake.Add(c)) Call(c, "Awake", null);
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }

        internal static void Sleep(IEnumerable<GameObject> list)
        {
            foreach (GameObject g in list)
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    if (b.enabled && awake.Contains(b)) Call(b, "OnDisable", null);
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        /// <summary>
        /// The object and its children are gone at once and no OnDestroy is sent, whereas Unity
        /// delays destruction until the end of the frame and calls OnDestroy.
        /// </summary>
        internal static void Destroy(GameObject g)
        {
            List<GameObject> tree = Tree(g).ToList();
            Sleep(tree.Where(o => o.activeInHierarchy).ToList());
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parent = null;
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.waitingFor = r.body.Current;
            r.frame = Time.frameCount;
            if (r.waitingFor is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            // When a coroutine yielded a WWW, the step blocks until its request ends before
            // resuming it, so the frame stalls. In Unity, frames keep running until the request is
            // done.
            foreach (Coroutine r in routines.Where(r => (r.frame < Time.frameCount || r.waitingFor is WaitForEndOfFrame) && due(r)).ToList())
                if (routines.Contains(r))
                {
                    (r.waitingFor as WWW)?.Wait();
                    Advance(r);
                }
        }

        // Sends OnTriggerEnter to both objects when two colliders begin to overlap.
        static void Triggers()
        {
            // Colliders are treated as spheres: a pair touches when the distance between their
            // transform positions is below the sum of their radii. Only OnTriggerEnter is sent.
            // Unity uses the real shapes, needs a trigger and a Rigidbody, and also sends
            // OnTriggerStay and OnTriggerExit.
            List<Collider> all = Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
                    {
                        now.Add((all[i], all[j]));
                        if (touching.Contains((all[i], all[j]))) continue;
                        Send(all[i].gameObject, "OnTriggerEnter", all[j]);
                        Send(all[j].gameObject, "OnTriggerEnter", all[i]);
                    }
            touching = now;
        }

        internal static bool Send(GameObject g, string method, object value)
        {
            bool found = false;
            foreach (Component c in g.components.ToList())
                found |= Call(c, method, value);
            return found;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message by name whatever its visibility; a text value is converted to the
        // parameter's type, as the host's taps send text.
        internal static bool Call(object target, string name, object value)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && value is string s && ps[0].ParameterType != typeof(string))
                value = Convert.ChangeType(s, ps[0].ParameterType, CultureInfo.InvariantCulture);
            try
            {
                m.Invoke(target, ps.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script escapes Step and stops the frame here, whereas Unity
                // logs it and goes on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}

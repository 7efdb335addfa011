// Stand-in for Unity's player loop: the frame driver a host calls. One world of objects, the
// lifecycle messages, Invoke timers, coroutines, touches (trigger overlaps) and clicks, in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public double due; public long order; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; public int frame; }
        class Touching { public GameObject a, b; public bool inContact; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Touching> touches = new List<Touching>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const double Epsilon = 1e-6;
        static long order;
        static int frame;

        /// <summary>Simulated seconds since the scene was loaded.</summary>
        public static double now { get; private set; }

        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Unloads everything: a new, empty world at time 0, PlayerPrefs read again from their file.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyTree(false);
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); touches.Clear();
            now = 0; frame = 0; quitRequested = false;
            Time.deltaTime = 0;
            PlayerPrefs.Unload();
            Advertisements.Advertisement.ready = true;
            Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
        }

        /// <summary>Runs one frame of dt seconds: Start of new behaviours, due Invokes, coroutine steps, Update, touches.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.started || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = any = true;
                    Send(mb, "Start");
                }
            }
            var due = invokes.FindAll(i => i.due <= now + Epsilon);
            due.Sort((x, y) => x.due != y.due ? x.due.CompareTo(y.due) : x.order.CompareTo(y.order));
            foreach (Pending p in due)
            {
                if (!invokes.Remove(p) || p.owner.destroyed) continue;
                Send(p.owner, p.method);
            }
            // Coroutines step before Update here. In Unity, a coroutine resumed after yield null
            // or WaitForSeconds runs after all Update calls of the frame.
            foreach (Routine r in routines.ToArray())
                if (r.frame < frame && r.resumeAt <= now + Epsilon && routines.Contains(r)) Step(r);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            touches.RemoveAll(t => t.a.destroyed || t.b.destroyed);
            foreach (Touching t in touches.ToArray())
            {
                Collider2D ca = (Collider2D)t.a.Existing(typeof(Collider2D)), cb = (Collider2D)t.b.Existing(typeof(Collider2D));
                // When an overlap ends, only inContact is cleared. No OnTriggerExit2D is sent,
                // unlike Unity, and no Rigidbody2D or isTrigger is needed for the messages.
                bool live = t.a.activeInHierarchy && t.b.activeInHierarchy && ca != null && cb != null && ca.enabled && cb.enabled;
                if (live)
                {
                    string message = t.inContact ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    t.inContact = true;
                    SendAll(t.a, message, cb);
                    SendAll(t.b, message, ca);
                }
                else t.inContact = false;
            }
            now += dt;
        }

        /// <summary>The two objects overlap from now on, as a physics engine would report it.</summary>
        public static void Touch(GameObject a, GameObject b) { touches.Add(new Touching { a = a, b = b }); }

        /// <summary>A tap on the object: OnMouseUpAsButton to its behaviours, unless its collider is off.</summary>
        public static void Click(GameObject go)
        {
            var collider = (Collider2D)go.Existing(typeof(Collider2D));
            // An object with no Collider2D still gets the tap, whereas Unity sends
            // OnMouseUpAsButton only to objects with a collider.
            if (go.activeInHierarchy && (collider == null || collider.enabled)) SendAll(go, "OnMouseUpAsButton");
        }

        static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, args);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null) return;
            // An exception from a message reaches the caller and ends the frame, whereas Unity
            // logs it and goes on with the other behaviours.
            try { m.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // Awake the first time the behaviour is on an active object, then OnEnable while it is enabled.
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (active) Activate(mb);
                else
                {
                    routines.RemoveAll(r => ReferenceEquals(r.owner, mb));
                    if (mb.enabled) Send(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        internal static void Forget(GameObject go)
        {
            objects.Remove(go);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = now + delay, order = order++ });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            var wait = r.body.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes on the next frame, whereas Unity waits
            // for a yielded Coroutine to finish.
            r.resumeAt = now + (wait != null ? wait.seconds : 0);
        }

        /// <summary>PlayerPrefs as they stand, for a host to print.</summary>
        public static IEnumerable<KeyValuePair<string, int>> Prefs { get { return PlayerPrefs.All(); } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

// Stand-in for the Unity engine (UnityEngine): the player loop that Unity's player runs. EngineHost is the
// stand-in's own host side (no Unity type): it keeps the objects, sends the messages (Awake, Start, Update,
// OnTriggerStay2D, OnCollisionEnter2D), runs coroutines and holds the contacts the host declares.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock;
        static int frame;
        static bool inFrame;

        internal static readonly List<Transform> Roots = new List<Transform>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static List<string> Errors { get; } = new List<string>();
        public static bool Booted { get; private set; }

        public static GameObject Find(string name) => objects.Find(o => o.name == name);

        // Awake on the behaviours of active objects, then Start on the enabled ones. The scene counts as
        // running from the first Awake, so objects made or activated meanwhile wake at once.
        public static void Boot()
        {
            Booted = true;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all) WakeOne(b);
            foreach (MonoBehaviour b in all) StartOne(b);
        }

        public static void Frame(float dt = 1f / 60f)
        {
            frame++;
            inFrame = true;
            clock += dt;
            Time.deltaTime = dt;
            Time.time = (float)clock;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all) WakeOne(b);
            foreach (MonoBehaviour b in all) StartOne(b);
            // Each declared contact sends OnTriggerStay2D once per frame before Update, whether or
            // not either collider is a trigger; Unity sends it from the physics step and only when
            // a trigger collider is involved.
            foreach (var (x, y) in contacts.ToArray())
                if (x.activeInHierarchy && y.activeInHierarchy)
                {
                    Stay(x, y);
                    Stay(y, x);
                }
            // Only Update is sent each frame; FixedUpdate and LateUpdate never are, unlike Unity's
            // player loop.
            foreach (MonoBehaviour b in all)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            Resume(false);
            inFrame = false;
            Resume(true);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60, MidpointRounding.AwayFromZero);
            if (seconds > 0 && frames < 1) frames = 1;
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Touch(GameObject a, GameObject b)
        {
            if (!contacts.Any(c => Same(c, a, b))) contacts.Add((a, b));
        }

        public static void Untouch(GameObject a, GameObject b) => contacts.RemoveAll(c => Same(c, a, b));

        public static void Collide(GameObject a, GameObject b)
        {
            // Both sides get OnCollisionEnter2D at once, with no check for colliders, a
            // Rigidbody2D or active objects; Unity sends it from the physics step only when active
            // colliders meet.
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) Send(m, "OnCollisionEnter2D", new Collision2D(b));
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) Send(m, "OnCollisionEnter2D", new Collision2D(a));
        }

        public static void Reset()
        {
            objects.Clear();
            Roots.Clear();
            routines.Clear();
            contacts.Clear();
            Errors.Clear();
            Booted = false;
            clock = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            PlayerPrefs.Unload();
            PlayGamesPlatform.Reset();
        }

        internal static void Register(GameObject o)
        {
            objects.Add(o);
            Roots.Add(o.transform);
        }

        // Unity wakes behaviours as soon as their object becomes active and stops the coroutines of
        // objects that become inactive.
        internal static void ActiveChanged(GameObject o)
        {
            if (o.activeSelf) Wake(o);
            else Drop(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static void Wake(GameObject o)
        {
            if (!Booted || !o.activeInHierarchy) return;
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) WakeOne(b);
            foreach (Transform child in o.transform) Wake(child.gameObject);
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (!Booted || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            // Awake is sent but OnEnable never is, unlike Unity, which sends OnEnable right after
            // Awake and again whenever the behaviour or its object is enabled again.
            Send(b, "Awake");
        }

        static void StartOne(MonoBehaviour b)
        {
            if (!b.awoken || b.started || !b.enabled || !b.gameObject.activeInHierarchy) return;
            b.started = true;
            Send(b, "Start");
        }

        internal static bool Touching(Collider2D p, Collider2D q)
        {
            if (!p.enabled || !q.enabled || !p.gameObject.activeInHierarchy || !q.gameObject.activeInHierarchy) return false;
            return contacts.Any(c => Under(p, c.a) && Under(q, c.b) || Under(p, c.b) && Under(q, c.a));
        }

        static bool Same((GameObject a, GameObject b) c, GameObject a, GameObject b) => c.a == a && c.b == b || c.a == b && c.b == a;

        static bool Under(Component c, GameObject o)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject == o) return true;
            return false;
        }

        // OnTriggerStay2D to x's behaviours with the first collider on y or under it.
        static void Stay(GameObject x, GameObject y)
        {
            Collider2D other = FirstCollider(y);
            if (other == null) return;
            foreach (MonoBehaviour m in x.GetComponents<MonoBehaviour>()) Send(m, "OnTriggerStay2D", other);
        }

        static Collider2D FirstCollider(GameObject o)
        {
            Collider2D found = o.GetComponent<Collider2D>();
            foreach (Transform child in o.transform)
                found ??= FirstCollider(child.gameObject);
            return found;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        // A method of that name (any visibility, on the type or its bases) taking at most one parameter.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo method = FindMethod(b.GetType(), message);
            if (method == null) return;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Fail(e is TargetInvocationException t ? t.InnerException : e); }
        }

        static void Fail(Exception e) => Debug.LogError("Exception: " + e);

        internal static bool CanStartRoutine(MonoBehaviour owner)
        {
            if (owner.gameObject.activeInHierarchy) return true;
            Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
            return false;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            if (!CanStartRoutine(owner)) return null;
            var c = new Coroutine { owner = owner, body = body, methodName = methodName };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string methodName) =>
            Drop(c => methodName != null && c.owner == owner && c.methodName == methodName);

        static void Drop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in routines)
                if (which(c)) c.dead = true;
            routines.RemoveAll(c => c.dead);
        }

        // Runs a coroutine up to its next yield and notes when that yield is due.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.body.MoveNext(); }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more)
            {
                c.dead = true;
                return;
            }
            object current = c.body.Current;
            c.atEndOfFrame = current is WaitForEndOfFrame;
            // End of frame: this frame's end while its updates and coroutines run, else the next frame's.
            c.dueFrame = c.atEndOfFrame && inFrame ? frame : frame + 1;
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame waits one frame
            // here, so yielding a Coroutine does not wait for it to end as it does in Unity.
            c.dueTime = current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                // The small margin absorbs rounding in the sum of frame lengths.
                if (c.dead || c.atEndOfFrame != endOfFrame || frame < c.dueFrame || clock + 1e-6 < c.dueTime) continue;
                if (c.owner.gameObject.activeInHierarchy) Step(c);
                else c.dead = true;
            }
            routines.RemoveAll(c => c.dead);
        }
    }
}

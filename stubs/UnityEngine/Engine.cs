// Stand-in for the Unity engine (UnityEngine): Engine, the host's frame loop, scene building, messages, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Component> colliders = new List<Component>();
        static readonly List<MonoBehaviour> ticking = new List<MonoBehaviour>();
        static readonly List<Component> framed = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool inStep, building;
        internal static double now;

        class Call
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        // Raised every frame after Update and coroutines, before LateUpdate.
        public static event Action Tick;

        // Set by the host: loads (clears and rebuilds) the named scene.
        public static Action<string> SceneLoader;

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            now += dt;
            Time.time = (float)now;
            inStep = true;
            try
            {
                MonoBehaviour[] list = ticking.ToArray();
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.live && !mb.started)
                    {
                        mb.started = true;
                        Send(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.live && mb.started)
                        Send(mb, "Update");
                }
                RunInvokes();
                RunCoroutines();
                if (Tick != null)
                {
                    foreach (Action a in Tick.GetInvocationList())
                    {
                        try
                        {
                            a();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                foreach (MonoBehaviour mb in ticking.ToArray())
                {
                    if (mb.live && mb.started)
                        Send(mb, "LateUpdate");
                }
                // Trigger callbacks come after LateUpdate here, while Unity raises them in the
                // physics step before Update.
                Physics2D.CheckTriggers();
                foreach (Component c in framed.ToArray())
                {
                    if (c.live)
                        c.Frame(dt);
                }
                while (destroyQueue.Count > 0)
                {
                    Object[] queue = destroyQueue.ToArray();
                    destroyQueue.Clear();
                    foreach (Object o in queue)
                        DestroyNow(o);
                }
            }
            finally
            {
                inStep = false;
            }
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            ticking.RemoveAll(c => c.destroyed);
            framed.RemoveAll(c => c.destroyed);
        }

        public static void Run(float seconds)
        {
            // The host advances in fixed 1/60 s frames; Unity's deltaTime follows real frame time.
            int frames = (int)Math.Ceiling(seconds * 60 - 1e-3);
            for (int i = 0; i < frames; i++)
                Step(1f / 60f);
        }

        public static void BeginScene()
        {
            building = true;
        }

        // Awake and OnEnable, one component after the other in creation order, as a loaded scene gets them.
        public static void EndScene()
        {
            building = false;
            foreach (Component c in components.ToArray())
                c.Refresh();
        }

        // Destroys every scene object and forgets pending calls; registered prefabs stay.
        public static void Clear()
        {
            foreach (GameObject g in Roots)
                DestroyNow(g);
            objects.Clear();
            components.Clear();
            colliders.Clear();
            ticking.Clear();
            framed.Clear();
            foreach (Coroutine c in coroutines)
                c.done = true;
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics2D.touching.Clear();
            building = false;
            // Time.time restarts at zero here; Unity's keeps counting from game start across scene
            // loads.
            now = 0;
            Time.time = 0;
        }

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject g in objects)
                {
                    if (!g.destroyed && g.transform.m_Parent is null && !g.isAsset)
                        list.Add(g);
                }
                return list;
            }
        }

        // "a/b/c" from a root down (inactive included); the first name may also be unique anywhere.
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (GameObject r in Roots)
            {
                if (r.name == parts[0])
                {
                    GameObject g = Below(r, rest);
                    if (!(g is null))
                        return g;
                }
            }
            GameObject only = null;
            int count = 0;
            foreach (GameObject g in objects)
            {
                if (g.name == parts[0] && g.InScene)
                {
                    only = g;
                    count++;
                }
            }
            return count == 1 ? Below(only, rest) : null;
        }

        static GameObject Below(GameObject g, string rest)
        {
            if (rest.Length == 0)
                return g;
            Transform t = g.transform.Find(rest);
            return t is null ? null : t.gameObject;
        }

        public static void Focus(bool focus)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy)
                    Send(mb, "OnApplicationFocus", focus);
            }
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Type t = mb.GetType();
                // FixedUpdate and OnGUI are never looked for, so the frame loop never calls them,
                // unlike Unity.
                if (FindMethod(t, "Start") != null || FindMethod(t, "Update") != null || FindMethod(t, "LateUpdate") != null)
                    ticking.Add(mb);
            }
            if (c is ParticleSystem || c is Animator)
                framed.Add(c);
            if (c is Collider || c is Collider2D)
                colliders.Add(c);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
                return;
            if (o is GameObject go)
            {
                Kill(go);
                go.transform.Detach();
            }
            else if (o is Component c)
            {
                Kill(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void Kill(GameObject go)
        {
            if (go.dying)
                return;
            go.dying = true;
            foreach (Component c in go.components.ToArray())
                Kill(c);
            foreach (Transform t in go.transform.children.ToArray())
                Kill(t.gameObject);
            go.destroyed = true;
            go.RaiseDestroyed();
        }

        static void Kill(Component c)
        {
            if (c.destroyed)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (c.live)
            {
                c.live = false;
                if (!(mb is null))
                    Send(mb, "OnDisable");
                c.LiveChanged(false);
            }
            if (!(mb is null))
            {
                StopCoroutines(mb);
                CancelInvoke(mb, null);
                if (mb.awoken)
                    Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- messages by reflection (private included), cached per type ----

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived method of that name taking no parameter (or, with an argument, one; else none).
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg = false)
        {
            if (methods.TryGetValue((type, name, hasArg), out MethodInfo m))
                return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = mi.Name == name && !mi.IsGenericMethodDefinition ? mi.GetParameters().Length : 9;
                    if (n == 0 && m == null || n == 1 && hasArg)
                        m = mi;
                }
            }
            methods[(type, name, hasArg)] = m;
            return m;
        }

        // Calls the message if the script has it; an exception is logged, as Unity does. An IEnumerator
        // result runs as a coroutine.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg != null);
            if (m == null)
                return false;
            try
            {
                object r = m.Invoke(mb, arg == null || m.GetParameters().Length == 0 ? null : new object[] { arg });
                if (r is IEnumerator e && mb.gameObject.activeInHierarchy)
                    StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner) && co.routine == routine)
                    co.done = true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                    co.done = true;
            }
        }

        // Runs the routine up to its next wait.
        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                more = false;
            }
            if (co.done)
                return;
            if (!more)
            {
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            co.wait = y;
            co.frame = Time.frameCount;
            co.until = y is WaitForSeconds w ? now + w.seconds : 0;
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= Time.frameCount)
                return false;
            if (co.wait is WaitForSeconds)
                return now >= co.until - 1e-6;
            if (co.wait is AsyncOperation op)
                return op.isDone;
            // Any other yield, a WaitForFixedUpdate, a Coroutine or a nested IEnumerator included,
            // resumes next frame; Unity waits for the fixed step or for the inner routine to
            // finish.
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Ready(co))
                    Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Call { target = target, method = method, at = now + time });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(c => ReferenceEquals(c.target, target) && (method == null || c.method == method));
        }

        static void RunInvokes()
        {
            foreach (Call c in invokes.ToArray())
            {
                if (now >= c.at - 1e-6 && invokes.Remove(c) && !c.target.destroyed && !Send(c.target, c.method))
                    Debug.LogError("Trying to Invoke method: " + c.target.GetType().Name + "." + c.method + " couldn't be called.");
            }
        }
    }
}

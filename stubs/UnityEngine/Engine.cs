// Stand-in for Unity (UnityEngine): the part of the engine that runs scenes and frames. The host
// registers a builder per scene, loads the first one and calls Step once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal bool stopped;
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation pendingLoad;
        static bool building;
        internal static long frame;

        /// <summary>Script exceptions, logged and then skipped as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ActiveScene { get; private set; }
        /// <summary>
        /// Game time advances exactly 0.02 s per frame, and FixedUpdate runs once per frame. In
        /// Unity, frame time varies and FixedUpdate may run several times or not at all in a frame.
        /// </summary>
        public static double Now => frame / 50.0;

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Destroys everything, kept objects included, and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); touching.Clear(); Errors.Clear();
            pendingLoad = null; frame = 0; ActiveScene = null;
            SceneManager.Clear();
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.isTemplate);
        /// <summary>The objects of the loaded scenes, kept ones included, in creation order.</summary>
        public static List<GameObject> Objects() => Live().ToList();

        /// <summary>Takes an object tree out of every scene: it is only copied by Instantiate.</summary>
        public static GameObject MakeTemplate(GameObject go)
        {
            foreach (var g in Tree(go)) g.isTemplate = true;
            return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToList())
                foreach (var g in Tree(c.gameObject)) yield return g;
        }

        /// <summary>Destroys the old scene's objects that are not kept, builds the new one and wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => !g.destroyed && !g.isTemplate && !g.transform.root.gameObject.kept).ToList()) g.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            int first = objects.Count;
            ActiveScene = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToList()) AwakePending(g, false);
            SceneManager.RaiseLoaded(new Scene());
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingLoad = new AsyncOperation { sceneName = name };
            return pendingLoad;
        }

        internal static void AwakePending(GameObject go, bool subtree = true)
        {
            if (building || go.isTemplate || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponents<Behaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                if (b is MonoBehaviour) CallNamed(b, "Awake");
            }
            if (subtree) foreach (var c in go.transform.children.ToList()) AwakePending(c.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, parent, map);
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(from, to, map);
            foreach (var g in Tree(copy)) AwakePending(g, false);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag, isTemplate = parent != null && parent.gameObject.isTemplate };
            map[src] = go;
            var st = (RectTransform)src.transform; var dt = (RectTransform)go.transform;
            map[st] = dt;
            dt.local = st.local; dt.angleZ = st.angleZ; dt.localScale = st.localScale; dt.sizeDelta = st.sizeDelta;
            dt.SetParent(parent);
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in st.children) CopyTree(child.gameObject, dt, map);
            return go;
        }

        /// <summary>
        /// Every instance field is copied, including private and unserialized ones, where Unity's
        /// Instantiate copies serialized fields only. Arrays, and objects outside the copied tree,
        /// stay shared with the original.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "awoken" && f.Name != "started") f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is IDictionary d)
            {
                var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in d) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return nd;
            }
            if (v is IList l && !v.GetType().IsArray)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(CopyValue(e, map));
                return nl;
            }
            return v;
        }

        /// <summary>
        /// A destroyed component leaves its object at once, while Unity removes it at the end of
        /// the frame, as it does objects.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.pendingDestroy = true;
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out var m))
            {
                for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                    m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
                methods[(t, name)] = m;
            }
            return m;
        }

        internal static void Call(object target, MethodInfo m, params object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, target, m.Name); }
        }

        public static void Report(Exception e, object target, string where)
        {
            Errors.Add(e);
            Console.Error.WriteLine($"Exception in {target?.GetType().Name}.{where}: {e}");
        }

        static void CallNamed(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name);
            if (m != null) Call(b, m);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (routine == null || c.routine == routine))) c.stopped = true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e, c.owner, "coroutine"); more = false; }
            if (!more) { c.stopped = true; return; }
            // Any yielded value other than WaitForSeconds waits one frame. A yielded coroutine or
            // AsyncOperation is therefore not waited for, as Unity would wait for it.
            double wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            c.resumeAt = Now + Math.Max(wait, FrameTime / 2);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Now + time));

        static bool Alive(Behaviour b) => !b.destroyed && !b.gameObject.destroyed && !b.gameObject.isTemplate;
        static bool Runs(Behaviour b) => Alive(b) && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Runs frames: pending scene activation, Start, FixedUpdate, trigger contacts, Update,
        /// due coroutines and Invokes, LateUpdate, due animator clips, destroys.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOnce();
        }

        /// <summary>Runs frames for this much game time.</summary>
        public static void Run(double seconds) => Step((int)Math.Round(seconds / FrameTime));

        /// <summary>
        /// Only Awake, Start, FixedUpdate, Update and LateUpdate are called by name. OnEnable,
        /// OnDisable and OnDestroy never run here, unlike Unity.
        /// </summary>
        static void StepOnce()
        {
            frame++;
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                string name = pendingLoad.sceneName;
                pendingLoad = null;
                LoadScene(name);
            }
            var all = Live().SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (var b in all.Where(b => !b.started && b.awoken && !b.gameObject.pendingDestroy).ToList())
                if (Runs(b)) { b.started = true; if (b is MonoBehaviour) CallNamed(b, "Start"); else if (b is Animator a) a.Begin(); }
            all = all.Where(b => b.started).ToList();
            foreach (var b in all) if (b is MonoBehaviour && Runs(b)) CallNamed(b, "FixedUpdate");
            Contacts();
            foreach (var b in all) if (b is MonoBehaviour && Runs(b)) CallNamed(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.stopped && c.owner.gameObject.destroyed) c.stopped = true;
                else if (!c.stopped && Now + 1e-6 >= c.resumeAt) Advance(c);
            coroutines.RemoveAll(c => c.stopped);
            foreach (var inv in invokes.Where(x => Now + 1e-6 >= x.due).ToList())
            {
                invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method);
                if (Alive(inv.owner) && m != null) Call(inv.owner, m);
            }
            foreach (var b in all) if (b is MonoBehaviour && Runs(b)) CallNamed(b, "LateUpdate");
            foreach (var b in all) if (b is Animator a && Runs(a)) a.Tick();
            foreach (var g in objects.Where(g => g.pendingDestroy && !g.destroyed).ToList())
            {
                foreach (var t in Tree(g)) t.destroyed = true;
                g.transform.SetParent(null);
            }
            objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>
        /// Every pair of enabled circles is tested, without the Rigidbody2D or isTrigger that Unity
        /// needs for trigger messages. OnTriggerStay2D and OnTriggerExit2D are never sent.
        /// </summary>
        static void Contacts()
        {
            var colliders = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    float ra = a.radius * Math.Abs(a.transform.lossyScale.x), rb = b.radius * Math.Abs(b.transform.lossyScale.x);
                    if (ra <= 0 || rb <= 0 || Vector2.Distance(a.transform.position, b.transform.position) >= ra + rb) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Trigger(a.gameObject, b);
                    Trigger(b.gameObject, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Trigger(GameObject go, Collider2D other)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                var m = mb.GetType().GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && Runs(mb)) Call(mb, m, other);
            }
        }
    }
}

// Stand-in for Unity: the player loop. Scenes and Resources registered by the host, the frame
// (Start, FixedUpdate and physics, Update, coroutines, animation, rendering, end-of-frame destroys
// and scene loads), time, keyboard input and 2D physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the engine itself does; the host drives it.</summary>
    public static class Engine
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float left)> timedDestroys = new List<(Object, float)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static List<GameObject> created;
        static string sceneToLoad;
        static float fixedAcc;
        internal static int frame;
        internal static string activeScene = "";
        /// <summary>Exceptions thrown by scripts: logged, as Unity does, and the frame goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Keys held down now; the host sets them.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string name, Object asset) => resources[name] = asset;

        /// <summary>Builds a prefab asset: it never runs and is never found; Instantiate copies it.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            GameObject root = null;
            var made = Build(() => root = build());
            foreach (var g in made) { g.isAsset = true; all.Remove(g); }
            return root;
        }

        /// <summary>Runs a builder with the lifecycle held back, as a scene is laid out before it wakes.</summary>
        static List<GameObject> Build(Action build)
        {
            var outer = created; created = new List<GameObject>();
            try { build(); return created; }
            finally { var mine = created; created = outer; created?.AddRange(mine); }
        }

        internal static void Register(GameObject g) { all.Add(g); created?.Add(g); }
        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed).ToList();

        public static void Reset()
        {
            foreach (var g in all.ToList()) Kill(g);
            all.Clear(); coroutines.Clear(); timedDestroys.Clear(); toDestroy.Clear(); errors.Clear(); keys.Clear();
            keysDown.Clear(); keysBefore.Clear(); sceneToLoad = null; activeScene = ""; fixedAcc = 0;
            Time.timeScale = 1; Time.realtimeSinceStartup = 0; Application.quitRequested = false;
        }

        // ---- lifecycle ----
        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        static IEnumerable<GameObject> ActiveTree(GameObject g) => !g.activeSelf ? Enumerable.Empty<GameObject>() : new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => ActiveTree(c.gameObject)));

        internal static void Activate(GameObject g)
        {
            if (created != null || g.isAsset) return;
            foreach (var o in ActiveTree(g).ToList())
                foreach (var c in o.components.ToList()) if (o.activeInHierarchy) Wake(c);
        }
        internal static void Wake(Component c)
        {
            if (created != null || !(c is Behaviour b) || c.gameObject.isAsset) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }
        internal static void Deactivate(GameObject g)
        {
            if (g.isAsset) return;
            foreach (var o in ActiveTree(g).ToList())
                foreach (var c in o.components.OfType<Behaviour>().ToList())
                {
                    if (c.awoken && c.enabled) Call(c, "OnDisable");
                    if (c is MonoBehaviour m) StopCoroutines(m);
                }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }
        /// <summary>Calls a message method by name (private ones too), logging what it throws.</summary>
        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            try { m.Invoke(c, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            return true;
        }
        internal static void Log(Exception e) { errors.Add(e); Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Vector3? pos, Quaternion? rot, Transform parent) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            Build(() =>
            {
                root = CopyTree(src, map);
                foreach (var pair in map.ToList()) if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (pos.HasValue) root.transform.position = pos.Value;
                if (rot.HasValue) root.transform.rotation = rot.Value;
            });
            if (root.activeInHierarchy) Activate(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, activeSelfFlag = src.activeSelf };
            map[src] = g;
            if (src.transform.GetType() != typeof(Transform)) g.AddComponent(src.transform.GetType());
            map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g; g.components.Add(n); map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CopyTree(ch.gameObject, map);
                cg.transform.parentT = g.transform; g.transform.children.Add(cg.transform);
            }
            return g;
        }
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialized(from.GetType()))
            {
                object v = f.GetValue(from);
                if (Copyable(f.FieldType)) f.SetValue(to, CopyValue(v, map));
            }
        }
        static bool Copyable(Type t) =>
            t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            (t.IsArray && Copyable(t.GetElementType())) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Copyable(t.GetGenericArguments()[0])) ||
            (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false));
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            if (v.GetType().IsValueType) return v;
            var n = Activator.CreateInstance(v.GetType());
            CopyFields(v, n, map);
            return n;
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) timedDestroys.Add((obj, t)); else toDestroy.Add(obj);
        }
        static void Kill(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                foreach (var o in Tree(g).ToList())
                {
                    foreach (var c in o.components.OfType<Behaviour>().ToList()) if (c.awoken) Call(c, "OnDestroy");
                    foreach (var c in o.components) c.destroyed = true;
                    o.destroyed = true; all.Remove(o);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                if (c is MonoBehaviour m) StopCoroutines(m);
                c.gameObject.components.Remove(c); c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log(new InvalidOperationException("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour m) { foreach (var c in coroutines) if (c.owner == (object)m) c.done = true; }
        static void Advance(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
                    co.wait = top.Current; co.waitFrame = frame;
                    return;
                }
            }
            catch (Exception e) { Log(e); }
            co.done = true;
        }
        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waitFrame >= frame) continue;
                switch (co.wait)
                {
                    case WaitForSeconds w: w.left -= Time.deltaTime; if (w.left > 1e-6f) continue; break;
                    case WaitForSecondsRealtime w: w.left -= Time.unscaledDeltaTime; if (w.left > 1e-6f) continue; break;
                    case Coroutine c: if (!c.done) continue; break;
                }
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- the frame ----
        static List<T> Running<T>() where T : Behaviour =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(b => b.enabled && b.awoken).ToList();

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.realtimeSinceStartup += dt;
            keysDown = new HashSet<KeyCode>(keys.Where(k => !keysBefore.Contains(k)));
            keysBefore = new HashSet<KeyCode>(keys);

            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = Running<MonoBehaviour>().Where(b => !b.started).ToList();
                if (fresh.Count == 0) break;
                foreach (var b in fresh) if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            }

            fixedAcc += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Nothing caps how many fixed steps run in one frame, so a long dt runs every step it
            // owes. Unity limits this catch-up with Time.maximumDeltaTime.
            while (fixedAcc >= Time.fixedDeltaTime)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in Running<MonoBehaviour>()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            foreach (var b in Running<MonoBehaviour>()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            RunCoroutines();
            foreach (var a in Running<Animator>()) if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
            foreach (var b in Running<MonoBehaviour>()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            // OnRenderImage goes only to behaviours on Camera.main, and they get two new textures.
            // Unity calls it on every camera that renders, passing that camera's real source and
            // destination images.
            Camera cam = Camera.main;
            if (cam != null)
                foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
                    Call(b, "OnRenderImage", new RenderTexture(), new RenderTexture());

            for (int i = timedDestroys.Count - 1; i >= 0; i--)
            {
                var (o, left) = timedDestroys[i];
                left -= Time.deltaTime;
                if (left <= 0) { timedDestroys.RemoveAt(i); toDestroy.Add(o); } else timedDestroys[i] = (o, left);
            }
            while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); Kill(o); }
            if (sceneToLoad != null) { string s = sceneToLoad; sceneToLoad = null; LoadNow(s); }
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Log(new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings")); return; }
            sceneToLoad = name;
        }
        /// <summary>Drops every object not kept by DontDestroyOnLoad, then builds and wakes the scene.</summary>
        public static void LoadNow(string name)
        {
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
            activeScene = name;
            var made = Build(scenes[name]);
            foreach (var g in made.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Activate(g);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    /// <summary>
    /// Here the members count up from zero. Unity's KeyCode values follow character codes, such as
    /// Space 32 and A 97, so casting between KeyCode and numbers gives other results than in Unity.
    /// </summary>
    public enum KeyCode
    {
        None, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow, DownArrow, LeftArrow, RightArrow, Escape, Return
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.resources.TryGetValue(path, out var o) ? o as T : null;
    }

    public static class Application
    {
        public static event Action quitting;
        public static bool quitRequested { get; internal set; }
        public static void Quit() { quitRequested = true; quitting?.Invoke(); }
    }

    /// <summary>
    /// Only velocity and drag exist here. Physics2D.Step moves a body by these alone, with no
    /// gravity and no collision response. Unity's Rigidbody2D falls under gravity by default
    /// (gravityScale 1) and is pushed apart from non-trigger colliders.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Bounds() => (transform.position, transform.position);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box stays axis-aligned and ignores the transform's rotation. In Unity, a
        /// BoxCollider2D turns with its object.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.TransformPoint(offset);
            Vector2 h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - h, c + h);
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        internal static void Step(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb.velocity == Vector2.zero) continue;
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                rb.velocity = rb.velocity * (1f / (1f + dt * rb.drag));
                if (rb.velocity.magnitude < 0.01f) rb.velocity = Vector2.zero;
            }
            var cols = Colliders();
            var bounds = cols.Select(c => c.Bounds()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && cols[i].gameObject != cols[j].gameObject && Overlap(bounds[i], bounds[j]))
                        now.Add((cols[i], cols[j]));
            var before = touching; touching = now;
            foreach (var p in before.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit2D");
            foreach (var p in now.Where(p => !before.Contains(p)).ToList()) Send(p, "OnTriggerEnter2D");
        }
        static void Send((Collider2D a, Collider2D b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                if (!self.gameObject.destroyed)
                    foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, other);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds();
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x)), dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
    }
}

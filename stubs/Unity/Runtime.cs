// Stand-in for the Unity engine (UnityEngine): the player loop (lifecycle messages, coroutines, InvokeRepeating, destroys,
// scene loads), Time, Debug, yield instructions, Instantiate's cloning, and the host entry UnityEngine.StandIn.Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly string m_MethodName;
        internal object m_Wait;
        internal int m_ReadyFrame;
        internal float m_ReadyTime;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        internal bool Ready(World.Phase phase)
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case WaitForFixedUpdate _: return phase == World.Phase.Fixed;
                case WaitForSeconds _: return phase == World.Phase.Update && Time.frameCount >= m_ReadyFrame && Time.time >= m_ReadyTime;
                case Coroutine c: return phase == World.Phase.Update && c.m_Done;
                default: return phase == World.Phase.Update && Time.frameCount >= m_ReadyFrame;
            }
        }

        internal void Step()
        {
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator e = m_Stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); break; }
                if (m_Done) return;
                if (!moved) { m_Stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                m_ReadyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) m_ReadyTime = Time.time + w.m_Seconds;
                return;
            }
            if (!m_Done) Stop();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly this long in this stub, so outside FixedUpdate deltaTime is
        /// always 1/30 s, where Unity measures the real frame time.
        /// </summary>
        internal const float FrameStep = 1f / 30f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Advances by the same simulated step as time, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s and read-only in this stub; Unity lets a script set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        internal static float fixedTime;
        /// <summary>
        /// Both are internal in this stub, where Unity exposes Time.fixedTime and Time.frameCount
        /// to scripts.
        /// </summary>
        internal static int frameCount;

        internal static void Reset()
        {
            deltaTime = time = fixedTime = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        static readonly bool s_Verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_VERBOSE"));
        /// <summary>
        /// Plain Log messages appear only when GAME_VERBOSE is set non-empty, while warnings,
        /// errors and exceptions always print; Unity logs all of them.
        /// </summary>
        public static void Log(object message) { if (s_Verbose) Console.Error.WriteLine("[Unity] " + message); }
        public static void LogWarning(object message) => Console.Error.WriteLine("[Unity warning] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[Unity error] " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("[Unity exception] " + e);
        // Unity's "Development Build" setting: on when GAME_DEVELOPMENT_BUILD is set non-empty.
        public static bool isDebugBuild => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DEVELOPMENT_BUILD"));
    }

    internal static class World
    {
        internal enum Phase { Fixed, Update }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Object> s_PendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            if (s_Methods.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount);
            return s_Methods[(type, name, paramCount)] = found;
        }

        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = arg != null ? FindMethod(mb.GetType(), message, 1) : null;
            object[] args = m != null ? new[] { arg } : null;
            m ??= FindMethod(mb.GetType(), message, 0);
            if (m == null) return;
            try
            {
                // Any message method that returns IEnumerator becomes a coroutine in this stub,
                // Awake and Update included, whereas Unity runs only some messages, such as Start
                // and the collision and trigger ones, as coroutines.
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.m_Awoken = true;
            Send(mb, "Awake");
            if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.m_Children) Subtree(c.gameObject, list);
        }

        // Runs a change of activity or parent, then the Awake/OnEnable/OnDisable that it causes.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var tree = new List<GameObject>();
            Subtree(go, tree);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                bool now = g.activeInHierarchy;
                if (now == before[i]) continue;
                foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.m_Destroyed || g.activeInHierarchy != now) continue;
                    if (now && !mb.m_Awoken) Wake(mb);
                    else if (now && mb.m_Enabled) Send(mb, "OnEnable");
                    else if (!now)
                    {
                        if (mb.m_Awoken && mb.m_Enabled) Send(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj) => s_PendingDestroys.Add(obj);

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Subtree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                DestroyComponent(c);
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.m_Awoken) return;
            if (mb.m_Enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
            Send(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.m_Invokes.Clear();
        }

        static MonoBehaviour[] Behaviours() =>
            s_Objects.ToArray().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray();

        static bool Live(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy;

        static void Broadcast(string message, bool started)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!Live(mb) || mb.m_Started != started) continue;
                if (!started) mb.m_Started = true;
                Send(mb, message);
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.m_Coroutines.ToArray())
                    if (!mb.m_Destroyed && c.Ready(phase)) c.Step();
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Invocation inv in mb.m_Invokes.ToArray())
                {
                    if (mb.m_Destroyed || Time.time < inv.m_Due || !mb.m_Invokes.Contains(inv)) continue;
                    if (inv.m_Repeat > 0) inv.m_Due += inv.m_Repeat;
                    else mb.m_Invokes.Remove(inv);
                    Send(mb, inv.m_Method);
                }
        }

        internal static void Frame()
        {
            StandIn.Player.BeginFrame();
            float dt = Time.FrameStep;
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.realtimeSinceStartup += dt;
            Time.time += dt;

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                // deltaTime is switched to the fixed step as in Unity, but time is not: inside
                // FixedUpdate it still reads the frame's time, where Unity returns fixedTime.
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate", true);
                Physics.Step();
                RunCoroutines(Phase.Fixed);
                Time.deltaTime = dt;
            }

            Broadcast("Start", false);
            Broadcast("Update", true);
            RunInvokes();
            RunCoroutines(Phase.Update);
            Broadcast("LateUpdate", true);

            Object[] pending = s_PendingDestroys.ToArray();
            s_PendingDestroys.Clear();
            foreach (Object obj in pending) DestroyNow(obj);
        }

        internal static void Reset()
        {
            // OnDestroy handlers may make new objects; those go too.
            for (int pass = 0; pass < 10 && s_Objects.Count > 0; pass++)
                foreach (GameObject go in s_Objects.ToArray())
                    if (go.transform.m_Parent == null) DestroyNow(go);
            s_PendingDestroys.Clear();
            Time.Reset();
            Physics.Reset();
            Resources.Reset();
        }
    }

    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly HashSet<Type> s_BaseTypes = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

        // The clone is a root at the original's world place; it wakes if the original is active.
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)CopyValue(original, map, true);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(srcRoot, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
            root.m_Name = srcRoot.m_Name + "(Clone)";
            root.m_ActiveSelf = false;
            root.transform.localPosition = srcRoot.transform.position;
            root.transform.localRotation = srcRoot.transform.rotation;
            root.transform.localScale = srcRoot.transform.lossyScale;
            root.SetActive(srcRoot.m_ActiveSelf);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_Name, false)
            {
                m_ActiveSelf = src.m_ActiveSelf, m_Tag = src.m_Tag, layer = src.layer, m_IsPlaceholder = src.m_IsPlaceholder
            };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct.m_Parent = go.transform;
                go.transform.m_Children.Add(ct);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !s_BaseTypes.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too in this stub, unlike Unity's Instantiate,
                    // which copies only public and [SerializeField] fields; readonly and
                    // [NonSerialized] fields keep the new object's value in both.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object v = CopyValue(f.GetValue(src), map, false);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        // Copies what Unity's serialisation copies: values, lists and arrays, [Serializable] classes; Object
        // references inside the clone are pointed at the clones. Delegates and other classes keep the new object's value.
        static object CopyValue(object v, Dictionary<object, object> map, bool asset)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object && !asset) return v;
            if (v is Delegate) return Skip;
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = copy;
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = CopyValue(arr.GetValue(i), map, false);
                    copy.SetValue(e == Skip ? arr.GetValue(i) : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in (IList)v)
                {
                    object e = CopyValue(item, map, false);
                    copy.Add(e == Skip ? item : e);
                }
                return copy;
            }
            if (!asset && !t.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            object obj = asset ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            map[v] = obj;
            CopyFields(v, obj, map);
            return obj;
        }
    }
}

namespace UnityEngine.StandIn
{
    // The host's entry: scenes, frames, input and the data folder. Nothing in the game calls it.
    public static class Player
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<Action> s_Posted = new List<Action>();
        static string s_PendingScene;

        public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

        // The host's own work at the start of every frame, before the frame's physics.
        public static Action EachFrame;
        internal static bool HasScene(string name) => s_Scenes.ContainsKey(name);

        public static void Start(string firstScene)
        {
            World.Reset();
            lock (s_Posted) s_Posted.Clear();
            s_PendingScene = null;
            Input.Reset();
            s_Scenes[firstScene]();
        }

        internal static void RequestScene(string name) => s_PendingScene = name;

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) World.Frame();
        }

        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds * 30 - 1e-4));

        // Each input call describes the next frame only.
        // A mouse key (Mouse0, Mouse1, ...) is that mouse button too, as in Unity.
        public static void KeyDown(KeyCode key)
        {
            Input.s_Next.keys.Add(key);
            if (key >= KeyCode.Mouse0) Input.s_Next.buttons.Add(key - KeyCode.Mouse0);
        }
        // The pointer stays where it is put until it is moved.
        public static void Mouse(Vector3 position) => Input.s_Next.mouse = position;
        public static void Scroll(float delta) => Input.s_Next.scroll = delta;

        public static void Post(Action a)
        {
            lock (s_Posted) s_Posted.Add(a);
        }

        public static string DataDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The object at a path from a root, inactive ones included (GameObject.Find sees active ones only).
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in World.s_Objects.ToArray())
            {
                if (go.transform.parent != null || go.name != parts[0]) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i], false);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static GameObject[] Roots() => World.s_Objects.Where(g => g.transform.parent == null).ToArray();

        public static string LastOpenedUrl { get; internal set; }

        internal static void BeginFrame()
        {
            if (s_PendingScene != null)
            {
                string name = s_PendingScene;
                s_PendingScene = null;
                foreach (GameObject go in Roots()) World.DestroyNow(go);
                s_Scenes[name]();
            }
            Input.NextFrame();
            Action[] posted;
            lock (s_Posted)
            {
                posted = s_Posted.ToArray();
                s_Posted.Clear();
            }
            foreach (Action a in posted)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            EachFrame?.Invoke();
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }
    public enum PrimitiveType { Cube = 3 }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        static int s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;
        readonly int m_Id = ++s_NextId;

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public int GetInstanceID() => m_Id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => m_Id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) World.ScheduleDestroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.m_Awoken && gameObject.activeInHierarchy && !m_Destroyed)
                    World.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Invocation> m_Invokes = new List<Invocation>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = World.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            // A null routine gives null here; Unity throws a NullReferenceException instead.
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            m_Coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) c.Stop();
        }
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopAllCoroutines()
        {
            foreach (var c in m_Coroutines.ToArray()) c.Stop();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Invocation { m_Method = methodName, m_Due = Time.time + time, m_Repeat = repeatRate });
        }
    }

    internal class Invocation
    {
        public string m_Method;
        public float m_Due, m_Repeat;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_IsPlaceholder, m_IsAsset;
        internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            m_Name = name;
            m_IsAsset = asset;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (!asset) World.s_Objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws a UnityException when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_IsAsset && !m_Destroyed && m_ActiveSelf
            && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            World.ChangeHierarchy(this, () => m_ActiveSelf = value);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // The primitive here gets only a MeshRenderer and a BoxCollider, unlike Unity, which
            // also adds a MeshFilter holding the cube mesh.
            go.AddComponent<MeshRenderer>().material = new Material { name = "Default-Material" };
            go.AddComponent<BoxCollider>();
            return go;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            bool rootOnly = name.StartsWith("/");
            foreach (GameObject go in World.s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.m_Name != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && go.m_Transform.m_Parent != null) continue;
                Transform t = go.m_Transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i], false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!m_Components.Exists(x => r.m_Type0.IsInstanceOfType(x) && !x.m_Destroyed)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) World.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            // Unity's GetComponent never adds a component; here an object made as a placeholder by
            // Transform.Find creates and returns a component of any concrete type asked for.
            if (m_IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() => m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.gameObject, list, includeInactive);
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
                if (!mb.m_Destroyed) World.Send(mb, methodName, value);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition, m_LocalScale = Vector3.one, m_WorldPosition, m_WorldScale, m_AxisX, m_AxisY, m_AxisZ;
        Quaternion m_LocalRotation = Quaternion.identity, m_WorldRotation;
        bool m_Dirty = true;
        int m_Stamp;
        static int s_Stamps;

        // Changes each time the world values are recomputed (the physics caches its boxes by it).
        internal int Stamp { get { Refresh(); return m_Stamp; } }

        public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; MarkDirty(); } }
        public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = value; MarkDirty(); } }
        public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; MarkDirty(); } }

        // World values are cached; a change marks the transform and everything below it.
        void MarkDirty()
        {
            if (m_Dirty) return;
            m_Dirty = true;
            foreach (Transform c in m_Children) c.MarkDirty();
        }

        void Refresh()
        {
            if (!m_Dirty) return;
            Vector3 x = m_LocalRotation * new Vector3(m_LocalScale.x, 0, 0), y = m_LocalRotation * new Vector3(0, m_LocalScale.y, 0),
                z = m_LocalRotation * new Vector3(0, 0, m_LocalScale.z);
            if (m_Parent == null)
            {
                (m_AxisX, m_AxisY, m_AxisZ, m_WorldPosition) = (x, y, z, m_LocalPosition);
                (m_WorldRotation, m_WorldScale) = (m_LocalRotation, m_LocalScale);
            }
            else
            {
                (m_AxisX, m_AxisY, m_AxisZ) = (m_Parent.TransformVector(x), m_Parent.TransformVector(y), m_Parent.TransformVector(z));
                m_WorldPosition = m_Parent.TransformPoint(m_LocalPosition);
                m_WorldRotation = m_Parent.rotation * m_LocalRotation;
                m_WorldScale = Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
            }
            m_Dirty = false;
            m_Stamp = ++s_Stamps;
        }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            World.ChangeHierarchy(gameObject, () =>
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = p;
                p?.m_Children.Add(this);
                MarkDirty();
            });
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                // Under a placeholder, a missing child is created as a new placeholder instead of
                // giving null, so every later step of the path resolves; Unity's Transform.Find
                // gives null for any missing step.
                t = t.FindChild(part, t.gameObject.m_IsPlaceholder);
                if (t == null) return null;
            }
            return t;
        }

        internal Transform FindChild(string name, bool create)
        {
            foreach (Transform c in m_Children) if (c.gameObject.m_Name == name && !c.m_Destroyed) return c;
            if (!create) return null;
            var go = new GameObject(name, gameObject.m_IsAsset) { m_IsPlaceholder = true };
            go.transform.SetParent(this, false);
            return go.transform;
        }

        public Vector3 TransformVector(Vector3 v)
        {
            Refresh();
            return m_AxisX * v.x + m_AxisY * v.y + m_AxisZ * v.z;
        }
        public Vector3 TransformPoint(Vector3 p) => TransformVector(p) + position;
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = m_Parent == null ? w : m_Parent.InverseTransformPoint(w);
            Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        public Vector3 position
        {
            get { Refresh(); return m_WorldPosition; }
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get { Refresh(); return m_WorldRotation; }
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 lossyScale { get { Refresh(); return m_WorldScale; } }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }
}

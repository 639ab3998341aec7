// Stand-in for Unity: objects, game objects, components, transforms and behaviours,
// with Unity's lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy) and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object u ? this == u : o is null && this == null;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Only a GameObject or a Component can be copied here. Anything else, such as a
        /// ScriptableObject, makes Engine.Clone throw, whereas Unity's Instantiate copies any
        /// Object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, position, rotation, parent);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keep, isAsset;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.Register(this);
        }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!value && parentActive) Engine.Deactivate(this);
            activeSelfFlag = value;
            if (value && parentActive) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the plain Transform's place, as in Unity.
                var old = transform; t.CopyFrom(old); components[0] = t;
                foreach (var ch in old.children) ch.parentT = t;
                if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
                return c;
            }
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => Search<T>(transform, false);
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        /// <summary>The object itself is always searched; inactive children are skipped.</summary>
        static T Search<T>(Transform t, bool skipInactive)
        {
            if (skipInactive && !t.gameObject.activeSelf) return default;
            T c = t.gameObject.GetComponent<T>();
            if (c != null) return c;
            foreach (var ch in t.children.ToList())
            {
                c = Search<T>(ch, true);
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 localPos;
        [SerializeField] Quaternion localRot = Quaternion.identity;
        [SerializeField] Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform o) { parentT = o.parentT; children.AddRange(o.children); localPos = o.localPos; localRot = o.localRot; localScl = o.localScl; }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive && !nowActive) Engine.Deactivate(gameObject);
            if (!wasActive && nowActive) Engine.Activate(gameObject);
        }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        /// <summary>
        /// This multiplies local scales axis by axis and ignores rotation. Unity's lossyScale does
        /// take rotation into account, so the two differ when a parent is rotated and unevenly
        /// scaled.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentT == null ? Vector3.one : parentT.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set
            {
                Quaternion q = value.Normalized();
                localRot = parentT == null ? q : (Quaternion.Inverse(parentT.rotation) * q).Normalized();
            }
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        /// <summary>
        /// The stub scales the point by lossyScale, then rotates it, then moves it. Unity applies
        /// the full chain of local matrices instead, so results differ when rotated parents carry
        /// non-uniform scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Quaternion r = rotation; Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(r) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 v) => position = position + rotation * v;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledFlag = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m != null) return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
            throw new ArgumentException("Coroutine '" + methodName + "' couldn't be started");
        }
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class Coroutine { internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>(); internal MonoBehaviour owner; internal object wait; internal int waitFrame; internal bool done; }
    public sealed class WaitForSeconds { internal float left; public WaitForSeconds(float seconds) { left = seconds; } }
    public sealed class WaitForSecondsRealtime { internal float left; public WaitForSecondsRealtime(float time) { left = time; } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

// Stand-in for Unity (UnityEngine): objects, components and the transform hierarchy.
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
        string objectName;
        internal virtual bool Dead => destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Returns just the name, unlike Unity, whose ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// in this stub. Unity instead clones the component's GameObject and returns the matching
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, kept, isTemplate, pendingDestroy;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform as its first component, unlike Unity, where a
            // plain GameObject gets a Transform.
            var rect = new RectTransform { gameObject = this };
            components.Add(rect);
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            if (value) Engine.AwakePending(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method, of any access, on every MonoBehaviour of this object.</summary>
        internal void SendMessage(string methodName)
        {
            foreach (var mb in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = Engine.FindMethod(mb.GetType(), methodName);
                if (m != null) Engine.Call(mb, m);
            }
        }

        /// <summary>
        /// Matches the whole name alone, unlike Unity, which also accepts a slash-separated
        /// hierarchy path.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An undefined tag simply finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutine(this, null);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        internal float angleZ;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// Local position, angle and scale are kept, so the world position can change. Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent != null && newParent.gameObject.isTemplate) Engine.MakeTemplate(gameObject);
        }

        public Vector3 localPosition { get => local; set => local = value; }
        /// <summary>
        /// Only the z angle is stored, so x and y always read back as 0, unlike Unity.
        /// </summary>
        public Vector3 localEulerAngles { get => new Vector3(0, 0, angleZ); set => angleZ = value.z; }
        public void Rotate(Vector3 euler) => angleZ += euler.z;

        internal float WorldAngle => (parent?.WorldAngle ?? 0) + angleZ;
        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent?.lossyScale ?? new Vector3(1, 1, 1);
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        /// <summary>World position: parent position + (parent rotation applied to local position x parent scale).</summary>
        public Vector3 position
        {
            get
            {
                if (parent == null) return local;
                Vector3 s = parent.lossyScale;
                Vector2 v = Rotated(new Vector2(local.x * s.x, local.y * s.y), parent.WorldAngle);
                Vector3 p = parent.position;
                return new Vector3(p.x + v.x, p.y + v.y, p.z + local.z);
            }
            set
            {
                if (parent == null) { local = value; return; }
                Vector3 p = parent.position, s = parent.lossyScale;
                Vector2 v = Rotated(new Vector2(value.x - p.x, value.y - p.y), -parent.WorldAngle);
                local = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, local.z);
            }
        }

        static Vector2 Rotated(Vector2 v, float degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            return new Vector2((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c));
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => local; set => local = new Vector3(value.x, value.y, local.z); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

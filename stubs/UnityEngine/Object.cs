// Stand-in for the Unity engine: objects, components and transforms (2D: rotation about z only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// The type argument is ignored in this stub, so AddComponent never adds the required
    /// component, unlike Unity, which adds it automatically when the component is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o == null); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj) { Engine.Keep(obj); }
    }

    public sealed class GameObject : Object
    {
        string objectName;
        public string tag = "Untagged";
        [NonSerialized] internal bool active = true, prefab, kept, live;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public override string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A component type in the list that is a Transform (RectTransform) becomes the object's transform.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            objectName = name;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Engine.Created(this);
            foreach (Type t in components)
            {
                if (t != transformType) AddComponent(t);
            }
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { Engine.SetActive(this, value); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Engine.Added(c);
            return c;
        }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type && !c.destroyed);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindWithTag(tag); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// Setting enabled here only stores the flag, unlike Unity, which also calls OnEnable or
        /// OnDisable on the behaviour when the value changes on an active object.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition, m_LocalEulerAngles, m_LocalScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException from the list in this stub,
        /// unlike Unity, which throws a UnityException for a child index out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localEulerAngles
        {
            // Only z is wrapped into 0 to 360 here, and x and y come back exactly as stored,
            // unlike Unity, which derives all three angles from the rotation and gives each in 0
            // to 360.
            get { return new Vector3(m_LocalEulerAngles.x, m_LocalEulerAngles.y, Mathf.Repeat(m_LocalEulerAngles.z, 360)); }
            set { m_LocalEulerAngles = value; }
        }

        float parentAngle { get { return parentTransform is null ? 0 : parentTransform.eulerAngles.z; } }

        public Vector3 eulerAngles
        {
            get { return new Vector3(m_LocalEulerAngles.x, m_LocalEulerAngles.y, Mathf.Repeat(parentAngle + m_LocalEulerAngles.z, 360)); }
            set { m_LocalEulerAngles = new Vector3(value.x, value.y, value.z - parentAngle); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? m_LocalPosition : parentTransform.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
        }

        static Vector3 Rotate(float degrees, Vector3 v)
        {
            float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = m_LocalPosition + Rotate(m_LocalEulerAngles.z, Vector3.Scale(m_LocalScale, point));
            return parentTransform is null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform is null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 r = Rotate(-m_LocalEulerAngles.z, local - m_LocalPosition);
            return new Vector3(r.x / m_LocalScale.x, r.y / m_LocalScale.y, m_LocalScale.z == 0 ? r.z : r.z / m_LocalScale.z);
        }

        /// <summary>Moves in the transform's own space: the translation is turned by its rotation.</summary>
        public void Translate(Vector3 translation) { position += Rotate(eulerAngles.z, translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position, worldScale = lossyScale;
            float worldAngle = eulerAngles.z;
            if (parentTransform is object) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is object) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                m_LocalEulerAngles.z = worldAngle - parentAngle;
                Vector3 p = newParent is null ? Vector3.one : newParent.lossyScale;
                m_LocalScale = new Vector3(worldScale.x / p.x, worldScale.y / p.y, worldScale.z / p.z);
            }
            Engine.ActiveChanged(gameObject, wasActive);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    /// <summary>The anchored position is the local position's x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
    }
}

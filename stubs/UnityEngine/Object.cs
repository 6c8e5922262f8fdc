// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour), as ../shared/ENGINE.md
// describes it: only the members that the game calls. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.IsGone, bn = b is null || b.IsGone;
            return an || bn ? an == bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        /// <summary>
        /// Equals compares references only, so a destroyed object's Equals(null) is false here,
        /// while Unity's Equals treats a destroyed object as null, as its == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        internal virtual bool IsGone => destroyed;

        public static void Destroy(Object obj, float t = 0) => EngineRunner.ScheduleDestroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object => (T)EngineRunner.Clone(original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only components are searched, so FindObjectOfType&lt;GameObject&gt;() gives null here,
        /// whereas Unity can return a GameObject.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            EngineRunner.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineRunner.Register(this);
        }

        /// <summary>For Instantiate: it fills in the copy, its transform too, and registers it once the copy is whole.</summary>
        internal GameObject() { }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            EngineRunner.ChangeActivity(this, () => activeSelf = value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object is inactive, while
            // Unity's GetComponentInChildren without includeInactive returns only components on
            // active GameObjects.
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform c in transform.children)
                if (c.gameObject.activeInHierarchy)
                {
                    T found = c.gameObject.GetComponentInChildren<T>();
                    if (found != null) return found;
                }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform { gameObject = this };
                rect.TakeOver(transform);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            EngineRunner.FillSerialized(c);
            components.Add(c);
            if (activeInHierarchy) EngineRunner.Activate(c);
            return c;
        }

        /// <summary>
        /// Matches the whole name only, so a path with '/' finds nothing here, while Unity's Find
        /// follows such a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineRunner.ActiveObjects().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineRunner.ActiveObjects().Where(g => g.tag == tag).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => EngineRunner.ActiveObjects().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool IsGone => destroyed || gameObject is null || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string t) => gameObject.tag == t;
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                    EngineRunner.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => EngineRunner.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineRunner.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until = -1, untilReal = -1;
    }
}

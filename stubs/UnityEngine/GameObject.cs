// Stand-in for UnityEngine.GameObject: components, activation with its Awake/OnEnable/OnDisable
// messages, tags and the scene-wide lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            PlayerLoop.SyncTree(this);
        }

        internal void SetActiveFlag(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            // Unity logs that a Transform is already added and returns null; this stub returns the
            // current transform, first swapping in a RectTransform when one is asked for.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            FillSerializedDefaults(component);
            component.gameObject = this;
            components.Add(component);
            PlayerLoop.Sync(component);
            return component;
        }

        /// <summary>As in Unity, a UI component turns the object's Transform into a RectTransform.</summary>
        void ReplaceTransform(Transform replacement)
        {
            var old = transform;
            replacement.gameObject = this;
            replacement.CopyLocalValues(old);
            replacement.TakeOverHierarchy(old);
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            old.destroyed = true;
        }

        IEnumerable<Component> Live => components.Where(c => !c.destroyed);

        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>As in Unity, the object it is called on is searched even when inactive; below it, only active objects.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive = true)
        {
            yield return this;
            foreach (Transform child in transform)
                if (includeInactive || child.gameObject.activeSelf)
                    foreach (var g in child.gameObject.SelfAndDescendants(includeInactive))
                        yield return g;
        }

        /// <summary>Calls the named method, private ones too, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // With no method of that name this stub does nothing, unlike Unity, whose default
            // RequireReceiver option logs an error.
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                var method = PlayerLoop.FindMessage(behaviour.GetType(), methodName);
                if (method != null) PlayerLoop.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.Cast<Transform>().ToList())
                child.gameObject.DestroyNow();
            foreach (var component in components.ToList())
                component.DestroyNow();
            transform.Attach(null);
            destroyed = true;
            all.Remove(this);
        }
    }
}

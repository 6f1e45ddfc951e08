// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform): only the
// members that src/ and example/ call, as shared/DESIGN.md describes. It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares references, as Object.Equals does
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        /// <summary>
        /// A destroyed object equals null, as in Unity; its C# fields stay readable.
        /// </summary>
        public static bool operator ==(Object first, Object second) => IsNull(first) ? IsNull(second) : ReferenceEquals(first, second);

        public static bool operator !=(Object first, Object second) => !(first == second);

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj._destroyed;

        /// <summary>
        /// Copies the original's object tree under parent: each component is made new and gets the
        /// public and [SerializeField] fields of its original, remapped into the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new();
            GameObject copy = source.Copy(copies);
            copy.name += "(Clone)";
            copy.transform.Attach(parent);

            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                (pair.Key as Component)?.CopyFieldsTo((Component)pair.Value, copies);
            }

            if (copy.activeInHierarchy)
            {
                copy.Broadcast(true);
            }

            return (T)copies[original];
        }

        public static void Destroy(Object obj) => ((GameObject)obj).DestroyNow();

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// In the order their objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
            => SceneManager.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o._components.OfType<T>()).ToArray();
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            SceneManager.Objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)_components[0];
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Add(new T());

            if (activeInHierarchy)
            {
                component.OnActive(true);
            }

            return component;
        }

        public T GetComponent<T>() where T : class => _components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class
            => GetComponent<T>() ?? transform._children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public bool TryGetComponent<T>(out T component) where T : class => (component = GetComponent<T>()) != null;

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _activeSelf = value;

            if (wasActive != activeInHierarchy)
            {
                Broadcast(value);
            }
        }

        private T Add<T>(T component) where T : Component
        {
            component._gameObject = this;
            _components.Add(component);
            return component;
        }

        internal void Broadcast(bool active)
        {
            foreach (Component component in _components.ToArray())
            {
                component.OnActive(active);
            }

            foreach (Transform child in transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    child.gameObject.Broadcast(active);
                }
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { tag = tag, _activeSelf = _activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform._localPosition = transform._localPosition;

            foreach (Component component in _components.Skip(1))
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }

            foreach (Transform child in transform._children)
            {
                child.gameObject.Copy(copies).transform.Attach(copy.transform);
            }

            return copy;
        }

        internal void DestroyNow()
        {
            if (activeInHierarchy)
            {
                Broadcast(false);
            }

            transform.Attach(null);
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            _destroyed = true;
            SceneManager.Objects.Remove(this);
            _components.ForEach(c => c._destroyed = true);
            transform._children.ForEach(c => c.gameObject.MarkDestroyed());
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public T GetComponent<T>() where T : class => _gameObject.GetComponent<T>();

        internal virtual void OnActive(bool active)
        {
        }

        internal void CopyFieldsTo(Component copy, Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        object value = field.GetValue(this);
                        field.SetValue(copy, value is Object obj && copies.TryGetValue(obj, out Object mapped) ? mapped : value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Position only: world position is the parent's position plus the local one.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new();
        internal Vector3 _localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent is null ? _localPosition : parent.position + _localPosition;
            set => _localPosition = parent is null ? value : value - parent.position;
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            Attach(parent);
            position = world;
        }

        /// <summary>
        /// Keeps the local position.
        /// </summary>
        internal void Attach(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }
    }
}

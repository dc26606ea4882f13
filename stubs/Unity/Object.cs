// Stand-in for Unity's UnityEngine.Object, GameObject and Component: objects, their components and
// active state, destruction at the end of the frame, and destroyed objects that compare equal to null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name = "";

        internal bool IsDestroyed { get; set; }

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Only components are searched here, so asking for GameObject gives an empty array, unlike
        /// Unity, which also returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            FrameLoop.Live.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToArray();

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // Destroyed after t seconds of simulated time, at the end of that frame.
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                FrameLoop.ScheduleDestroy(obj, t);
            }
        }

        internal virtual void DestroyNow()
        {
            IsDestroyed = true;
        }

        private static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.IsDestroyed;

        public static implicit operator bool(Object o) => IsAlive(o);

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }

            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);
        public override int GetHashCode() => _id;
        public override string ToString() => $"{name} ({GetType().Name})";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Component.Create(this, typeof(Transform));
            FrameLoop.Register(this);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public int layer { get; set; }

        public bool activeInHierarchy =>
            !IsDestroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }

            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                HierarchyActiveChanged();
            }
        }

        // Tells the behaviours of this object and of its children that they became active or inactive.
        internal void HierarchyActiveChanged()
        {
            bool active = activeInHierarchy;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
            {
                if (active)
                {
                    behaviour.Activate();
                }
                else
                {
                    behaviour.Deactivate(stopCoroutines: true);
                }
            }

            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.HierarchyActiveChanged();
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds the components the type requires first, as Unity does.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var type in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
                {
                    if (type != null && GetComponent(type) == null && !type.IsAbstract)
                    {
                        AddComponent(type);
                    }
                }
            }

            var component = Component.Create(this, componentType);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Activate();
            }

            return component;
        }

        // Calls the method of that name, with the value, on every behaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in Components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
            {
                behaviour.Send(methodName, value);
            }
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }

            found.AddRange(Components.OfType<T>());
            foreach (Transform child in transform)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>
        /// Parents are searched whatever their active state in this stub; Unity's
        /// GetComponentInParent returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }

            return default;
        }

        // As Unity does, every behaviour of the destroyed objects gets its OnDisable and OnDestroy while its sibling
        // components are still there; then they go.
        internal override void DestroyNow()
        {
            if (IsDestroyed)
            {
                return;
            }

            var behaviours = GetComponentsInChildren<MonoBehaviour>(true);
            foreach (var behaviour in behaviours)
            {
                behaviour.Deactivate(stopCoroutines: true);
            }

            foreach (var behaviour in behaviours)
            {
                behaviour.Destroyed();
            }

            Remove();
        }

        private void Remove()
        {
            foreach (var child in transform.Cast<Transform>().ToList())
            {
                child.gameObject.Remove();
            }

            foreach (var component in Components.ToList())
            {
                component.Remove();
            }

            IsDestroyed = true;
            transform.SetParent(null, false);
            FrameLoop.Unregister(this);
        }
    }

    public class Component : Object
    {
        [ThreadStatic] private static GameObject _owner;

        protected Component()
        {
            gameObject = _owner;
        }

        internal static Component Create(GameObject owner, Type type)
        {
            _owner = owner;
            try
            {
                var component = (Component)Activator.CreateInstance(type, nonPublic: true);
                CreateEvents(component);
                owner.Components.Add(component);
                return component;
            }
            finally
            {
                _owner = null;
            }
        }

        // Unity's serializer gives each serialized UnityEvent field of a new component its event.
        private static void CreateEvents(Component component)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                             BindingFlags.DeclaredOnly))
                {
                    // Public fields marked NonSerialized still get an event here, unlike Unity,
                    // whose serializer leaves such fields alone so they stay null.
                    if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null &&
                        (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>
        /// A Transform is removed like any other component here; Unity refuses to destroy a
        /// Transform component and logs an error instead.
        /// </summary>
        internal override void DestroyNow()
        {
            if (IsDestroyed)
            {
                return;
            }

            if (this is MonoBehaviour behaviour)
            {
                behaviour.Deactivate(stopCoroutines: true);
                behaviour.Destroyed();
            }

            Remove();
        }

        internal void Remove()
        {
            gameObject.Components.Remove(this);
            IsDestroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        behaviour.Activate();
                    }
                    else
                    {
                        behaviour.Deactivate(stopCoroutines: false);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }
}

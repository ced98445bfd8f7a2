// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members the game calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && IsNull(this));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the target's hierarchy, so a child keeps its whole tree, unlike
            // Unity, which applies this only to root objects and warns for any other.
            go.transform.root.gameObject._keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keep;
        internal readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every transform can serve as a RectTransform, so UI and world objects share one kind.
            _transform = new RectTransform();
            _transform._gameObject = this;
            Engine.AddRoot(this);
        }

        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy) Engine.OnActivated(this);
            if (was && !activeInHierarchy) Engine.OnDeactivated(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c._gameObject = this;
            _components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            if (_transform is T t) return t;
            foreach (var c in _components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        /// <summary>This stand-in searches inactive objects too.</summary>
        public T GetComponentInChildren<T>()
        {
            T self = GetComponent<T>();
            if (self != null) return self;
            foreach (var child in _transform._children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            // Only the added components are gathered, never the Transform, so
            // GetComponentsInChildren<Transform>() returns an empty array here, unlike Unity,
            // which returns every transform in the tree.
            foreach (var c in _components)
            {
                if (c is T t) list.Add(t);
            }
            foreach (var child in _transform._children) child.gameObject.Collect(list, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            _coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(Engine.FindMethod(GetType(), methodName), time, repeatRate));
        }

        IEnumerator Repeat(MethodInfo method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                method.Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 position
        {
            // World position is the sum of the local positions up the parent chain and ignores
            // each parent's rotation and scale, unlike Unity.
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        /// <summary>
        /// Reads and writes the local rotation, unlike Unity, where rotation is in world space and
        /// includes every parent's rotation.
        /// </summary>
        public Quaternion rotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (_parent != null) _parent._children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            _parent = p;
            if (p != null) p._children.Add(this);
            else Engine.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Engine.OnActivated(gameObject);
            if (was && !now) Engine.OnDeactivated(gameObject);
        }

        public void SetAsLastSibling()
        {
            var list = _parent != null ? _parent._children : null;
            // A root object keeps its place here, unlike Unity, which also reorders root objects.
            if (list == null) return;
            list.Remove(this);
            list.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field here, unlike Unity, where setting it moves the transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }
}

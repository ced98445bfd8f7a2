// Stand-in for the Unity player loop: wakes, starts and updates components, runs coroutines,
// destroys objects at the end of a frame, clones hierarchies and loads the scenes that the host
// registers. It is what the host drives; the game never calls it directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<Action> _scheduled = new List<Action>();
        static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Component, long> _order = new Dictionary<Component, long>();
        static long _nextOrder;
        static string _pendingScene;
        static bool _building;

        /// <summary>Where the engine prints what the user would see or hear.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by game code; the loop logs them and goes on, as the engine does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int FrameCount { get; private set; }
        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Roots { get { return _roots; } }

        /// <summary>Clears every object and setting, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (var root in _roots) MarkDestroyed(root);
            _roots.Clear(); _destroyQueue.Clear(); _scheduled.Clear(); _sceneBuilders.Clear();
            _order.Clear(); Errors.Clear();
            _pendingScene = null; _building = false; FrameCount = 0; ActiveScene = "";
            QuitRequested = false; Time.time = 0; Time.deltaTime = 0;
            Input.Clear();
        }

        public static void Print(string text)
        {
            Output(text);
        }

        public static void RegisterScene(string name, Action builder)
        {
            _sceneBuilders[name] = builder;
        }

        /// <summary>Runs an action at the start of the next frame.</summary>
        public static void Schedule(Action action)
        {
            _scheduled.Add(action);
        }

        internal static void RequestScene(string name)
        {
            _pendingScene = name;
        }

        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

        internal static void OnComponentAdded(Component c)
        {
            _order[c] = _nextOrder++;
            if (!_building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void OnActivated(GameObject go)
        {
            if (_building) return;
            foreach (var mb in Behaviours(go).OrderBy(b => _order[b]).ToList())
            {
                if (!mb._awoken && mb.gameObject.activeInHierarchy && !mb._destroyed) Wake(mb);
            }
        }

        internal static void OnDeactivated(GameObject go)
        {
            foreach (var mb in Behaviours(go)) mb._coroutines.Clear();
        }

        static void Wake(MonoBehaviour mb)
        {
            mb._awoken = true;
            // Wake sends only Awake, whereas Unity follows Awake with OnEnable.
            Send(mb, "Awake");
        }

        /// <summary>Every MonoBehaviour of the subtree, parents before children.</summary>
        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            foreach (var c in go._components.ToList())
            {
                if (c is MonoBehaviour mb) yield return mb;
            }
            foreach (var child in go.transform._children.ToList())
            {
                foreach (var mb in Behaviours(child.gameObject)) yield return mb;
            }
        }

        static IEnumerable<MonoBehaviour> AllBehaviours()
        {
            return _roots.ToList().SelectMany(Behaviours);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            }
            _methods[(type, name)] = m;
            return m;
        }

        /// <summary>Sends a message by name, as the engine does; a thrown exception is logged, not passed on.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            var m = FindMethod(target.GetType(), message);
            if (m == null) return;
            Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Debug.LogError(inner.ToString());
            }
        }

        /// <summary>Sends a message to every active component, e.g. OnApplicationQuit.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in AllBehaviours().ToList())
            {
                if (mb._awoken && !mb._destroyed && mb.gameObject.activeInHierarchy) Send(mb, message, args);
            }
        }

        /// <summary>Loads a scene at once: the host's start, and the end of a frame that asked for one.</summary>
        public static void LoadScene(string name)
        {
            foreach (var root in _roots.ToList())
            {
                if (!root._keep) DestroyNow(root);
            }
            ActiveScene = name;
            var before = new HashSet<Component>(_order.Keys);
            _building = true;
            try
            {
                _sceneBuilders[name]();
            }
            finally
            {
                _building = false;
            }
            foreach (var mb in _order.Keys.Where(c => !before.Contains(c)).OrderBy(c => _order[c]).OfType<MonoBehaviour>().ToList())
            {
                if (!mb._awoken && !mb._destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        /// <summary>One frame of deltaTime seconds: Start, Update, coroutines, then the end of frame.</summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            var actions = _scheduled.ToList();
            _scheduled.Clear();
            foreach (var action in actions) Guard(action);

            var behaviours = AllBehaviours().Where(b => b._awoken).ToList();
            foreach (var mb in behaviours)
            {
                if (!mb._started && Live(mb))
                {
                    mb._started = true;
                    Send(mb, "Start");
                }
            }
            foreach (var mb in behaviours)
            {
                // Frame sends no LateUpdate, which Unity calls after every Update.
                if (mb._started && Live(mb)) Send(mb, "Update");
            }
            foreach (var mb in behaviours)
            {
                foreach (var co in mb._coroutines.ToList())
                {
                    // Live also checks enabled, so a disabled behaviour's coroutines pause here.
                    // In Unity they keep running until the object is deactivated or destroyed.
                    if (Live(mb) && mb._coroutines.Contains(co) && co.Ready) co.Step();
                }
            }
            EndFrame();
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void EndFrame()
        {
            Input.Clear();
            var queue = _destroyQueue.ToList();
            _destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c && !c._destroyed)
                {
                    // A component destroyed on its own gets no OnDestroy here, whereas Unity sends
                    // OnDestroy to a MonoBehaviour removed with Destroy.
                    c._destroyed = true;
                    c.gameObject._components.Remove(c);
                }
            }
            if (_pendingScene != null)
            {
                var scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj) _destroyQueue.Add(obj);
        }

        static void DestroyNow(GameObject go)
        {
            if (go._destroyed) return;
            foreach (var mb in Behaviours(go).ToList())
            {
                mb._coroutines.Clear();
                if (mb._awoken) Send(mb, "OnDestroy");
            }
            MarkDestroyed(go);
            if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
            else _roots.Remove(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            go.transform._destroyed = true;
            foreach (var c in go._components)
            {
                c._destroyed = true;
                _order.Remove(c);
            }
            foreach (var child in go.transform._children) MarkDestroyed(child.gameObject);
        }

        internal static Object Instantiate(Object original)
        {
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(sourceGo, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            _roots.Add(clone);
            if (clone.activeInHierarchy) OnActivated(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's exact name, while Unity's Instantiate appends
            // "(Clone)"; this matters to lookups by name such as NPopupManager.FindPopup.
            var go = new GameObject(source.name);
            _roots.Remove(go);
            go._activeSelf = source._activeSelf;
            map[source] = go;
            var st = source.transform;
            var t = go.transform;
            map[st] = t;
            t._parent = parent;
            if (parent != null) parent._children.Add(t);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            ((RectTransform)t).anchoredPosition = ((RectTransform)st).anchoredPosition;
            foreach (var c in source._components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy._gameObject = go;
                go._components.Add(copy);
                _order[copy] = _nextOrder++;
                map[c] = copy;
            }
            foreach (var child in st._children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every public field is copied whatever its type, even one marked
                    // NonSerialized. Unity copies only serializable fields and deep-copies
                    // serializable class values, which here stay shared with the original.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            // Listeners added at run time are not part of a copy.
            if (value is UnityEngine.Events.UnityEvent) return Activator.CreateInstance(value.GetType());
            // Arrays fall through to the last return, so clone and source share one array whose
            // references are not remapped. Unity gives the clone its own array, with references
            // into the copied hierarchy remapped.
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _owner;
        readonly IEnumerator _routine;
        int _frame;
        float _resumeTime;
        Coroutine _inner;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal bool Ready
        {
            get { return _frame < Engine.FrameCount && Time.time >= _resumeTime && (_inner == null || _inner.Done); }
        }

        internal void Step()
        {
            _frame = Engine.FrameCount;
            bool more = false;
            Engine.Guard(() => more = _routine.MoveNext());
            _inner = null;
            _resumeTime = 0;
            if (!more)
            {
                Done = true;
                _owner._coroutines.Remove(this);
                return;
            }
            if (_routine.Current is WaitForSeconds wait) _resumeTime = Time.time + wait.Seconds;
            else if (_routine.Current is Coroutine co) _inner = co;
        }
    }
}

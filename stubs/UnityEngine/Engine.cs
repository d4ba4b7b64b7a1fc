// Engine stand-in: the frame loop and message sending that Unity's player does (host and tests drive it), and Unity's Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _live = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        // Raised once per frame, after Update (tweens and main-thread queues hook in here).
        public static event Action Ticked;

        internal static int FrameCount { get; private set; }

        // One frame: Start for new behaviours, Update, Ticked, coroutines, then the destroy queue.
        public static void RunFrame()
        {
            FrameCount++;
            // Time.time is read from the real clock here, with no time scale, so it never slows or
            // pauses as Unity's scaled Time.time does; it stays 0 until the first frame, and this
            // Time has no deltaTime.
            Time.time = Time.realtimeSinceStartup;
            Input.BeginFrame();

            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (!behaviour._destroyed && behaviour._awoken && !behaviour._started && behaviour.isActiveAndEnabled)
                {
                    behaviour._started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (!behaviour._destroyed && behaviour._started && behaviour.isActiveAndEnabled)
                {
                    // Only Update is sent each frame here; Unity also sends FixedUpdate and
                    // LateUpdate, which no behaviour receives in this loop.
                    Send(behaviour, "Update");
                }
            }
            foreach (Action tick in Ticked?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    tick();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
            Coroutines.RunFrame();
            SceneManagement.SceneManager.RunFrame();

            Object[] queue = _destroyQueue.ToArray();
            _destroyQueue.Clear();
            foreach (Object obj in queue)
            {
                DestroyNow(obj);
            }
            Thread.Sleep(5);
        }

        // Runs frames until the condition holds (returns true) or the time is up (returns false).
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > timeoutSeconds)
                {
                    return false;
                }
                RunFrame();
            }
            return true;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (!behaviour._destroyed && behaviour._awoken)
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
            // No OnDisable or OnDestroy follows here, while Unity sends both when it tears the
            // scene down after OnApplicationQuit.
            PlayerPrefs.Save();
        }

        // Destroys every GameObject at once and drops coroutines, input and scheduled work.
        public static void Reset()
        {
            foreach (GameObject gameObject in _live.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    DestroyNow(gameObject);
                }
            }
            _live.Clear();
            _behaviours.Clear();
            _destroyQueue.Clear();
            Coroutines.Clear();
            SceneManagement.SceneManager.Clear();
            Input.Clear();
            PlayerPrefs.Forget();
        }

        internal static void Register(GameObject gameObject) => _live.Add(gameObject);

        internal static GameObject Find(string name)
        {
            foreach (GameObject gameObject in _live)
            {
                // Names are compared whole, so a name containing slashes matches only an object
                // with exactly that name, while Unity's GameObject.Find treats it as a path
                // through the hierarchy.
                if (!gameObject._destroyed && gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!obj._destroyed && !_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        // A new component: Awake (and OnEnable) at once when its object is active.
        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
                if (component.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour._enableSent && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour._enableSent = true;
                Send(behaviour, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour._enableSent)
            {
                behaviour._enableSent = false;
                Send(behaviour, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mono && mono._awoken && mono.gameObject.activeInHierarchy)
            {
                if (mono.enabled)
                {
                    Wake(mono);
                }
                else
                {
                    Disable(mono);
                }
            }
        }

        // The object (and those of its children that are active themselves) became active or inactive.
        internal static void ActivationChanged(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject._components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour._destroyed)
                {
                    if (active)
                    {
                        Wake(behaviour);
                    }
                    else
                    {
                        Coroutines.Stop(behaviour);
                        Disable(behaviour);
                    }
                }
            }
            foreach (Transform child in gameObject.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject._components.ToArray())
                {
                    DestroyNow(component);
                }
                gameObject.transform.SetParent(null, false);
                gameObject.transform._destroyed = true;
                gameObject._destroyed = true;
                _live.Remove(gameObject);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                if (component is MonoBehaviour behaviour)
                {
                    Coroutines.Stop(behaviour);
                    if (behaviour._awoken)
                    {
                        Disable(behaviour);
                        Send(behaviour, "OnDestroy");
                    }
                    _behaviours.Remove(behaviour);
                }
                component._destroyed = true;
                component.gameObject._components.Remove(component);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(owner, routine);
        }

        // Copies a GameObject with its components (fields copied as CopyValue says) and children; Awake runs on the
        // copy when it is active.
        internal static GameObject Clone(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach (Object clone in map.Values)
            {
                if (clone is MonoBehaviour behaviour)
                {
                    _behaviours.Add(behaviour);
                }
            }
            if (copy.activeInHierarchy)
            {
                ActivationChanged(copy, true);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy._activeSelf = original._activeSelf;
            map[original] = copy;
            foreach (Component component in original._components)
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                map[component] = clone;
                if (component is Transform transform)
                {
                    ((Transform)clone).CopyFrom(transform);
                    copy.SetTransform((Transform)clone);
                }
                else
                {
                    clone._gameObject = copy;
                    copy._components.Add(clone);
                }
            }
            foreach (Transform child in original.transform._children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private non-serialized ones included,
                    // while Unity's Instantiate copies only serialized fields and leaves the
                    // others at their initial values.
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        // As Unity serialises a copy: references into the copied tree point at the copies, also inside arrays and
        // lists, which each copy gets its own of; each copy gets its own event, without the listeners added by code.
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object reference:
                    return map.TryGetValue(reference, out Object mapped) ? mapped : reference;
                case Events.UnityEvent unityEvent:
                    return Activator.CreateInstance(unityEvent.GetType(), true);
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when list.GetType().IsGenericType && list.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
                default:
                    return value;
            }
        }

        // Sends a Unity message by name: the most derived method of that name, private ones included.
        internal static object Send(MonoBehaviour behaviour, string message)
        {
            Type runtimeType = behaviour.GetType();
            if (!_messages.TryGetValue((runtimeType, message), out MethodInfo method))
            {
                for (Type type = runtimeType; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[(runtimeType, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
                return null;
            }
        }
    }

    // The real clock.
    public static class Time
    {
        /// <summary>
        /// The clock counts from this class's initialization, at the latest its first use, rather
        /// than from the player's start as Unity's realtimeSinceStartup does.
        /// </summary>
        private static readonly Stopwatch _clock = Stopwatch.StartNew();

        public static float realtimeSinceStartup => (float)_clock.Elapsed.TotalSeconds;

        // The time at the start of this frame.
        public static float time { get; internal set; }
    }
}

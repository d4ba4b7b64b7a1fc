// Engine stand-in: Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the plain components and assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component component && component._gameObject != null ? component._gameObject.name : _name; }
            set
            {
                if (this is Component component && component._gameObject != null)
                {
                    component._gameObject.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        // Removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects and components are queued, and any other Object passed in, such as
            // a ScriptableObject or TextAsset, is left as it is; Unity destroys such assets too.
            if (obj is GameObject || obj is Component)
            {
                Engine.QueueDestroy(obj);
            }
        }

        // Scenes are never unloaded in the stand-in, so every object survives.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject gameObject)
            {
                return Engine.Clone(gameObject, out _);
            }
            if (original is Component component)
            {
                Engine.Clone(component.gameObject, out Dictionary<Object, Object> map);
                return map[component];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy._name = original._name + "(Clone)";
            return copy;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !IsNull(obj);

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj._destroyed;

        public override bool Equals(object other) => other is Object obj ? this == obj : other == null && _destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        private Transform _transform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                SetTransform(new Transform());
            }
            Engine.Register(this);
        }

        public Transform transform => _transform;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.Find(name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            // UI components live on a RectTransform, as in Unity.
            if (componentType.Namespace == "UnityEngine.UI" && !(_transform is RectTransform))
            {
                AddComponent(typeof(RectTransform));
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(_transform))
                {
                    Transform replacement = (Transform)Activator.CreateInstance(componentType, true);
                    replacement.TakeOver(_transform);
                    _components.Remove(_transform);
                    SetTransform(replacement);
                }
                return _transform;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            Engine.Added(component);
            return component;
        }

        internal void SetTransform(Transform transform)
        {
            transform._gameObject = this;
            _transform = transform;
            _components.Insert(0, transform);
        }

        // T may be an interface or any component type, subclasses included.
        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default(T);
        }

        // Depth first through active objects, starting with this one.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in _transform._children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActivationChanged(this, !wasActive);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && _gameObject != null && _gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the frame loop.
        internal bool _awoken;
        internal bool _started;
        internal bool _enableSent;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        // No rotation or scale in the stand-in: the world position is the parent's plus the local one.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public IEnumerator GetEnumerator() => new List<Transform>(_children).GetEnumerator();

        // Used when a GameObject's Transform is swapped for a RectTransform.
        internal virtual void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            _parent = old._parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(old)] = this;
            }
            foreach (Transform child in old._children)
            {
                child._parent = this;
                _children.Add(child);
            }
            old._children.Clear();
        }

        internal virtual void CopyFrom(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }

        internal override void TakeOver(Transform old)
        {
            base.TakeOver(old);
            if (old is RectTransform rectTransform)
            {
                rect = rectTransform.rect;
            }
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            rect = ((RectTransform)source).rect;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float shadowStrength { get; set; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    // Nothing is drawn: playing and stopping change nothing.
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            _bytes = bytes;
        }

        public string text => Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');

        public override string ToString() => text;
    }

    // A blank placeholder: the stand-in draws nothing.
    public class Sprite : Object
    {
    }
}

// Stand-in for UnityEngine.GameObject (the Unity engine is not available here): a named node that
// holds components, with tag, layer and Unity's activation rules.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds components whose lookups skip destroyed ones; it parts from Unity mainly in taking any
    /// tag or layer.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _isAsset;
        [NonSerialized] internal bool _keep;
        [NonSerialized] private Transform _transform;

        /// <summary>
        /// Any string is taken; Unity throws on a tag not defined in the project, and here
        /// CompareTag and FindWithTag just find no match.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// No range check, where Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            _transform = rect ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.Register(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;

        /// <summary>Active itself and all its parents, ignoring whether it is an asset.</summary>
        internal bool ActiveChain => _activeSelf && (_transform._parent == null || _transform._parent.gameObject.ActiveChain);

        public bool activeInHierarchy => !_destroyed && !_isAsset && ActiveChain;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was && !now) Engine.Deactivated(this);
            else if (!was && now) Engine.Activated(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in _components)
                if (!c._destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var l = GetComponentsInChildren<T>(includeInactive);
            return l.Length > 0 ? l[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, true);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> list, bool inactive, bool self)
        {
            if (!self && !inactive && !go._activeSelf) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go._transform._children) Collect(child.gameObject, list, inactive, false);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Live())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Engine.Live())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

    }
}

// Stand-in for the Unity player loop (the Unity engine is not available here): it keeps the live
// objects, wakes scripts in Unity's order, runs frames, fixed steps, coroutines, Invoke, Destroy and
// scene loads. The host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps live objects, coroutines, Invoke calls and timed destroys, and runs each frame as
    /// Start, fixed steps with physics, Update, coroutines, Invoke, LateUpdate, then due destroys
    /// and any pending scene load.
    /// </summary>
    internal static class Engine
    {
        private static int _nextId;
        private static readonly List<GameObject> _live = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> _invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<GameObject> _wakeQueue;
        private static readonly HashSet<string> _traced = new HashSet<string>();
        internal static bool BuildingAsset;
        internal static int PendingScene = -1;
        internal static int ActiveScene = -1;
        internal static readonly Dictionary<int, (string name, Action build)> Scenes = new Dictionary<int, (string, Action)>();
        internal static readonly List<Exception> Errors = new List<Exception>();

        internal static int NextId() => ++_nextId;

        internal static IEnumerable<GameObject> Live() => _live.Where(g => !g._destroyed).ToArray();

        internal static void Register(GameObject go)
        {
            if (BuildingAsset) { go._isAsset = true; return; }
            _live.Add(go);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Errors.Add(e);
            // One line each; the full trace only the first time it is seen.
            string at = e.StackTrace?.Split('\n')[0].Trim() ?? string.Empty;
            Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + " " + at);
            // Unity logs the full stack trace with every exception; here it is printed only the
            // first time a type and top frame are seen, and later ones get one line.
            if (_traced.Add(e.GetType().Name + at)) Console.WriteLine(e.StackTrace);
        }

        // ---------------------------------------------------------------- messages

        private static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(f).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return _methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Report(e); }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray();

        // ---------------------------------------------------------------- activation

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject._isAsset || !(c is MonoBehaviour)) return;
            if (_wakeQueue != null) { _wakeQueue.Add(c.gameObject); return; }
            if (c.gameObject.activeInHierarchy) Wake(c.gameObject, false);
        }

        internal static void Activated(GameObject go)
        {
            if (_wakeQueue != null) { _wakeQueue.Add(go); return; }
            Wake(go, true);
        }

        private static void Wake(GameObject go, bool children)
        {
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (mb._destroyed) continue;
                if (!mb._awoken) { mb._awoken = true; Send(mb, "Awake"); }
                if (mb._enabled && !mb._onEnableCalled && go.activeInHierarchy) { mb._onEnableCalled = true; Send(mb, "OnEnable"); }
            }
            foreach (var a in go._components.OfType<AudioSource>())
                if (!a._awoken && go.activeInHierarchy) { a._awoken = true; if (a.playOnAwake && a.clip != null) a.Play(); }
            if (!children) return;
            foreach (var t in go.transform._children.ToArray())
                if (t.gameObject.activeInHierarchy) Wake(t.gameObject, true);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb._onEnableCalled) { mb._onEnableCalled = false; Send(mb, "OnDisable"); }
                StopCoroutines(mb, c => true);
            }
            foreach (var t in go.transform._children.ToArray())
                if (t.gameObject._activeSelf) Deactivated(t.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb._awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb._enabled && !mb._onEnableCalled) { mb._onEnableCalled = true; Send(mb, "OnEnable"); }
            else if (!mb._enabled && mb._onEnableCalled) { mb._onEnableCalled = false; Send(mb, "OnDisable"); }
        }

        /// <summary>Objects made inside the action are woken together at its end, fields already set.</summary>
        internal static void Deferred(Action build)
        {
            bool outer = _wakeQueue == null;
            if (outer) _wakeQueue = new List<GameObject>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    var q = _wakeQueue;
                    _wakeQueue = null;
                    foreach (var go in q.Distinct()) if (go.activeInHierarchy) Wake(go, false);
                }
            }
        }

        // ---------------------------------------------------------------- destroy, keep, copy

        internal static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            // The root of any object is kept, whereas Unity applies DontDestroyOnLoad only to root
            // objects or their components and warns otherwise.
            if (go != null) go.transform.root.gameObject._keep = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            _destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivated(go);
                foreach (var t in go.transform._children.ToArray()) DestroyNow(t.gameObject);
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
                foreach (var c in go._components) { c._destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, x => true); }
                go._destroyed = true;
                _live.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb._onEnableCalled) { mb._onEnableCalled = false; Send(mb, "OnDisable"); }
                    StopCoroutines(mb, x => true);
                }
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CopyTree(src, null, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return original is Component ? (Object)map[original] : copy;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            bool asset = BuildingAsset;
            BuildingAsset = false;
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            BuildingAsset = asset;
            go.tag = src.tag; go.layer = src.layer; go._activeSelf = src._activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (s is RectTransform rs && t is RectTransform rt)
            { rt.offsetMin = rs.offsetMin; rt.offsetMax = rs.offsetMax; rt.sizeDelta = rs.sizeDelta; }
            if (parent != null) { t._parent = parent; parent._children.Add(t); }
            foreach (var c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._gameObject = go;
                if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
                go._components.Add(n);
                map[c] = n;
                ComponentAdded(n);
            }
            foreach (var child in s._children) CopyTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]; every field of the
        /// engine's own components), pointing references inside the copied tree at the copies.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !engineType) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(Remap(e, map));
                return n;
            }
            if (v is IDictionary d && v.GetType().IsGenericType)
            {
                var n = (IDictionary)Activator.CreateInstance(v.GetType());
                // Dictionaries are copied entry by entry without remapping values; Unity does not
                // serialize dictionaries, so its clones never get the source's entries.
                foreach (DictionaryEntry e in d) n[e.Key] = e.Value;
                return n;
            }
            // Plain [Serializable] class instances are shared by source and clone here, whereas
            // Unity gives the clone its own copy.
            return v;
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Report(new Exception("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
                c.Done = true;
                return c;
            }
            _coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in _coroutines)
                if (c.Owner == (object)owner && which(c)) c.Done = true;
            _coroutines.RemoveAll(c => c.Done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float t) => _invokes.Add((owner, method, Time.time + t));

        // ---------------------------------------------------------------- the frame

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            // Fixed steps per frame have no cap, so a long dt runs them all, where Unity limits
            // the catch-up with Time.maximumDeltaTime.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                float keep = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started) Send(mb, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = keep;
            }
            RunStarts();
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started && !mb._destroyed) Send(mb, "Update");
            foreach (var c in _coroutines.ToArray())
            {
                if (c.Done) continue;
                if (c.Owner._destroyed || !c.Owner.gameObject.activeInHierarchy) { c.Done = true; continue; }
                if (c.Ready()) c.Step();
            }
            _coroutines.RemoveAll(c => c.Done);
            foreach (var i in _invokes.ToArray())
            {
                if (i.time > Time.time) continue;
                _invokes.Remove(i);
                if (!i.owner._destroyed) Send(i.owner, i.method);
            }
            foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb._started && !mb._destroyed) Send(mb, "LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            foreach (var mb in Behaviours())
                if (!mb._started && mb.isActiveAndEnabled && !mb._destroyed) { mb._started = true; Send(mb, "Start"); }
        }

        internal static void EndOfFrame()
        {
            foreach (var d in _destroys.ToArray())
                if (d.time <= Time.time) { _destroys.Remove(d); DestroyNow(d.obj); }
            if (PendingScene >= 0)
            {
                int index = PendingScene;
                PendingScene = -1;
                LoadNow(index);
            }
        }

        internal static void LoadNow(int index)
        {
            if (!Scenes.TryGetValue(index, out var scene)) throw new ArgumentException("Scene " + index + " is not registered with the host.");
            foreach (var go in Live().Where(g => g.transform._parent == null && !g._keep)) DestroyNow(go);
            _destroys.RemoveAll(d => d.obj == null);
            ActiveScene = index;
            Deferred(scene.build);
            SceneManager.RaiseLoaded(SceneManager.GetActiveScene());
        }

        internal static void Reset()
        {
            foreach (var go in _live.ToArray()) { go._destroyed = true; foreach (var c in go._components) c._destroyed = true; }
            _live.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroys.Clear(); Errors.Clear();
            Scenes.Clear();
            PendingScene = -1; ActiveScene = -1; BuildingAsset = false; _wakeQueue = null;
            Time.Reset();
            Input.EndFrame();
            Resources.Reset();
            Physics.Reset();
            SceneManager.Reset();
        }
    }
}

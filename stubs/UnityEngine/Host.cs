// Host-only calls: not part of Unity's API. The host program (example/) and the tests use them to
// do the Unity player's part: register scenes and prefabs, start, run frames, deliver input, reset.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        private const float FrameTime = 1f / 60f;

        /// <summary>Exceptions thrown by scripts' messages and coroutines (logged and skipped, as Unity does).</summary>
        public static IReadOnlyList<Exception> Errors => Engine.Errors;

        public static string PersistentDataPath { get => Application.persistentDataPath; set => Application.persistentDataPath = value; }

        /// <summary>A scene: its builder creates the objects; they wake together once it returns.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build) => Engine.Scenes[buildIndex] = (name, build);

        /// <summary>A prefab for Resources.Load(path): built as an asset, never woken or updated.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.BuildingAsset = true;
            try { var go = build(); Resources.Assets[path] = go; return go; }
            finally { Engine.BuildingAsset = false; }
        }

        /// <summary>Loads scene 0 at once.</summary>
        public static void Start() => Engine.LoadNow(0);

        public static int ActiveScene => Engine.ActiveScene;

        public static void Frame() => Engine.Frame(FrameTime);

        /// <summary>Runs frames for that many seconds of real time (60 a second).</summary>
        public static void Advance(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds * 60f));
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>The key is released during the next frame.</summary>
        public static void KeyUp(KeyCode key) => Input.KeysUp.Add(key);

        /// <summary>A tap on the screen during the next frame.</summary>
        public static void Tap() => Input.MouseDown = true;

        private static readonly Dictionary<GameObject, Vector2> _pressed = new Dictionary<GameObject, Vector2>();

        /// <summary>Presses the pointer on an active object's EventTrigger; false when there is none to press.</summary>
        public static bool PointerDown(GameObject target, Vector2 position)
        {
            var trigger = Trigger(target);
            if (trigger == null) return false;
            _pressed[target] = position;
            trigger.OnPointerDown(new PointerEventData { position = position, pressPosition = position });
            return true;
        }

        /// <summary>Releases the pointer pressed on that object; pressPosition is where it went down.</summary>
        public static bool PointerUp(GameObject target, Vector2 position)
        {
            var trigger = Trigger(target);
            if (trigger == null || !_pressed.TryGetValue(target, out var start)) return false;
            _pressed.Remove(target);
            trigger.OnPointerUp(new PointerEventData { position = position, pressPosition = start });
            return true;
        }

        private static EventTrigger Trigger(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return null;
            var t = target.GetComponent<EventTrigger>();
            return t != null && t.enabled ? t : null;
        }

        /// <summary>Destroys every object and forgets scenes, prefabs, time and input.</summary>
        public static void Reset()
        {
            _pressed.Clear();
            Engine.Reset();
            Debug.Lines.Clear();
        }
    }
}

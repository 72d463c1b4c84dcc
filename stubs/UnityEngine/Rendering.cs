// Stand-in for Unity's rendering, animation and sound components (the Unity engine is not available
// here): plain records of what was set and played, nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] private bool _instanced;

        /// <summary>Like Unity: reading or setting it gives this renderer its own copy, "(Instance)".</summary>
        public Material material
        {
            get
            {
                if (!_instanced && sharedMaterial != null) material = sharedMaterial;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value == null ? null : new Material(value) { name = value.name + " (Instance)" };
                _instanced = value != null;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        internal string State;
        public bool IsName(string name) => State == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public bool isInitialized => runtimeAnimatorController != null && gameObject.activeInHierarchy;

        public void SetBool(string name, bool value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => _parameters[name] = value;
        public int GetInteger(string name) => _parameters.TryGetValue(name, out var v) && v is int i ? i : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { State = runtimeAnimatorController?.State(this) };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>On, as in Unity: the clip plays once the object first wakes.</summary>
        public bool playOnAwake = true;
        [NonSerialized] internal bool _awoken;
        public bool isPlaying { get; private set; }

        /// <summary>Every clip this source played, in order, for the host and tests.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void Play() { isPlaying = true; Played.Add(clip); }
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => Played.Add(c);
    }

    public class ParticleSystem : Component { }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>A plain projection onto a 1080 x 1920 screen centred on the camera, 20 units high.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            const float ppu = 1920f / 20f;
            Vector3 d = p - transform.position;
            return new Vector3(540f + d.x * ppu, 960f + d.y * ppu, d.z);
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

// Stand-in for Unity's asset types (the Unity engine is not available here): plain records of
// materials, sprites, sounds, text files and scriptable objects.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; mainTextureOffset = source.mainTextureOffset; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    /// <summary>An animator controller: the host gives the state it names for an animator's parameters.</summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly Func<Animator, string> State;

        public RuntimeAnimatorController(string name, Func<Animator, string> state) { this.name = name; State = state; }
    }
}

// Stand-in for UnityEngine.Input (the Unity engine is not available here): the keys released and the
// taps made in this frame, as the host delivers them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        internal static bool MouseDown;

        public static bool GetKeyUp(KeyCode key) => KeysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;

        internal static void EndFrame() { KeysUp.Clear(); MouseDown = false; }
    }
}

// Stand-in for UnityEngine.UI (the Unity engine is not available here): plain records of what the
// HUD and menus show; Button clicks are invoked by the host as the scene's wiring would.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            private readonly List<Action> _calls = new List<Action>();
            public void AddListener(Action call) => _calls.Add(call);
            public void Invoke() { foreach (var c in _calls.ToArray()) c(); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float maxValue = 1f;
        private float _value;
        public float value { get => _value; set => _value = Mathf.Clamp(value, 0f, maxValue); }
    }
}

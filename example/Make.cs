using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small builders for the host's scenes and prefabs, as the Unity editor would lay them out.</summary>
    public static class Make
    {
        public static GameObject Go(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static GameObject At(string name, Transform parent, Vector3 position, params Type[] components)
        {
            var go = Go(name, parent, components);
            go.transform.position = position;
            return go;
        }

        public static GameObject Ui(string name, Transform parent, params Type[] components)
        {
            var list = new List<Type> { typeof(RectTransform) };
            list.AddRange(components);
            return Go(name, parent, list.ToArray());
        }

        public static Text Text(string name, Transform parent) => Ui(name, parent, typeof(Text)).GetComponent<Text>();

        /// <summary>A button with a "Text" child labelled with its name; the click is wired as the scene's OnClick would be.</summary>
        public static Button Button(string name, Transform parent, Action onClick = null, params Type[] components)
        {
            var list = new List<Type> { typeof(Image), typeof(Button) };
            list.AddRange(components);
            var b = Ui(name, parent, list.ToArray()).GetComponent<Button>();
            Text("Text", b.transform).text = name;
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        /// <summary>A sphere body: a SphereCollider of that radius, a Rigidbody when asked.</summary>
        public static SphereCollider Sphere(GameObject go, float radius, bool trigger, bool body = false)
        {
            var c = go.AddComponent<SphereCollider>();
            c.radius = radius;
            c.isTrigger = trigger;
            if (body) go.AddComponent<Rigidbody>();
            return c;
        }

        public static AudioClip Clip(string name) => new AudioClip { name = name };
        public static Material Material(string name) => new Material(name);
    }
}

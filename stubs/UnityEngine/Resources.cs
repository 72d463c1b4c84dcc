// Stand-in for UnityEngine.Resources (the Unity engine is not available here): prefabs the host
// registered by path, a blank placeholder for missing art, and text files from Resources/ beside
// the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        private static Object Load(string path, Type type)
        {
            if (Assets.TryGetValue(path, out var found) && type.IsInstanceOfType(found)) return found;
            Object asset;
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
                string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
                if (file == null) return null;
                asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            else
            {
                // A missing asset of a non-text type gives a new empty GameObject in this stub,
                // cached under its path. Unity's Resources.Load returns null instead.
                Engine.BuildingAsset = true;
                try { asset = new GameObject(Path.GetFileName(path)); }
                finally { Engine.BuildingAsset = false; }
            }
            Assets[path] = asset;
            return asset;
        }

        internal static void Reset() => Assets.Clear();
    }
}

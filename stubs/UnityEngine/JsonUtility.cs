// Stand-in for UnityEngine.JsonUtility (the Unity engine is not available here): hands on to
// System.Text.Json, writing and reading the serialized fields (public or [SerializeField]) only.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        private static FieldInfo[] Fields(Type t) => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)).ToArray();

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            var node = new JsonObject();
            foreach (var f in Fields(obj.GetType()))
                node[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, Options);
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            object obj = Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var node = JsonNode.Parse(json) as JsonObject;
            foreach (var f in Fields(objectToOverwrite.GetType()))
                if (node != null && node.TryGetPropertyValue(f.Name, out var v))
                    f.SetValue(objectToOverwrite, v == null ? null : v.Deserialize(f.FieldType, Options));
        }
    }
}

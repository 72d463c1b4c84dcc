// Stand-in for the Bratazo (SeldeVik) SDK's MiniJSON serializer, not the vendor's code: hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SeldeVik.MiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            ReferenceHandler = ReferenceHandler.IgnoreCycles,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        public static string Serialize(object obj)
        {
            IDictionary<string, object> dict = obj as IDictionary<string, object>;
            if (dict == null)
            {
                return SerializeOrText(obj);
            }
            // Each value on its own, so that one System.Text.Json cannot write does not lose the rest.
            Dictionary<string, JsonElement> plain = new Dictionary<string, JsonElement>();
            foreach (KeyValuePair<string, object> pair in dict)
            {
                plain[pair.Key] = JsonSerializer.Deserialize<JsonElement>(SerializeOrText(pair.Value));
            }
            return JsonSerializer.Serialize(plain, options);
        }

        // A value System.Text.Json cannot write goes out as its ToString() text.
        private static string SerializeOrText(object value)
        {
            try
            {
                return JsonSerializer.Serialize(value, options);
            }
            catch (Exception)
            {
                return JsonSerializer.Serialize(value.ToString(), options);
            }
        }
    }
}

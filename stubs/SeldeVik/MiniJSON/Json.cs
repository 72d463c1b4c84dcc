// Stand-in for the Bratazo (SeldeVik) SDK's MiniJSON serializer, not the vendor's code: hands on to System.Text.Json.
using System.Text.Json;

namespace SeldeVik.MiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, options);
        }
    }
}

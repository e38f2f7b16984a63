/*
 * Thin wrappers over Json.NET.
 */
using Newtonsoft.Json;

namespace Brivovo.Renmevio.Core.Utils
{
    /// <summary>
    /// JSON 序列化
    /// </summary>
    public static class JSONHelper
    {
        public static T DeserializeObject<T>(this string json)
        {
            // Null or empty input returns default(T) without calling Json.NET, e.g. null for a
            // list type.
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject(object o)
        {
            return JsonConvert.SerializeObject(o);
        }
    }
}

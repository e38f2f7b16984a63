/*
 * Static key-to-object store shared across the application domain. It is backed by a concurrent
 * dictionary, so callers on several threads need no extra locking.
 */
using System.Collections.Concurrent;

namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 应用程序域内的数据缓存
    /// </summary>
    public static class DomainCache
    {
        private static readonly ConcurrentDictionary<string, object> _items = new ConcurrentDictionary<string, object>();

        public static bool Contains(string key)
        {
            return _items.ContainsKey(key);
        }

        public static void SetData(string key, object value)
        {
            // Adds or overwrites, so a duplicate key replaces the old value; a null key throws.
            _items[key] = value;
        }

        public static object GetData(string key)
        {
            object value;
            // A missing key and a stored null both return null.
            return _items.TryGetValue(key, out value) ? value : null;
        }

        public static T GetData<T>(string key)
        {
            var value = GetData(key);
            // A missing key or a value of another type gives default(T); e.g. a stored string read
            // as int gives 0.
            return value is T ? (T)value : default(T);
        }

        public static void Clear(string key)
        {
            object value;
            // Removing a missing key does nothing.
            _items.TryRemove(key, out value);
        }
    }
}

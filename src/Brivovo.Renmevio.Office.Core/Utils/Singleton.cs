/*
 * Lazy<T> is thread-safe by default, so each T gets one instance, built on the first Instance
 * access.
 */
using System;

namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 单例基类
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T());

        public static T Instance
        {
            get { return _instance.Value; }
        }
    }
}

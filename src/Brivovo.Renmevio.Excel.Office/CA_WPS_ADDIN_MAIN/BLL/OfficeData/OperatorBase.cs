/*
 * Base class for settings readers. Read deserializes an XML file into T once and keeps it in
 * DomainCache under a key built from the path; ClearCache removes that entry so the next Read
 * reloads from disk. DeepCopy clones an object graph through a binary serialization round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    /// <summary>
    /// Office 相关操作
    /// </summary>
    public abstract class OperatorBase
    {
        /// <summary>
        /// 您应该为Xml文件中的内容作一个Key值缓存.
        /// </summary>
        private const string XmlStreamCacheKey = "4BAF3A65-F601-434F-9C20-94575A2E867B-{0}";

        private static readonly object privateObjectLock = new object();

        /// <summary>
        /// 深复制
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <returns></returns>
        public T DeepCopy<T>(object o)
        {
            // The object and everything it references must be serializable, or Serialize throws.
            using (var memStream = new MemoryStream(1000))
            {
                var binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                binaryFormatter.Serialize(memStream, o);

                memStream.Seek(0, SeekOrigin.Begin);
                var obj = binaryFormatter.Deserialize(memStream);
                memStream.Close();
                return (T)obj;
            }
        }

        protected T Read<T>(string xmlFilePath) where T : class, new()
        {
            T config;
            // There is one cache entry per file path, and ClearCache must build the key the same
            // way.
            var xmlKey = string.Format(XmlStreamCacheKey, xmlFilePath);

            if (!DomainCache.Contains(xmlKey))
            {
                try
                {
                    lock (privateObjectLock)
                    {
                        var xmlSerializer = new XmlSerializer(typeof(T));
                        using (var streamReader = new StreamReader(xmlFilePath))
                        {
                            // A null deserialization result is replaced by a new T.
                            config = (T)xmlSerializer.Deserialize(streamReader) ?? new T();
                        }

                        DomainCache.SetData(xmlKey, config);
                    }
                }
                catch (Exception)
                {
                    // Any load failure returns null and caches nothing, so the next call tries the
                    // file again.
                    return default(T);
                }
            }
            else
            {
                // Cache hits skip both the lock and the file.
                config = DomainCache.GetData<T>(xmlKey);
            }

            return config;
        }

        protected void ClearCache(string xmlFilePath)
        {
            var xmlKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            DomainCache.Clear(xmlKey);
        }
    }
}

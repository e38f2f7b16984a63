/*
 * Reads and edits a settings XML file whose Configuration root holds Add elements with Key and
 * Value. Lookups deserialize the file through OperatorBase.Read, which caches the result per path.
 * Add and Remove edit the XmlDocument loaded at construction, save it, and clear that cache so the
 * next read sees the change. DefaultInstance opens the main settings file lazily and is dropped
 * after a Save on any instance. FixValue normalizes cell values by declared type and fills empty
 * ones according to the configured empty-value option.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Brivovo.Renmevio.Core.Utils;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Entity.Config;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    /// <summary>
    /// 加载
    /// </summary>
    public class OfficeSettingsOperator : OperatorBase
    {
        protected XmlDocument xmlDocument = new XmlDocument();

        public object FixValue(string typeName, object val)
        {
            var checkEmpty = IsEmptyObject(val);
            // Example: typeName "int" with 5 returns 5 unchanged, and with "" it returns the
            // empty-value result. A name outside the listed ones, such as "bool", always goes
            // through the empty-value rule whatever val holds.
            if (string.Compare(typeName, "string", true) == 0)
            {
                if (!checkEmpty) return val.ToString();
                return FixEmptyValue<string>(val);
            }

            if (string.Compare(typeName, "datetime", true) == 0)
            {
                if (!checkEmpty) return val.ToString();
                return FixEmptyValue<string>(val);
            }

            if (string.Compare(typeName, "int", true) == 0 || string.Compare(typeName, "decimal", true) == 0
                || string.Compare(typeName, "double", true) == 0 || string.Compare(typeName, "long", true) == 0
                || string.Compare(typeName, "short", true) == 0)
            {
                if (!checkEmpty) return val;
                return FixEmptyValue<double>(val);
            }

            return FixEmptyValue<string>(val);
        }

        private static bool IsEmptyObject(object val)
        {
            if (val == null || string.IsNullOrEmpty(val.ToString()))
            {
                return true;
            }

            return false;
        }

        SystemSetting _Config = null;

        private object FixEmptyValue<T>(object val)
        {
            // The system setting is read once per instance and reused until ClearCache resets it.
            var config = _Config ?? (_Config = DefaultInstance.GetConfiguration<SystemSetting>(ConstOfficeSettings.SystemSettingKey));

            if (config != null)
            {
                switch (config.EmptyOption)
                {
                    // Skip gives the type default: an empty string for the string cases and a
                    // boxed int 0 for the numeric ones. String and Null override the type, and a
                    // missing setting also falls back to the default.
                    case EmptyType.Skip: return Default<T>();
                    case EmptyType.String: return string.Empty;
                    case EmptyType.Null: return null;
                }
            }

            return Default<T>();
        }
        /// <summary>
        /// Types are compared by name, and numeric types yield int 0 rather than a value of T.
        /// </summary>
        private static object Default<T>()
        {
            var type = typeof(T);
            if (string.Compare(type.Name, typeof(string).Name, true) == 0)
            {
                return string.Empty;
            }
            if (string.Compare(type.Name, typeof(System.DateTime).Name, true) == 0)
            {
                return new System.DateTime(1900, 1, 1);
            }

            if (string.Compare(type.Name, typeof(int).Name, true) == 0 || string.Compare(type.Name, typeof(decimal).Name, true) == 0
                || string.Compare(type.Name, typeof(double).Name, true) == 0 || string.Compare(type.Name, typeof(long).Name, true) == 0
                || string.Compare(type.Name, typeof(short).Name, true) == 0)
            {
                return 0;
            }

            return default(T);
        }

        internal OfficeSettingsOperator()
        {
        }

        internal OfficeSettingsOperator(string filePath)
        {
            // With no XmlResolver, external resources referenced by the file are not fetched while
            // loading; a missing or malformed file throws here.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        private static OfficeSettingsOperator _DefaultInstance = null;
        public static OfficeSettingsOperator DefaultInstance
        {
            get
            {
                _DefaultInstance = _DefaultInstance ?? Instance(RuntimeHelper.MapRootPath(ConstPath.OfficeSettingsXmlPath));
                return _DefaultInstance;
            }
        }

        protected static OfficeSettingsOperator Instance(string filePath)
        {
            return new OfficeSettingsOperator(filePath);
        }

        protected string xmlFilePath;

        public IEnumerable<ConfigurationAdd> GetConfigurations()
        {
            // When the file has no Items, an empty array is returned instead of null.
            return this.Read<Configuration>(xmlFilePath).Items ?? new ConfigurationAdd[0];
        }

        public ConfigurationAdd GetConfiguration(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            return GetConfigurations().FirstOrDefault(entity => string.Compare(entity.Key, key, true) == 0);
        }

        /// <summary>
        /// Always reads from DefaultInstance rather than this instance's file, then deserializes
        /// the stored text; an absent key or empty value gives default(T).
        /// </summary>
        public T GetConfiguration<T>(string key)
        {
            var config = DefaultInstance.GetConfiguration(key);

            if (config != null && !string.IsNullOrEmpty(config.Value))
            {
                return config.Value.DeserializeObject<T>();
            }

            return default(T);
        }

        public void Add(IEnumerable<ConfigurationAdd> configurations)
        {
            foreach (var config in configurations)
            {
                // Removing before inserting keeps one entry per key; since each insert goes to the
                // top, a batch [a, b] ends up as b, a ahead of older entries.
                RemoveConfig(config.Key);

                InsertConfig(config);
            }

            Save();

            this.ClearCache(xmlFilePath);
        }

        // 清空缓存
        protected new void ClearCache(string filepath)
        {
            // Also drops the cached system setting, which the base cache clear does not touch.
            base.ClearCache(filepath);
            _Config = null;
        }

        public void Remove(List<string> configurationKeys)
        {
            foreach (string key in configurationKeys)
            {
                RemoveConfig(key);
            }

            Save();

            this.ClearCache(xmlFilePath);
        }

        protected void RemoveConfig(string key)
        {
            XmlNode configuration = xmlDocument.SelectSingleNode("Configuration");

            foreach (XmlNode node in configuration.SelectNodes("Add[@Key]"))
            {
                // Keys compare case-insensitively and only the first matching node is removed.
                if (string.Compare(node.Attributes["Key"].Value, key, true) == 0)
                {
                    configuration.RemoveChild(node);
                    return;
                }
            }
        }

        protected void InsertConfig(ConfigurationAdd config)
        {
            XmlNode configuration = this.xmlDocument.SelectSingleNode("Configuration");

            var xmlElement = xmlDocument.CreateElement("Add");
            xmlElement.SetAttribute("Key", config.Key);
            xmlElement.SetAttribute("Value", config.Value);

            if (configuration.ChildNodes.Count > 0)
            {
                configuration.InsertBefore(xmlElement, configuration.FirstChild);
                return;
            }

            configuration.AppendChild(xmlElement);
        }

        protected void Save()
        {
            this.xmlDocument.Save(this.xmlFilePath);
            // The shared default operator is discarded so the next DefaultInstance access reloads
            // the file from disk.
            _DefaultInstance = null;
        }
    }
}

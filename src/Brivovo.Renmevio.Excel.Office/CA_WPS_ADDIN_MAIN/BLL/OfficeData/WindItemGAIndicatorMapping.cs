/*
 * Maps item names to indicator names through key/value configuration files, caching one settings
 * operator per file name for the life of the process; unmapped items pass through unchanged.
 */
using System.Collections.Generic;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    public class WindItemGAIndicatorMapping : OfficeSettingsOperator
    {
        private static readonly Dictionary<string, OfficeSettingsOperator> _DefaultInstances = new Dictionary<string, OfficeSettingsOperator>();

        private static OfficeSettingsOperator GetInstance(string xmlfile)
        {
            if (!_DefaultInstances.ContainsKey(xmlfile))
            {
                // Only successful loads are cached, since the constructor reads the XML file and
                // an exception leaves the dictionary untouched.
                _DefaultInstances[xmlfile] = Instance(RuntimeHelper.MapRootPath(string.Format(ConstPath.WindItemGAIndicatorMapping, xmlfile)));
            }
            return _DefaultInstances[xmlfile];
        }


        /// <summary>
        /// 返回指标名
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ReturnIndicator(string item, string xmlfile)
        {
            // Reads go through the path-keyed cache, so repeated lookups do not reparse the file.
            IEnumerable<ConfigurationAdd> configs = GetInstance(xmlfile).GetConfigurations();

            // The first case-insensitive key match returns its Value.
            foreach (ConfigurationAdd config in configs)
            {
                if (string.Compare(config.Key, item, true) == 0)
                {
                    return config.Value;
                }
            }
            return item;
        }
    }
}

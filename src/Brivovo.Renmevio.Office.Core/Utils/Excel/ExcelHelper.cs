/*
 * Turns short display patterns into Excel number formats and reads or writes workbook custom
 * properties, matching names case-insensitively.
 */
using Microsoft.Office.Core;

namespace Brivovo.Renmevio.Office.Core.Utils.Excel
{
    /// <summary>
    /// Excel 辅助方法
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 将显示格式串（如 N2、#,##0.00、P1）转换为 Excel 的数字格式
        /// </summary>
        public static string GetExcelNumberPatternByNumberPattern(string pattern)
        {
            // Blank input gets the default: thousands separators and two decimals.
            if (string.IsNullOrWhiteSpace(pattern))
                return "#,##0.00_ ";
            var upper = pattern.Trim().ToUpper();
            // A single letter means two decimals; e.g. N gives digits 2 and then #,##0.00_ .
            var digitsText = upper.Length > 1 ? upper.Substring(1) : "2";
            int digits;
            // Only N, F or P followed by an integer is converted; anything else, such as #,##0.00,
            // comes back unchanged and untrimmed. Zero or negative counts give no decimal point.
            if ("NFP".IndexOf(upper[0]) >= 0 && int.TryParse(digitsText, out digits))
            {
                var decimals = digits > 0 ? "." + new string('0', digits) : string.Empty;
                switch (upper[0])
                {
                    // N3 becomes #,##0.000_ , where the trailing underscore and space reserve a
                    // space's width at the right.
                    case 'N': return "#,##0" + decimals + "_ ";
                    case 'F': return "0" + decimals + "_ ";
                    // P1 becomes 0.0%, which Excel shows as the value times 100.
                    default: return "0" + decimals + "%";
                }
            }
            return pattern;
        }

        /// <summary>
        /// 新增或更新文档的自定义属性
        /// </summary>
        public static void AddCustomProperty(DocumentProperties properties, string name, string value)
        {
            // A null collection is silently ignored.
            if (properties == null)
                return;
            // Updates the value in place when a property of that name exists; otherwise it adds a
            // string property not linked to content.
            var property = Find(properties, name);
            if (property != null)
                property.Value = value;
            else
                properties.Add(name, false, MsoDocPropertyTypeString, value);
        }

        /// <summary>
        /// 读取文档的自定义属性，不存在时返回 null
        /// </summary>
        public static string GetProperty(DocumentProperties properties, string name)
        {
            var property = properties == null ? null : Find(properties, name);
            // A missing property or a null value gives null; other values are converted with
            // ToString.
            return property == null || property.Value == null ? null : property.Value.ToString();
        }

        // msoPropertyTypeString
        private const int MsoDocPropertyTypeString = 4;

        private static DocumentProperty Find(DocumentProperties properties, string name)
        {
            foreach (DocumentProperty property in properties)
            {
                // Case-insensitive, and the first match wins; each call scans all properties.
                if (string.Compare(property.Name, name, true) == 0)
                    return property;
            }
            return null;
        }
    }
}

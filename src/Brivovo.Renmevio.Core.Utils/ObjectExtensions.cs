/*
 * Normalizes database values for display.
 */
using System;

namespace Brivovo.Renmevio.Core.Utils
{
    /// <summary>
    /// 数据值的默认格式化
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 数据库空值为 null，日期为 yyyy-MM-dd，其余原样返回
        /// </summary>
        public static object DefaultFormatToObject(this object value)
        {
            // DBNull and null both become null.
            if (value == null || value is DBNull)
                return null;
            // A DateTime loses its time of day and becomes yyyy-MM-dd text; strings, numbers and
            // the rest pass through unchanged.
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd");
            return value;
        }
    }
}

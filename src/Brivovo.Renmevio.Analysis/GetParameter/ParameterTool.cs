/*
 * Checks a date against the trading calendar table in the local database.
 */
using System;
using Brivovo.Renmevio.Office.Data;

namespace Brivovo.Renmevio.Analysis.GetParameter
{
    /// <summary>
    /// 参数工具
    /// </summary>
    public static class ParameterTool
    {
        /// <summary>
        /// 是否交易日（交易日历）
        /// </summary>
        public static bool IsTradingDay(DateTime date)
        {
            // The time of day is dropped, and only the yyyy-MM-dd text is compared.
            return Database.Query("SELECT 1 FROM TRADINGCALENDAR WHERE TRADINGDAY = @p0", date.ToString("yyyy-MM-dd")).Rows.Count > 0;
        }
    }
}

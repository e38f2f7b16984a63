/*
 * Finds indicator rows by code, using tables loaded once and then kept in DomainCache under fixed
 * keys. Cached is the shared read-through step: it returns the stored table if there is one, and
 * otherwise queries the database and stores the result. DataCache.Indexes also goes through
 * Cached, so Get searches a cached INDICATOR table.
 */
using System.Data;
using System.Linq;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Tools.IndexManager.CacheMgr;

namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 指标与宏指标
    /// </summary>
    public static class Indicator
    {
        private const string MacroIndexCategoryCacheKey = "Indicator.MacroIndexCategory";
        private const string MacroIndicatorsCacheKey = "Indicator.MacroIndicators";

        /// <summary>
        /// 以指标代码或英文简称取指标
        /// </summary>
        public static DataRow Get(string code)
        {
            // Matches either INDICATORCODE or ENGABBR, ignoring case; the first matching row in
            // table order wins.
            return DataCache.Indexes.AsEnumerable().FirstOrDefault(row =>
                string.Compare(row.Field<string>("INDICATORCODE"), code, true) == 0 || string.Compare(row.Field<string>("ENGABBR"), code, true) == 0);
        }

        public static DataRow GetMacroIndicator(string code)
        {
            return GetAllMacroIndicators().AsEnumerable().FirstOrDefault(row => string.Compare(row.Field<string>("INDICATORCODE"), code, true) == 0);
        }

        public static DataTable GetMacroIndexCategoryData()
        {
            return Cached(MacroIndexCategoryCacheKey, "SELECT * FROM MACROINDEXCATEGORY");
        }

        public static DataTable GetAllMacroIndicators()
        {
            return Cached(MacroIndicatorsCacheKey, "SELECT * FROM MACROINDICATOR");
        }

        internal static DataTable Cached(string cacheKey, string sql)
        {
            var table = DomainCache.GetData<DataTable>(cacheKey);
            // Only a null from the cache triggers a query, so an empty table, once stored, is
            // returned as it is.
            if (table == null)
            {
                table = Database.Query(sql);
                DomainCache.SetData(cacheKey, table);
            }
            return table;
        }
    }
}

/*
 * Exposes the whole INDICATOR table, loaded once through Indicator.Cached under its own key;
 * Indicator.Get searches this table.
 */
using System.Data;
using Brivovo.Renmevio.Office.Data;

namespace Brivovo.Renmevio.Tools.IndexManager.CacheMgr
{
    /// <summary>
    /// 指标字典缓存
    /// </summary>
    public static class DataCache
    {
        public static DataTable Indexes
        {
            get { return Indicator.Cached("DataCache.Indexes", "SELECT * FROM INDICATOR"); }
        }
    }
}

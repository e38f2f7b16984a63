/*
 * FunctionQueue tests expect Extend for one security over a batch of dates, and Base otherwise.
 */
namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 取数的数据源：基本表或拓展表
    /// </summary>
    public enum DataSourceType
    {
        Base,
        Extend
    }
}

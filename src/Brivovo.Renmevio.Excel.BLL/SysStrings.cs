/******************************************************
 * 注释日志
 * 内容：系统公共变量，常量
 * 日期：2012年5月28日
 * 版本：1.0
 ******************************************************/
namespace Brivovo.Renmevio.Excel.BLL.Utils
{
    /// <summary>
    /// 系统公共字符串变量,常量
    /// 修改：
    /// 2012-06-08    修改格式化字符串的参数编号
    /// </summary>
    public class SysStrings
    {
        /// <summary>
        /// SQL筛选器的证券代码筛选值
        /// </summary>
        public const string Sql_SecucodeInFilter = "SECUCODE IN ({0})";

        /// <summary>
        /// SQL筛选器的交易日期区间值
        /// </summary>
        public const string Sql_DateInterval = "TRADINGDAY BETWEEN '{0}' AND '{1}'";

        /// <summary>
        /// SQL筛选器的交易日期右侧IN结构值
        /// </summary>
        public const string Sql_DateInterval_IN = "TRADINGDAY IN ({0})";

        /// <summary>
        /// DataTable-->GACODE,获取分析模型的字段标识
        /// </summary>
        public const string Fd_Gacode = "GACODE";

        /// <summary>
        /// DataTable-->ENGABBR,获取指标的英文标识
        /// </summary>
        public const string Fd_Engabbr = "ENGABBR";

        /// <summary>
        /// DataTable-->BEGINDATE,获取函数的分析起始日
        /// </summary>
        public const string Fd_BeginDate = "BEGINDATE";

        /// <summary>
        /// DataTable-->ENDDATE,获取函数的分析截止日
        /// </summary>
        public const string Fd_EndDate = "ENDDATE";

        /// <summary>
        /// DataTable-->FREQUENCY,获取函数的分析频率
        /// </summary>
        public const string Fd_Frequency = "FREQUENCY";

        /// <summary>
        /// DataTable-->AAYPATTERN,获取函数的分析方式
        /// </summary>
        public const string Fd_Aaypattern = "AAYPATTERN";

        /// <summary>
        /// DataTable-->AAYBENCHMARK,获取函数的分析基点
        /// </summary>
        public const string Fd_Aaybenchmark = "AAYBENCHMARK";

        /// <summary>
        /// DataTable-->RESULTFORMAT,获取函数的结果输出格式
        /// </summary>
        public const string Fd_Resultformat = "RESULTFORMAT";

        /// <summary>
        /// 将工作表功能转为绝对公式的格式化字符串：{0}:GACODE,{1}:ENGABBR,{2}:BEGINDATE,{3}:ENDDATE,{4}:FREQUENCY,{5}:AAYPATTERN,{6}:AAYBENCHMARK,{7}:RESULTFORMAT 
        /// </summary>
        public const string Fun_FormatString = "=GTH({0},{1},{2},{3},{4},{5},{6},{7})";

        /// <summary>
        /// 用于引擎筛选指标的英文名称数组
        /// </summary>
        public const string Fat_EngNameFilter = "ENGABBR IN ({0})";  //--> {0}:指标英文名称数组

        /// <summary>
        /// DataTable-->DATASOURCEENGNAME,数据列表名称
        /// </summary>
        public const string Fd_DataSourceEngName = "DATASOURCEENGNAME";

        /// <summary>
        /// DataTable-->FIELDNAME,字段名称
        /// </summary>
        public const string Fd_FieldName = "FIELDNAME";

        /// <summary>
        /// DataTable-->TRADINGDAY,交易日期
        /// </summary>
        public const string Fd_TradingDay = "TRADINGDAY";

        /// <summary>
        /// DataTable-->SECUCODE,证券代码
        /// </summary>
        public const string Fd_SecuCode = "SECUCODE";

        /// <summary>
        /// DataTable-->INDICATORNAME,指标名称
        /// </summary>
        public const string Fd_IndicatorName = "INDICATORNAME";

        /// <summary>
        /// 获取当大于一个时代码的结果输出格式为index
        /// </summary>
        public const string ResultFormatIndex = "INDEX";

        /// <summary>
        /// 获取分组标识的结果输出格式为GROUPBYMARK
        /// </summary>
        public const string ResultFormatMark = "GROUPBYMARK";
    }
}

using System.Collections.Generic;

namespace Brivovo.Renmevio.Tools.IndexManager.Domain
{
    /// <summary>
    /// 系统指标
    /// </summary>
    public class SysIndexObj
    {
        public string IndicatorCode { get; set; }

        /// <summary>
        /// 指标的取值参数与筛选参数
        /// </summary>
        public List<IndexParamMap> MergeParamterList { get; set; }
    }

    /// <summary>
    /// 指标参数（SQLPARAMETER、INDICATORPARAMETER 中的一项）
    /// </summary>
    public class ParameterObj
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 参数类型（与函数参数的 SqlType 对应）
        /// </summary>
        public string Type { get; set; }
    }

    /// <summary>
    /// 指标的参数映射
    /// </summary>
    public class IndexParamMap : ParameterObj
    {
        /// <summary>
        /// 是否数据源参数
        /// </summary>
        public bool IsDatasourceParam { get; set; }
    }

    public class ParameterEnumerate
    {
        /// <summary>
        /// 数据源参数类别
        /// </summary>
        public enum DataSourceParamCategoryExtension
        {
            /// <summary>
            /// 数据源参数
            /// </summary>
            BusSys_DataSourcePara = 99
        }
    }
}

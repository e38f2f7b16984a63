using System.Collections.Generic;

namespace Brivovo.Renmevio.Office.Core.Entity
{
    /// <summary>
    /// 报表表头的一项
    /// </summary>
    public class DescRange
    {
        /// <summary>
        /// 合并的列数
        /// </summary>
        public int Colspan { get; set; }

        /// <summary>
        /// 区域样式编号（RangeStyles.xml）
        /// </summary>
        public string Style { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// 所在的表头行
        /// </summary>
        public int RowNum { get; set; }

        /// <summary>
        /// 是否从下一行的首列开始
        /// </summary>
        public bool Newlines { get; set; }
    }

    /// <summary>
    /// 报表表头
    /// </summary>
    public class DescRanges
    {
        public DescRanges()
        {
            Items = new List<DescRange>();
        }

        public List<DescRange> Items { get; private set; }
    }

    /// <summary>
    /// 行情报表的导出格式
    /// </summary>
    public enum HQExportFormat
    {
        IndexCentered,
        SecuCentered,
        OptimizeCount,
        OptimizeSpace
    }
}

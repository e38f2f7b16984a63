namespace Brivovo.Renmevio.View.Entity
{
    /// <summary>
    /// 主题视图的表格
    /// </summary>
    public class ViewDataGrid
    {
        /// <summary>
        /// 表格列的附加属性（列的 Tag）
        /// </summary>
        public class GridColumnProperty
        {
            /// <summary>
            /// 显示格式串，如 N2、yyyy-MM-dd
            /// </summary>
            public string FormatString { get; set; }
        }
    }
}

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    /// <summary>
    /// Member names are upper case, like the names Create builds after calling ToUpper.
    /// </summary>
    public class CellParserEnumerate
    {
        /// <summary>
        /// 宏函数类型
        /// </summary>
        public enum Function
        {
            /// <summary>
            /// 高速函数
            /// </summary>
            GTH,
            /// <summary>
            /// 秒数函数
            /// </summary>
            GTS,
            /// <summary>
            /// 方法计算
            /// </summary>
            GTM_B_S,
        }
    }
}

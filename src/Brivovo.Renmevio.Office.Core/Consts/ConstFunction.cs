namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// 函数相关常量
    /// </summary>
    public static class ConstFunction
    {
        /// <summary>
        /// 取宏指标的函数
        /// </summary>
        public static readonly string[] MacroTypeFunctions = { "GTC_MACRO" };
    }
}

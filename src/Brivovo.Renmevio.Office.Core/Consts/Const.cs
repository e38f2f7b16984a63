namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// 公共常量
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// RTD 默认刷新间隔（毫秒）
        /// </summary>
        public const int RTDThrottleInterval = 2000;

        /// <summary>
        /// 宏指标取值键的前缀
        /// </summary>
        public const string Macro_IndicatorCodePrefix = "MACRO_";
    }
}

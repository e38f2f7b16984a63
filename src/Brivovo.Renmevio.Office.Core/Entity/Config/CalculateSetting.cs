namespace Brivovo.Renmevio.Office.Core.Entity.Config
{
    /// <summary>
    /// 计算设置（OfficeSettings.xml 中以 JSON 保存）
    /// </summary>
    public class CalculateSetting
    {
        /// <summary>
        /// 打开工作簿时是否自动刷新
        /// </summary>
        public bool AutoRefresh { get; set; }

        /// <summary>
        /// 上次刷新后多少小时内不再自动刷新
        /// </summary>
        public double AutoRefreshHours { get; set; }

        /// <summary>
        /// RTD 刷新间隔（毫秒）
        /// </summary>
        public int RTDInterval { get; set; }
    }
}

namespace Brivovo.Renmevio.Office.Core.Entity.Config
{
    /// <summary>
    /// 系统设置（OfficeSettings.xml 中以 JSON 保存）
    /// </summary>
    public class SystemSetting
    {
        /// <summary>
        /// 空值的显示方式
        /// </summary>
        public EmptyType EmptyOption { get; set; }
    }

    /// <summary>
    /// 空值的显示方式
    /// </summary>
    public enum EmptyType
    {
        Skip,
        String,
        Null
    }
}

/*
 * Key names looked up in the settings file. Changing a value stops lookups from finding settings
 * already saved under the old name.
 */
namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// OfficeSettings.xml 中的配置键
    /// </summary>
    public static class ConstOfficeSettings
    {
        public const string SystemSettingKey = "SystemSetting";

        public const string MultiThreadedCalculationKey = "MultiThreadedCalculation";

        public const string DocumentProperty_LatestedRefreshTimeKey = "LatestedRefreshTime";

        public const string TemplateVersion = "TemplateVersion";

        /// <summary>
        /// 模板 FTP 服务器的地址
        /// </summary>
        public const string FTPAddressKey = "FTPAddress";
    }
}

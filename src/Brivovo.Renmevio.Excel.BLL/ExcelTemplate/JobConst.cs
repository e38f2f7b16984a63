/*
 * Holds static settings for the template FTP transfers and local cache, set when the class is
 * first used. FTPAddress comes from the office setting FTPAddressKey, with a built-in default when
 * that setting is absent. LocalRootPath uses forward slashes and ends in exactly one '/', so
 * appending RelativePath, which also ends in '/', gives a folder path that ends in a separator.
 */
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using System;

namespace Brivovo.Renmevio.Excel.BLL.ExcelTemplate
{
    public class JobConst
    {
        /// <summary>
        /// FTP登录名
        /// </summary>
        public static string ftpUserID = "FTP_USER";

        /// <summary>
        /// FTP密码
        /// </summary>
        public static string ftpPassword = "FTP_PASSWORD";

        /// <summary>
        /// FTP路径
        /// </summary>
        public static string FTPAddress = (OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.FTPAddressKey) ?? new ConfigurationAdd { Value = "ftp://203.0.113.10:21/" }).Value;

        /// <summary>
        /// 相对路径
        /// </summary>
        public static string RelativePath = "Data/ExcelTemplate/";

        /// <summary>
        /// 本地绝对路径
        /// </summary>
        public static string LocalRootPath = RuntimeHelper.MapRootPath("").Replace('\\', '/').TrimEnd('/') + "/";
 

        /// <summary>
        /// 台账文件本地存储路径
        /// </summary>
        public static string billingFilePath;
    }
}

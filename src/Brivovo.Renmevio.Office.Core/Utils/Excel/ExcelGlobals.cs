/*
 * Gives global access to the Excel application passed in at load, and to its active workbook,
 * sheet and custom document properties. Each getter returns null instead of throwing while
 * Application is unset.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace Brivovo.Renmevio.Office.Core.Utils.Excel
{
    /// <summary>
    /// 当前 Excel 实例及其活动对象
    /// </summary>
    public static class ExcelGlobals
    {
        /// <summary>
        /// 宿主在加载插件时传入的 Excel 应用程序
        /// </summary>
        public static Application Application { get; set; }

        public static Workbook CurrentWorkbook
        {
            get { return Application == null ? null : Application.ActiveWorkbook; }
        }

        public static Worksheet CurrentWorksheet
        {
            // A chart or other non-worksheet active sheet gives null because of the as cast.
            get { return Application == null ? null : Application.ActiveSheet as Worksheet; }
        }

        public static DocumentProperties CurrentDocumentProperties
        {
            get
            {
                var workbook = CurrentWorkbook;
                // Also null when no workbook is active or the properties are not
                // DocumentProperties.
                return workbook == null ? null : workbook.CustomDocumentProperties as DocumentProperties;
            }
        }
    }
}

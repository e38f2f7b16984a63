/*
 * Entry point the host calls once with its Excel application.
 */
using Brivovo.Renmevio.Analysis.Controls.Assist;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Brivovo.Renmevio.Office.Interface.BLL;

namespace Brivovo.Renmevio.Excel.BLL
{
    /// <summary>
    /// 插件入口：宿主加载插件时以其 Excel 应用程序调用
    /// </summary>
    public static class ExcelAddIn
    {
        public static void Load(Microsoft.Office.Interop.Excel.Application application)
        {
            // Set before initialization, so code that reads ExcelGlobals, such as the data-load
            // handler, sees this application.
            ExcelGlobals.Application = application;

            IInitialize initialize = new Command.Initialize();
            // Settings, then data, then application are initialized, in that order.
            initialize.InitCurrentProductSettings();
            initialize.InitCurrentProductData();
            initialize.InitCurrentProductApplication();
            // Hides the wait dialog if initialization showed it; it does nothing if the dialog was
            // never created.
            DialogShow.Instance.Close();
        }
    }
}

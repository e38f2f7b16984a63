/*
 * Writes a message to Excel's status bar: a non-empty message gets "...." appended ("Loading" is
 * shown as "Loading...."), while a null or empty message sets the bar to an empty string. Any
 * failure while setting the bar is logged and not rethrown.
 */
using System;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Brivovo.Renmevio.Office.Interface.BLL;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
namespace Brivovo.Renmevio.Excel.BLL.Command
{
    /// <summary>
    /// 公共部分
    /// </summary>
    public class Common : ICommand
    {
        /// <summary>
        /// 更新底部状态栏
        /// </summary>
        /// <param name="message"></param>
        public void UpdateStatusBar(string message)
        {
            try
            {
                ExcelGlobals.Application.StatusBar = string.Format("{0}{1}", message,
                        string.IsNullOrEmpty(message) ? "" : "....");
                    
            }
            catch ( Exception ex)
            {
                LoggerHelper.WirteError(ex);
            }
        }
    }
}

/*
 * Forwards each of the three IInitialize requests (product data, office settings and application)
 * to the matching initializer held by BLLExcelInstance by calling its Execute; the order they run
 * in is left to the caller.
 */
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Entity;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.Interface.BLL;

namespace Brivovo.Renmevio.Excel.BLL.Command
{
    public class Initialize : IInitialize
    {
        public void InitCurrentProductData()
        {
            BLLExcelInstance.ExcelDataInitializer.Execute();
        }

        public void InitCurrentProductSettings()
        {
            BLLExcelInstance.OfficeSettingsInitializer.Execute();
        }

        public void InitCurrentProductApplication()
        {
            BLLExcelInstance.ApplicationInitializer.Execute();
        }
    }
}

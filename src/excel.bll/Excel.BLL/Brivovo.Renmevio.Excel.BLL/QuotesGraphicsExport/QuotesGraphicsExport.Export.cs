/*
 * Sends quote-graphics report output straight to CellParserBase.ExportData, so it writes cells
 * exactly as the shared cell parser does.
 */
using Brivovo.Renmevio.Excel.BLL.CellParser;
using Brivovo.Renmevio.Office.Core.Entity;

namespace Brivovo.Renmevio.Excel.BLL.QuotesGraphicsExport
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class QuotesGraphicsExport
    {
        /// <summary>
        /// 输出报表，与 GTH 报表相同
        /// </summary>
        private static void ExportData(DescRanges range, object[,] valueRange, Excel.Range singleCell)
        {
            CellParserBase.ExportData(range, valueRange, singleCell);
        }
    }
}

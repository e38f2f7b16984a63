/*
 * Enters GTH formulas into cells of new sheets and reads back the cross table written around them:
 * a row of indicator names, a row of security codes, and one row per date. The formula takes
 * securities, indicators, start and end dates, a period code, two further arguments and a report
 * kind. Another function, or a GTH with only seven arguments, writes nothing. The last test builds
 * the same kind of table through the quotes export for a formula already in a cell.
 */
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using ExcelHost;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    /// <summary>
    /// The GTH report, entered in a cell, and the quotes export of a cell's formula.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Joins the text of the first columns of a row with "|", so empty cells show as nothing
        /// between separators, as in "|000001|600000".
        /// </summary>
        private static string Row(ExcelWorksheet sheet, int row, int columns)
        {
            var values = new string[columns];
            for (var c = 0; c < columns; c++)
                values[c] = sheet.Text(row, c + 1);
            return string.Join("|", values);
        }

        [Fact]
        public void GthIndexReportFillsTheCrossTableAtTheCell()
        {
            var sheet = TestHost.NewSheet();
            sheet.GetCell("AA1").Value = "2024-01-04";
            // The end date is taken from cell AA1, showing that a cell reference works where a
            // literal date does.
            var formula = "=GTH(\"000001,600000\",\"CLOSEPRICE,OPENPRICE\",\"2024-01-03\",AA1,\"D\",\"0\",\"0\",\"INDEX\")";

            sheet.Cell(3, 1).Formula = formula;

            // The formula cell keeps its formula, and each indicator name heads a block as wide as
            // the securities, two columns here, so the block's second header cell is empty.
            Assert.Equal(formula + "|收盘价||开盘价|", Row(sheet, 3, 5));
            Assert.Equal("|000001|600000|000001|600000", Row(sheet, 4, 5));
            Assert.Equal("2024-01-03|13|23|12.5|22.5", Row(sheet, 5, 5));
            Assert.Equal("2024-01-04|14|24|13.5|23.5", Row(sheet, 6, 5));
            // The table ends with the last date, so the row below it is blank.
            Assert.Equal(string.Empty, Row(sheet, 7, 5).Replace("|", ""));
            Assert.Contains(System.Tuple.Create(3, 2, 1, 2), sheet.MergedAreas);
            Assert.Equal("49", sheet.GetCell("D3").InteriorColorIndex);
            Assert.Equal("15", sheet.GetCell("E4").InteriorColorIndex);
            Assert.Equal(4, ExcelGlobals.Application.ActiveWindow.SplitRow);
        }

        [Fact]
        public void GthWeeklySecurityReportTakesShortNamesAndWeeklyDates()
        {
            var sheet = TestHost.NewSheet();

            // A short name is accepted in place of a code and comes out as 000001. The SECU kind
            // puts codes in the first row and names in the second. The weekly period gives one row
            // per week, dated 2024-01-05 and 2024-01-12.
            sheet.Cell(1, 1).Formula = "=GTH(\"平安银行,600000\",\"CLOSEPRICE\",\"2024-01-02\",\"2024-01-12\",\"w\",\"0\",\"0\",\"SECU\")";

            Assert.Equal("000001|600000", Row(sheet, 1, 3).Substring(Row(sheet, 1, 3).IndexOf('|') + 1));
            Assert.Equal("|收盘价|收盘价", Row(sheet, 2, 3));
            Assert.Equal("2024-01-05|15|25", Row(sheet, 3, 3));
            Assert.Equal("2024-01-12|22|32", Row(sheet, 4, 3));
            Assert.Equal("||", Row(sheet, 5, 3));
        }

        [Fact]
        public void GthMonthlyReportWithoutATradingDayInItsPeriodHasNoRows()
        {
            var sheet = TestHost.NewSheet();

            // Although the period covers several days, the expected table stops after the codes
            // row, with a blank row beneath.
            sheet.Cell(1, 1).Formula = "=GTH(\"000001\",\"CLOSEPRICE\",\"2024-01-02\",\"2024-01-07\",\"M\",\"0\",\"0\",\"INDEX\")";

            Assert.Equal("|000001", Row(sheet, 2, 2));
            Assert.Equal("|", Row(sheet, 3, 2));
        }

        [Fact]
        public void GthSortsTheSecuritiesAndJoinsIndicatorsOfTwoDataSources()
        {
            var sheet = TestHost.NewSheet();

            // Securities given as 600000,000001 come out as 000001,600000 under each indicator,
            // and the CLOSEPRICE and PE blocks sit side by side in one table.
            sheet.Cell(1, 1).Formula = "=GTH(\"600000,000001\",\"CLOSEPRICE,PE\",\"2024-01-02\",\"2024-01-03\",\"D\",\"0\",\"0\",\"INDEX\")";

            Assert.Equal("|000001|600000|000001|600000", Row(sheet, 2, 5));
            Assert.Equal("2024-01-02|12|22|6.1|11.1", Row(sheet, 3, 5));
            Assert.Equal("2024-01-03|13|23|6.6|11.6", Row(sheet, 4, 5));
        }

        [Fact]
        public void OtherFormulasAndAnIncompleteGthLeaveTheSheet()
        {
            var sheet = TestHost.NewSheet();

            sheet.Cell(1, 1).Formula = "=SUM(1,2)";
            sheet.Cell(2, 1).Formula = "=GTH(\"000001\",\"CLOSEPRICE\",\"2024-01-02\",\"2024-01-03\",\"D\",\"0\",\"0\")";

            // Only the two formula cells are filled; neither the SUM nor the seven-argument GTH
            // writes a table.
            Assert.Equal(2, System.Linq.Enumerable.Count(sheet.FilledCells));
        }

        [Fact]
        public void QuotesExportFillsTheReportForTheCellsFormula()
        {
            var sheet = TestHost.NewSheet();
            sheet.GetCell("A1").Value = "2024-01-11";
            sheet.GetCell("C2").Formula = "=GTH(\"000001\",\"OPENPRICE,CLOSEPRICE\",A1,\"2024-01-12\",\"日\",\"0\",\"0\",\"INDEX\")";

            // The export reads the formula in C2, taking the start date from A1, and writes the
            // table from that cell. Names and codes go to the right in rows 2 and 3, and the dates
            // run down column C from row 4, one row per day.
            QuotesGraphicsExport.QuotesGraphicsExport.ParseAndFillData(sheet, sheet.Cell(2, 3));

            Assert.Equal("开盘价|收盘价", sheet.Text(2, 4) + "|" + sheet.Text(2, 5));
            Assert.Equal("000001|000001", sheet.Text(3, 4) + "|" + sheet.Text(3, 5));
            Assert.Equal("2024-01-11|20.5|21", sheet.Text(4, 3) + "|" + sheet.Text(4, 4) + "|" + sheet.Text(4, 5));
            Assert.Equal("2024-01-12|21.5|22", sheet.Text(5, 3) + "|" + sheet.Text(5, 4) + "|" + sheet.Text(5, 5));
        }
    }
}

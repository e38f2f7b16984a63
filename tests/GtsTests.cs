using System;
using System.Linq;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class GtsTests
    {
        [Fact]
        public void GtsFillsTheTopicsHeadersAndMatchingRowsWithFormats()
        {
            var sheet = TestHost.NewSheet();

            sheet.Cell(2, 2).Formula = "=GTS(\"行情\",{\"TRADINGDAY='2024-01-05'\"},{\"SECUCODE IN ('600000')\"})";

            Assert.Equal("证券|行情|", sheet.Text(2, 2) + "|" + sheet.Text(2, 3) + "|" + sheet.Text(2, 4));
            // The 行情 band caption is merged over the two columns beneath it, starting at row 2,
            // column 3.
            Assert.Contains(Tuple.Create(2, 3, 1, 2), sheet.MergedAreas);
            // The security caption carries a line break.
            Assert.Equal("证券\n代码|交易日|收盘价", sheet.Text(3, 2) + "|" + sheet.Text(3, 3) + "|" + sheet.Text(3, 4));
            Assert.Equal("600000|2024-01-05|25", sheet.Text(4, 2) + "|" + sheet.Text(4, 3) + "|" + sheet.Text(4, 4));
            // The date cell holds a DateTime value, not text.
            Assert.Equal(new DateTime(2024, 1, 5), sheet.GetCell(4, 3).Value);
            // Only one row matches the filter, so nothing is written below row 4.
            Assert.Equal(4, sheet.FilledCells.Max(c => c.Key.Item1));
            // Formats follow the column types: text for the code, a date pattern, and a number
            // with three decimals.
            Assert.Equal("@", sheet.GetCell(4, 2).NumberFormatLocal);
            Assert.Equal("yyyy/mm/dd", sheet.GetCell(4, 3).NumberFormatLocal);
            Assert.Equal("#,##0.000_ ", sheet.GetCell(4, 4).NumberFormatLocal);
            Assert.False(TestHost.AnyFormVisible);
        }

        [Fact]
        public void GtsTakesAnEmptyReferencedCellAsNoFilter()
        {
            var sheet = TestHost.NewSheet();

            sheet.Cell(1, 1).Formula = "=GTS(\"行情\",{\"TRADINGDAY='2024-01-05'\"},{C9})";

            // The empty C9 applies no filter, so both securities fill rows 3 and 4.
            Assert.Equal("000001|600000", sheet.Text(3, 1) + "|" + sheet.Text(4, 1));
        }

        [Fact]
        public void GtsWithTheWrongNumberOfArgumentsLeavesTheSheet()
        {
            var sheet = TestHost.NewSheet();

            sheet.Cell(1, 1).Formula = "=GTS(\"行情\",{\"TRADINGDAY='2024-01-05'\"})";

            // Only the formula cell itself is filled.
            Assert.Single(sheet.FilledCells);
        }
    }
}

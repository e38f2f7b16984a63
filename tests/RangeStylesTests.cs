/*
 * Applies style "100" to a range of a new sheet and checks its font, fill, borders, alignment,
 * column width and wrapping. An unknown style number is not found, and the range's font is left
 * unset.
 */
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class RangeStylesTests
    {
        [Fact]
        public void SetRangeStyleAppliesTheStyle()
        {
            Range range = TestHost.NewSheet().get_Range("B2:C3");

            RangeStylesOperator.SetRangeStyle(range, "100");

            Assert.Equal("宋体", range.Font.Name);
            Assert.Equal("11", range.Font.Size);
            Assert.Equal("2", range.Font.ColorIndex);
            Assert.Equal(false, range.Font.Underline);
            Assert.Equal("49", range.Interior.ColorIndex);
            Assert.Equal("1", range.Borders.LineStyle);
            Assert.Equal(XlHAlign.xlHAlignCenter, range.HorizontalAlignment);
            Assert.Equal("12", range.ColumnWidth);
            Assert.Equal(true, range.WrapText);
        }

        [Fact]
        public void UnknownStyleLeavesTheRange()
        {
            Range range = TestHost.NewSheet().get_Range("A1");

            RangeStylesOperator.SetRangeStyle(range, "999");

            // Style "999" has no entry, and SetRangeStyle is expected to pass over it without
            // touching the range or throwing.
            Assert.Null(RangeStylesOperator.DefaultInstance.GetRangeStyle("999"));
            Assert.Null(range.Font.Name);
        }
    }
}

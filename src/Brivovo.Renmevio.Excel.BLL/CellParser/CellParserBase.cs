/*
 * Replaces cell addresses inside formula text with the values of those cells, and writes a report
 * block at a given cell. The block has merged, styled header rows with a data array below, and the
 * panes are frozen above and left of the data. Concrete parsers implement Run.
 * ParseCellReferencedValue splits the text and passes each address, with the text around it, to
 * GetCellValueByAddress, which decides whether to add quotes.
 */
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Text;
using System;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Entity;
using Brivovo.Renmevio.Office.Core.Utils.Excel;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    public abstract class CellParserBase
    {
        public abstract void Run(Worksheet worksheet, Microsoft.Office.Interop.Excel.Range range);

        protected internal static string ParseCellReferencedValue(Worksheet worksheet, string formula)
        {
            // Matches one to three capital letters followed by a row number with no leading zero,
            // as a whole word, so A1 and MA5 match but A01 does not.
            const string pattern = @"\b(?<SubValue>[A-Z]{1,3}[1-9]\d*)\b";
            // Because the pattern has a capture group, Split keeps each match, so even indexes
            // hold text and odd ones addresses: A1+B2 gives "", A1, +, B2, "".
            var stringParts = Regex.Split(formula, pattern, RegexOptions.Singleline);
            var result = new StringBuilder();

            for (var i = 0; i < stringParts.Length; i++)
            {
                var stringPart = stringParts[i];

                //even for plain content
                if (i % 2 == 0)
                {
                    result.Append(stringPart);
                }
                //a name of two or three letters inside quotes, such as an indicator MA5, is text
                else if (char.IsLetter(stringPart[1]) && result.ToString().Count(c => c == '"') % 2 == 1)
                {
                    result.Append(stringPart);
                }
                else
                {
                    result.Append(GetCellValueByAddress(worksheet, stringPart,i==0?string.Empty:stringParts[i-1],i== stringParts.Length-1 ? string.Empty:stringParts[i + 1]));
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// 在单元格处输出报表：表头各项逐行（Newlines 换到下一行）合并 Colspan 列并设置样式，
        /// 其下为数据区（首列为日期）；单元格本身是日期列的表头
        /// </summary>
        internal static void ExportData(DescRanges descRanges, object[,] datas, Microsoft.Office.Interop.Excel.Range singleCell)
        {
            // get_Item is one-based and relative to singleCell, so starting column at 1 leaves
            // singleCell's own column for the date header.
            int row = 0, column = 1;
            foreach (DescRange item in descRanges.Items)
            {
                if (item.Newlines)
                {
                    row++;
                    column = 1;
                }
                var range = ((Microsoft.Office.Interop.Excel.Range)singleCell.get_Item(row + 1, column + 1)).get_Resize(1, item.Colspan);
                range.Merge();
                range.Value2 = item.Text;
                RangeStylesOperator.SetRangeStyle(range, item.Style);
                column += item.Colspan;
            }

            // With singleCell at C5 and items on two rows, headerRows is 2, data starts at C7, and
            // rows 1 to 6 and columns A to C stay frozen.
            var headerRows = descRanges.Items.Count > 0 ? row + 1 : 0;
            if (datas.GetLength(0) > 0)
            {
                var dataRange = ((Microsoft.Office.Interop.Excel.Range)singleCell.get_Item(headerRows + 1, 1)).get_Resize(datas.GetLength(0), datas.GetLength(1));
                dataRange.Value2 = datas;
            }

            var window = ExcelGlobals.Application.ActiveWindow;
            window.SplitRow = singleCell.Row + headerRows - 1;
            window.SplitColumn = singleCell.Column;
            window.FreezePanes = true;
        }

        private static string GetCellValueByAddress(Worksheet worksheet, string address,string prestring,string nextstring)
        {
            dynamic value = worksheet.get_Range(address).get_Value();
            string val;
            if (value is DateTime)
            {
                val = value.ToString("yyyy-MM-dd");
            }
            else
            {
                val = value == null ? string.Empty : value.ToString();
            }
            // A value with a double quote on both sides, or a single quote on both sides, is
            // inserted bare. Otherwise it is wrapped in quotes, so both "A1" and A1 become "5"
            // when A1 holds 5.
            if ((prestring.TrimEnd().EndsWith("\"") && nextstring.TrimStart().StartsWith("\"")) || (prestring.TrimEnd().EndsWith("'")&&nextstring.TrimStart().StartsWith("'")))
            {
                return string.Format("{0}", val);
            }
            return string.Format("\"{0}\"", val);
        }
    }
}

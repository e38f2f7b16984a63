// Stand-in for Excel, the host program (not the product's code).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// One cell: its value or formula and its format.
    /// </summary>
    public class ExcelCell
    {
        public object Value { get; set; }

        public string Formula { get; set; }

        public object NumberFormatLocal { get; set; }

        public object HorizontalAlignment { get; set; }

        public object WrapText { get; set; }

        public object FontName { get; set; }

        public object FontSize { get; set; }

        public object FontColorIndex { get; set; }

        public object FontUnderline { get; set; }

        public object InteriorColorIndex { get; set; }

        public object BordersLineStyle { get; set; }
    }

    public class ExcelWorksheet : Worksheet
    {
        public const int MaxRows = 1048576;

        private static readonly Regex AddressRegex = new Regex(@"^\$?(?<col>[A-Za-z]{1,3})\$?(?<row>\d+)$");

        private readonly Dictionary<Tuple<int, int>, ExcelCell> _cells = new Dictionary<Tuple<int, int>, ExcelCell>();

        internal ExcelWorksheet(ExcelWorkbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            ColumnWidths = new Dictionary<int, object>();
            AutoFitColumns = new HashSet<int>();
            MergedAreas = new List<Tuple<int, int, int, int>>();
        }

        public string Name { get; private set; }

        public ExcelWorkbook Workbook { get; private set; }

        public Dictionary<int, object> ColumnWidths { get; private set; }

        public HashSet<int> AutoFitColumns { get; private set; }

        /// <summary>
        /// Merged areas: row, column, rows, columns.
        /// </summary>
        public List<Tuple<int, int, int, int>> MergedAreas { get; private set; }

        public IEnumerable<KeyValuePair<Tuple<int, int>, ExcelCell>> FilledCells
        {
            get
            {
                return _cells.Where(c => c.Value.Formula != null || (c.Value.Value != null && Convert.ToString(c.Value.Value) != string.Empty))
                    .OrderBy(c => c.Key.Item1).ThenBy(c => c.Key.Item2);
            }
        }

        /// <summary>
        /// "A1" or "A1:C3".
        /// </summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var first = ((string)Cell1).Split(':');
            // A Cell2 that is not a string, such as a Range object, is ignored here, and the range
            // ends at the last address in Cell1; Excel accepts a Range as the second corner.
            var last = Cell2 is string ? (string)Cell2 : first[first.Length - 1];
            var a = Parse(first[0]);
            var b = Parse(last);
            return new ExcelRange(this, Math.Min(a.Item1, b.Item1), Math.Min(a.Item2, b.Item2), Math.Abs(a.Item1 - b.Item1) + 1, Math.Abs(a.Item2 - b.Item2) + 1);
        }

        public ExcelRange Cell(int row, int column)
        {
            return new ExcelRange(this, row, column, 1, 1);
        }

        /// <summary>
        /// Makes this sheet the active one, with A1 its active cell.
        /// </summary>
        public void Activate()
        {
            Workbook.ActivateSheet(this);
        }

        public ExcelCell GetCell(string address)
        {
            var position = Parse(address);
            return GetCell(position.Item1, position.Item2);
        }

        public ExcelCell GetCell(int row, int column)
        {
            var key = Tuple.Create(row, column);
            ExcelCell cell;
            if (!_cells.TryGetValue(key, out cell))
            {
                cell = new ExcelCell();
                _cells.Add(key, cell);
            }
            return cell;
        }

        /// <summary>
        /// The filled part of the sheet, a line a row, cells separated by tabs.
        /// </summary>
        public string Print()
        {
            var cells = FilledCells.ToList();
            if (cells.Count == 0)
                return string.Empty;
            int top = cells.Min(c => c.Key.Item1), bottom = cells.Max(c => c.Key.Item1);
            int left = cells.Min(c => c.Key.Item2), right = cells.Max(c => c.Key.Item2);
            var text = new StringBuilder();
            for (var row = top; row <= bottom; row++)
            {
                var values = new List<string>();
                for (var column = left; column <= right; column++)
                    values.Add(Text(row, column));
                text.AppendLine(string.Join("\t", values).TrimEnd());
            }
            return text.ToString();
        }

        /// <summary>
        /// A cell as Excel shows it: its value (dates as yyyy-MM-dd), or its formula before it has one.
        /// </summary>
        public string Text(int row, int column)
        {
            ExcelCell cell;
            if (!_cells.TryGetValue(Tuple.Create(row, column), out cell))
                return string.Empty;
            // Dates always show as yyyy-MM-dd and other values as plain strings, and
            // NumberFormatLocal is never consulted; Excel's Range.Text shows the value formatted
            // by the cell's number format.
            if (cell.Value is DateTime)
                return ((DateTime)cell.Value).ToString("yyyy-MM-dd");
            if (cell.Value != null)
                return Convert.ToString(cell.Value);
            return cell.Formula ?? string.Empty;
        }

        public static string Address(int row, int column)
        {
            var letters = string.Empty;
            for (var c = column; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + row;
        }

        private static Tuple<int, int> Parse(string address)
        {
            var match = AddressRegex.Match(address.Trim());
            if (!match.Success)
                throw new ArgumentException("Not a cell address: " + address);
            // Rows and columns are not range-checked, so "A0" or "ZZZ1" parse here, unlike Excel,
            // which rejects rows outside 1 to 1048576 and columns past XFD.
            var column = match.Groups["col"].Value.ToUpper().Aggregate(0, (n, c) => n * 26 + (c - 'A' + 1));
            return Tuple.Create(int.Parse(match.Groups["row"].Value), column);
        }

        internal void OnFormulaEntered(ExcelRange range)
        {
            Workbook.Application.OnSheetChange(this, range);
        }
    }
}

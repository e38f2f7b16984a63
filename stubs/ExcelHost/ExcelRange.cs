// Stand-in for Excel, the host program (not the product's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// A block of cells of a sheet: top-left row and column, and its size.
    /// </summary>
    public class ExcelRange : Range
    {
        private readonly ExcelWorksheet _sheet;
        private readonly int _rows;
        private readonly int _columns;
        private readonly bool _countsColumns;

        public ExcelRange(ExcelWorksheet sheet, int row, int column, int rows, int columns, bool countsColumns = false)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            _rows = rows;
            _columns = columns;
            _countsColumns = countsColumns;
        }

        public ExcelWorksheet Worksheet
        {
            get { return _sheet; }
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public int Count
        {
            get { return _countsColumns ? _columns : _rows * _columns; }
        }

        [IndexerName("Address")]
        public string this[object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo]
        {
            get
            {
                // ReferenceStyle, External and RelativeTo are ignored, so the result is always an
                // A1 address with no book or sheet prefix; Excel gives the R1C1 form for xlR1C1
                // and adds the book and sheet when External is true.
                var first = ExcelWorksheet.Address(Row, Column);
                var last = ExcelWorksheet.Address(Row + _rows - 1, Column + _columns - 1);
                var text = _rows * _columns == 1 ? first : first + ":" + last;
                var rowAbsolute = !(RowAbsolute is bool) || (bool)RowAbsolute;
                var columnAbsolute = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
                return string.Join(":", text.Split(':').Select(a =>
                {
                    var digits = a.IndexOfAny("0123456789".ToCharArray());
                    return (columnAbsolute ? "$" : "") + a.Substring(0, digits) + (rowAbsolute ? "$" : "") + a.Substring(digits);
                }));
            }
        }

        public object Activate()
        {
            _sheet.Activate();
            _sheet.Workbook.Application.ActiveCell = Cell(1, 1);
            return true;
        }

        public object Select()
        {
            return Activate();
        }

        public object AutoFit()
        {
            // Only records the column numbers; Excel resizes the columns to fit their contents.
            for (var c = Column; c < Column + _columns; c++)
                _sheet.AutoFitColumns.Add(c);
            return true;
        }

        public Range Cells
        {
            get { return this; }
        }

        public Range Columns
        {
            get { return new ExcelRange(_sheet, Row, Column, _rows, _columns, true); }
        }

        public Range EntireColumn
        {
            get { return new ExcelRange(_sheet, 1, Column, ExcelWorksheet.MaxRows, _columns); }
        }

        public object ColumnWidth
        {
            get
            {
                object width;
                // Returns the first column's width even when the columns of the range differ;
                // Excel gives null in that case.
                return _sheet.ColumnWidths.TryGetValue(Column, out width) ? width : 8.43;
            }
            set
            {
                for (var c = Column; c < Column + _columns; c++)
                    _sheet.ColumnWidths[c] = value;
            }
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            return new ExcelRange(_sheet, Row, Column, RowSize is int ? (int)RowSize : _rows, ColumnSize is int ? (int)ColumnSize : _columns);
        }

        /// <summary>
        /// The cell at RowIndex, ColumnIndex counted from this range's top-left cell (1-based);
        /// with one index, the n-th cell of the range row by row.
        /// </summary>
        public object get_Item(object RowIndex, object ColumnIndex)
        {
            var row = Convert.ToInt32(RowIndex);
            if (ColumnIndex == null || ColumnIndex == Missing.Value)
                return Cell((row - 1) / _columns + 1, (row - 1) % _columns + 1);
            return Cell(row, Convert.ToInt32(ColumnIndex));
        }

        public void set_Item(object RowIndex, object ColumnIndex, object value)
        {
            ((ExcelRange)get_Item(RowIndex, ColumnIndex)).Value2 = value;
        }

        public object get__Default(object RowIndex, object ColumnIndex)
        {
            return RowIndex == null || RowIndex == Missing.Value ? Value2 : get_Item(RowIndex, ColumnIndex);
        }

        public void set__Default(object RowIndex, object ColumnIndex, object value)
        {
            if (RowIndex == null || RowIndex == Missing.Value)
                Value2 = value;
            else
                set_Item(RowIndex, ColumnIndex, value);
        }

        public void Merge(object Across)
        {
            // Across is ignored and one area is recorded; Excel merges each row separately when
            // Across is true.
            _sheet.MergedAreas.Add(Tuple.Create(Row, Column, _rows, _columns));
        }

        /// <summary>
        /// Entering a formula (or a constant) the way a user does; raises SheetChange.
        /// </summary>
        public object Formula
        {
            get { return Read(c => (object)(c.Formula ?? Convert.ToString(c.Value))); }
            set
            {
                foreach (var cell in TargetCells())
                {
                    var text = Convert.ToString(value);
                    // Text without a leading "=" is stored exactly as given; Excel parses such
                    // input, so "12" would become the number 12.
                    cell.Formula = text.StartsWith("=") ? text : null;
                    cell.Value = text.StartsWith("=") ? null : value;
                }
                _sheet.OnFormulaEntered(this);
            }
        }

        public object get_Value(object RangeValueDataType)
        {
            // RangeValueDataType is ignored and Value2 is returned, so dates and currency values
            // come back as Value2 has them, whereas Excel's Value gives DateTime and Decimal for
            // them.
            return Value2;
        }

        public void set_Value(object RangeValueDataType, object value)
        {
            Value2 = value;
        }

        /// <summary>
        /// One value, or a 2-D array for a block of cells; setting a value replaces a formula.
        /// </summary>
        public object Value2
        {
            get { return Read(c => c.Value); }
            set
            {
                var array = value as Array;
                // A 2-D array smaller than the range leaves the remaining cells unchanged, where
                // Excel fills them with #N/A; a 1-D array is written whole into every cell, where
                // Excel spreads it across a row.
                if (array != null && array.Rank == 2)
                {
                    int r0 = array.GetLowerBound(0), c0 = array.GetLowerBound(1);
                    for (var r = 0; r < Math.Min(_rows, array.GetLength(0)); r++)
                        for (var c = 0; c < Math.Min(_columns, array.GetLength(1)); c++)
                            SetValue(_sheet.GetCell(Row + r, Column + c), array.GetValue(r0 + r, c0 + c));
                    return;
                }
                foreach (var cell in TargetCells())
                    SetValue(cell, value);
            }
        }

        public object NumberFormatLocal
        {
            get { return ReadFormat(c => c.NumberFormatLocal); }
            set { Write(c => c.NumberFormatLocal = value); }
        }

        public object HorizontalAlignment
        {
            get { return ReadFormat(c => c.HorizontalAlignment); }
            set { Write(c => c.HorizontalAlignment = value); }
        }

        public object WrapText
        {
            get { return ReadFormat(c => c.WrapText); }
            set { Write(c => c.WrapText = value); }
        }

        public Font Font
        {
            get { return new ExcelFont(this); }
        }

        public Interior Interior
        {
            get { return new ExcelInterior(this); }
        }

        public Borders Borders
        {
            get { return new ExcelBorders(this); }
        }

        public IEnumerator GetEnumerator()
        {
            for (var r = 0; r < _rows; r++)
                for (var c = 0; c < _columns; c++)
                    yield return Cell(r + 1, c + 1);
        }

        internal object Read(Func<ExcelCell, object> read)
        {
            if (_rows * _columns == 1)
                return read(_sheet.GetCell(Row, Column));
            var values = new object[_rows, _columns];
            for (var r = 0; r < _rows; r++)
                for (var c = 0; c < _columns; c++)
                    values[r, c] = read(_sheet.GetCell(Row + r, Column + c));
            return values;
        }

        /// <summary>
        /// A format of the cells: their common value, or null where they differ.
        /// </summary>
        internal object ReadFormat(Func<ExcelCell, object> read)
        {
            var values = new List<object>();
            Write(c => values.Add(read(c)));
            return values.Distinct().Count() == 1 ? values[0] : null;
        }

        internal void Write(Action<ExcelCell> write)
        {
            for (var r = 0; r < _rows; r++)
                for (var c = 0; c < _columns; c++)
                    write(_sheet.GetCell(Row + r, Column + c));
        }

        private ExcelRange Cell(int row, int column)
        {
            return new ExcelRange(_sheet, Row + row - 1, Column + column - 1, 1, 1);
        }

        /// <summary>
        /// The cells a single value goes to: only the top-left one of a merged area.
        /// </summary>
        private IEnumerable<ExcelCell> TargetCells()
        {
            if (_sheet.MergedAreas.Contains(Tuple.Create(Row, Column, _rows, _columns)))
                return new[] { _sheet.GetCell(Row, Column) };
            var cells = new List<ExcelCell>();
            Write(cells.Add);
            return cells;
        }

        private static void SetValue(ExcelCell cell, object value)
        {
            cell.Value = value;
            cell.Formula = null;
        }
    }

    public class ExcelFont : Font
    {
        private readonly ExcelRange _range;

        internal ExcelFont(ExcelRange range)
        {
            _range = range;
        }

        public object ColorIndex
        {
            get { return _range.ReadFormat(c => c.FontColorIndex); }
            set { _range.Write(c => c.FontColorIndex = value); }
        }

        public object Name
        {
            get { return _range.ReadFormat(c => c.FontName); }
            set { _range.Write(c => c.FontName = value); }
        }

        public object Size
        {
            get { return _range.ReadFormat(c => c.FontSize); }
            set { _range.Write(c => c.FontSize = value); }
        }

        public object Underline
        {
            get { return _range.ReadFormat(c => c.FontUnderline); }
            set { _range.Write(c => c.FontUnderline = value); }
        }
    }

    public class ExcelInterior : Interior
    {
        private readonly ExcelRange _range;

        internal ExcelInterior(ExcelRange range)
        {
            _range = range;
        }

        public object ColorIndex
        {
            get { return _range.ReadFormat(c => c.InteriorColorIndex); }
            set { _range.Write(c => c.InteriorColorIndex = value); }
        }
    }

    public class ExcelBorders : Borders
    {
        private readonly ExcelRange _range;

        internal ExcelBorders(ExcelRange range)
        {
            _range = range;
        }

        public object LineStyle
        {
            get { return _range.ReadFormat(c => c.BordersLineStyle); }
            set { _range.Write(c => c.BordersLineStyle = value); }
        }

        /// <summary>
        /// Yields only this object; Excel's Borders yields a separate Border for each edge.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield return this;
        }
    }
}

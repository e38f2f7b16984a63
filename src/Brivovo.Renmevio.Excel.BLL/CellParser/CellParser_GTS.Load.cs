/*
 * Writes a loaded data table into the worksheet, starting at the active cell. It writes one merged
 * header row for the bands that have columns, then a row of column captions, then the data.
 * Columns are gathered band by band, so their order matches the merged headers. When no band
 * yields columns, the band row is skipped and GetColumnsByBand is called without a band index.
 * Number formats are applied column by column, and all values are written in one assignment at the
 * end.
 */
using System;
using System.Collections.Generic;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Brivovo.Renmevio.View.Core;
using DevExpress.XtraGrid.Views.BandedGrid;
using Microsoft.Office.Interop.Excel;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    public partial class CellParser_GTS
    {
        /// <summary>
        /// 主题数据加载完成：在活动单元格处输出区域表头、列表头与数据，按列类型设置格式
        /// </summary>
        private static void LoadDataCompletedEvent(object sender, LoadDataCompletedEventArgs e)
        {
            Range basePoint = ExcelGlobals.Application.ActiveCell;
            var columns = new List<BandedGridColumn>();
            var row = 1;
            foreach (var band in e.Bands)
            {
                var bandColumns = GetColumnsByBand(e.Columns, band.Index);
                if (bandColumns.Count == 0)
                    continue;
                // Each band header starts right after the columns already placed; e.g. bands of 2
                // and 3 columns merge cells 1–2 and 3–5 of the first row.
                var bandRange = Cell(basePoint, row, columns.Count + 1).get_Resize(1, bandColumns.Count);
                bandRange.Merge();
                bandRange.Value2 = FixCaption(band.Caption ?? string.Empty);
                columns.AddRange(bandColumns);
            }
            // With band headers written, captions move to the second row; otherwise they stay in
            // the first.
            if (columns.Count > 0)
                row++;
            else
                columns = GetColumnsByBand(e.Columns);

            var values = new object[e.Data.Rows.Count, columns.Count];
            for (var j = 0; j < columns.Count; j++)
            {
                Cell(basePoint, row, j + 1).Value2 = FixCaption(columns[j].Caption ?? columns[j].FieldName);
                for (var i = 0; i < e.Data.Rows.Count; i++)
                {
                    // A column whose field the table lacks stays empty instead of throwing.
                    var value = e.Data.Columns.Contains(columns[j].FieldName) ? e.Data.Rows[i][columns[j].FieldName] : null;
                    // DBNull becomes null, so Excel receives an empty value.
                    values[i, j] = value is DBNull ? null : value;
                }
                // Formats only the data cells below the caption, and is skipped for an empty
                // table, where the range would have zero rows.
                if (e.Data.Rows.Count > 0)
                    FormatRange(Cell(basePoint, row + 1, j + 1).get_Resize(e.Data.Rows.Count, 1), columns[j]);
            }
            // One bulk write: the array is data rows by caption columns, so its shape equals the
            // resized range.
            if (e.Data.Rows.Count > 0 && columns.Count > 0)
                Cell(basePoint, row + 1, 1).get_Resize(e.Data.Rows.Count, columns.Count).Value2 = values;
        }

        /// <summary>
        /// Offsets are 1-based and relative to the base cell, so (1,1) is the base cell itself.
        /// </summary>
        private static Range Cell(Range basePoint, int row, int column)
        {
            return (Range)basePoint.get_Item(row, column);
        }
    }
}

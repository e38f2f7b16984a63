/*
 * Builds what a banded grid needs for a topic named by its show name, and delivers it through
 * LoadDataCompletedEvent rather than a return value. LoadData first looks up the topic's data
 * source name in TOPIC and fetches the data through DataSource.GetData. It then reads the bands
 * from TOPICBAND and the columns from TOPICCOLUMN, and each column's type is taken from the
 * fetched data. The event is raised on the calling thread before LoadData returns, and it carries
 * the bands, the columns and the data table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.View.Entity;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Brivovo.Renmevio.View.Core
{
    /// <summary>
    /// 主题（视图）数据：表格布局与其数据
    /// </summary>
    public class TopicData
    {
        public event EventHandler<LoadDataCompletedEventArgs> LoadDataCompletedEvent;

        /// <summary>
        /// 加载主题的布局及其在参数与筛选下的数据，完成后触发 LoadDataCompletedEvent
        /// </summary>
        public void LoadData(string objShowName, IList<DQParameter> parameters, IList<DQParameter> filters)
        {
            var topic = Database.Query("SELECT DATASOURCEENGNAME FROM TOPIC WHERE SHOWNAME = @p0", objShowName);
            // An unknown show name returns without raising the event, so listeners receive nothing
            // in that case.
            if (topic.Rows.Count == 0)
                return;

            // Parameters come before filters in the combined array, and neither list may be null,
            // since Concat throws on null; only the first table of the result is used.
            var data = DataSource.GetData(topic.Rows[0].Field<string>("DATASOURCEENGNAME"), parameters.Concat(filters).ToArray()).Tables[0];

            var bands = Database.Query("SELECT BANDINDEX, CAPTION FROM TOPICBAND WHERE SHOWNAME = @p0 ORDER BY BANDINDEX", objShowName)
                .AsEnumerable().Select(row => new GridBand { Index = (int)row.Field<long>("BANDINDEX"), Caption = row.Field<string>("CAPTION") }).ToList();

            var columns = new BandedGridColumnCollection();
            foreach (DataRow row in Database.Query("SELECT * FROM TOPICCOLUMN WHERE SHOWNAME = @p0 ORDER BY COLUMNINDEX", objShowName).Rows)
            {
                var fieldName = row.Field<string>("FIELDNAME");
                // Defaults: a null WIDTH gives 75, a null VISIBLE gives a visible column, and 0
                // hides it. A FIELDNAME missing from the data is typed as string. OwnerBand is
                // matched on BANDINDEX, so a null BANDINDEX (null never equals an int) or an index
                // with no band leaves the column without a band.
                columns.Add(new BandedGridColumn
                {
                    FieldName = fieldName,
                    Caption = row.Field<string>("CAPTION"),
                    Width = (int)(row.Field<long?>("WIDTH") ?? 75),
                    Visible = (row.Field<long?>("VISIBLE") ?? 1) != 0,
                    Tag = new ViewDataGrid.GridColumnProperty { FormatString = row.Field<string>("FORMATSTRING") },
                    ColumnType = data.Columns.Contains(fieldName) ? data.Columns[fieldName].DataType : typeof(string),
                    OwnerBand = bands.FirstOrDefault(b => b.Index == row.Field<long?>("BANDINDEX"))
                });
            }

            // The handler is copied to a local first, so a subscriber that leaves between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = LoadDataCompletedEvent;
            if (handler != null)
                handler(this, new LoadDataCompletedEventArgs(bands, columns, data));
        }
    }

    /// <summary>
    /// 主题数据加载完成：表格的区域、列与数据
    /// </summary>
    public class LoadDataCompletedEventArgs : EventArgs
    {
        public LoadDataCompletedEventArgs(IList<GridBand> bands, BandedGridColumnCollection columns, DataTable data)
        {
            Bands = bands;
            Columns = columns;
            Data = data;
        }

        public IList<GridBand> Bands { get; private set; }

        public BandedGridColumnCollection Columns { get; private set; }

        public DataTable Data { get; private set; }
    }
}

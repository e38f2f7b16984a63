// Stand-in, not DevExpress's code: the XtraGrid column and band types that the
// topic view (TopicData) builds and CellParser_GTS reads. DevExpress is a
// commercial library that no registry serves; called members only.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// ColumnType is settable here; in DevExpress it is read-only.
    /// </summary>
    public class GridColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public int Width { get; set; }

        public bool Visible { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// The type of the bound data field.
        /// </summary>
        public Type ColumnType { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : DevExpress.XtraGrid.Columns.GridColumn
    {
        public GridBand OwnerBand { get; set; }
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
    }

    public class GridBand
    {
        public string Caption { get; set; }

        public int Index { get; set; }
    }
}

/*
 * Declares a local, type-equivalent copy of Excel's Range COM interface, matched to the interop
 * library's type by its GUID and called late-bound through IDispatch. Reading, writing and
 * formatting cells all run through it: Cells, Columns, EntireColumn and get_Resize return further
 * Range objects, while Font, Interior and Borders hand back the formatting interfaces declared
 * beside it. Most values cross as VARIANTs, so callers box arguments and cast results, and
 * optional arguments may be left out.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(304)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Activate();
        /// <summary>
        /// Address is a parameterized property, exposed in C# as an indexer named Address. Every
        /// argument is optional; ReferenceStyle defaults to xlA1, so cell B3 with absolute row and
        /// column comes back as $B$3, while xlR1C1 gives R3C2.
        /// </summary>
        [IndexerName("Address")]
        string this[[In][MarshalAs(UnmanagedType.Struct)][Optional] object RowAbsolute, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ColumnAbsolute, [In][Optional][DefaultParameterValue(XlReferenceStyle.xlA1)] XlReferenceStyle ReferenceStyle, [In][MarshalAs(UnmanagedType.Struct)][Optional] object External, [In][MarshalAs(UnmanagedType.Struct)][Optional] object RelativeTo] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(236)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(237)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();
        /// <summary>
        /// Borders is read-only; edges are styled by setting LineStyle on the returned collection.
        /// </summary>
        Borders Borders
        {
            [DispId(435)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Cells returns a Range over all cells of this range, which callers then index by row and
        /// column through get_Item.
        /// </summary>
        Range Cells
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(238)][return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Column is the 1-based number of the range's first column, so a range starting at C5
        /// reports 3.
        /// </summary>
        int Column
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            [DispId(240)]
            get;
        }

        Range Columns
        {
            [DispId(241)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// ColumnWidth is read and written as a boxed number under dispatch ID 242.
        /// </summary>
        object ColumnWidth
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(242)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(242)]
            set;
        }

        /// <summary>
        /// Count is the number of cells, so A1:B3 reports 6.
        /// </summary>
        int Count
        {
            [DispId(118)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
        }

        /// <summary>
        /// get__Default is the COM default member, dispatch ID 0, reached when the range is used
        /// without naming a property; both indexes are optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)][return: MarshalAs(UnmanagedType.Struct)][SpecialName] object get__Default([MarshalAs(UnmanagedType.Struct)][In][Optional] object RowIndex, [MarshalAs(UnmanagedType.Struct)][In][Optional] object ColumnIndex);
        /// <summary>
        /// The value to store comes after both optional indexes.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SpecialName]
        void set__Default([MarshalAs(UnmanagedType.Struct)][In][Optional] object RowIndex, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ColumnIndex, [In][Optional][MarshalAs(UnmanagedType.Struct)] object value);
        /// <summary>
        /// EntireColumn widens the range to full worksheet columns, so B2:C4 becomes B:C.
        /// </summary>
        Range EntireColumn
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(246)]
            get;
        }

        /// <summary>
        /// Font returns the text formatting object for the range's cells.
        /// </summary>
        Font Font
        {
            [DispId(146)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Formula reads and writes A1-style formula text as a VARIANT; writing a string that
        /// starts with = makes Excel evaluate it.
        /// </summary>
        object Formula
        {
            [DispId(261)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(261)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        /// <summary>
        /// HorizontalAlignment takes an XlHAlign value boxed as a VARIANT, for example
        /// xlHAlignCenter, -4108.
        /// </summary>
        object HorizontalAlignment
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(136)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(136)]
            set;
        }

        /// <summary>
        /// Interior returns the fill formatting object for the range's cells.
        /// </summary>
        Interior Interior
        {
            [DispId(129)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// get_Item is the accessor of the indexed Item property; RowIndex is required, and Item(1,
        /// 1) is the top-left cell of this range, not of the sheet.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(170)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        object get_Item([MarshalAs(UnmanagedType.Struct)][In] object RowIndex, [Optional][MarshalAs(UnmanagedType.Struct)][In] object ColumnIndex);
        /// <summary>
        /// set_Item writes through the same dispatch ID 170, with the value after both indexes.
        /// </summary>
        [DispId(170)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SpecialName]
        void set_Item([In][MarshalAs(UnmanagedType.Struct)] object RowIndex, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ColumnIndex, [Optional][MarshalAs(UnmanagedType.Struct)][In] object value);

        /// <summary>
        /// Merge joins the range into one cell; passing true for Across merges each row separately
        /// instead.
        /// </summary>
        [DispId(564)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Merge([MarshalAs(UnmanagedType.Struct)][Optional][In] object Across);

        /// <summary>
        /// NumberFormatLocal reads and writes the number format code in the user's language rather
        /// than in English.
        /// </summary>
        object NumberFormatLocal
        {
            [DispId(1097)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(1097)]
            set;
        }

        /// <summary>
        /// get_Resize keeps the top-left cell and changes the size, so A1 resized to 2 rows and 3
        /// columns becomes A1:C2; an omitted size keeps that dimension.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(256), SpecialName][return: MarshalAs(UnmanagedType.Interface)] Range get_Resize([Optional][MarshalAs(UnmanagedType.Struct)][In] object RowSize, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ColumnSize);
        /// <summary>
        /// Row is the 1-based number of the range's first row, so a range starting at C5 reports 5.
        /// </summary>
        int Row
        {
            [DispId(257)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
        }

        /// <summary>
        /// Select makes this range the sheet's selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(235)][return: MarshalAs(UnmanagedType.Struct)] object Select();
        /// <summary>
        /// get_Value reads cell contents; the optional RangeValueDataType argument picks the type
        /// of the result, and leaving it out gives the plain values.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([MarshalAs(UnmanagedType.Struct)][In][Optional] object RangeValueDataType);
        /// <summary>
        /// set_Value writes cell contents, with the value last, after the optional type argument.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SpecialName]
        void set_Value([In][MarshalAs(UnmanagedType.Struct)][Optional] object RangeValueDataType, [Optional][In][MarshalAs(UnmanagedType.Struct)] object value);
        /// <summary>
        /// Value2 carries the same contents as Value without Currency and Date conversion, so a
        /// date comes back as its serial number, a double.
        /// </summary>
        object Value2
        {
            [DispId(1388)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(1388)]
            set;
        }

        /// <summary>
        /// WrapText switches line wrapping on or off for the range's cells, passed as a boxed
        /// boolean.
        /// </summary>
        object WrapText
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(276)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(276)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

    }
}

/*
 * Declares a local copy of Excel's Window interface, covering the split position and frozen panes
 * of a workbook window through IDispatch.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("00020893-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Window 
    {
        /// <summary>
        /// FreezePanes crosses as a VARIANT_BOOL, where true is -1 and false is 0; the marshaler
        /// converts it to and from a C# bool.
        /// </summary>
        bool FreezePanes
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            [DispId(650)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            [DispId(650)]
            set;
        }

        /// <summary>
        /// SplitColumn is the number of columns left of the split; set it before turning
        /// FreezePanes on to freeze that many columns.
        /// </summary>
        int SplitColumn
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            [DispId(658)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.I4)]
            [param: In]
            [DispId(658)]
            set;
        }

        /// <summary>
        /// SplitRow counts rows above the split, so setting it to 1 and then FreezePanes to true
        /// keeps the first row in view while scrolling.
        /// </summary>
        int SplitRow
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            [DispId(660)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(660)]
            [param: In]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }

    }
}

/*
 * Declares a local copy of Excel's Interior interface, exposing a cell fill's palette color index
 * late-bound through IDispatch.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("00020870-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Interior
    {
        /// <summary>
        /// Shares dispatch ID 97 with Font.ColorIndex; IDs are resolved per interface, so the two
        /// do not clash.
        /// </summary>
        object ColorIndex
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(97)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(97)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
    }
}

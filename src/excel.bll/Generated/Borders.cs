/*
 * Declares a local, type-equivalent copy of Excel's Borders COM interface, found by its GUID and
 * called late-bound through IDispatch dispatch IDs.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [DefaultMember("_Default")]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders : IEnumerable
    {
        /// <summary>
        /// LineStyle crosses as a VARIANT, so callers pass a boxed value; get and put share
        /// dispatch ID 119 and differ only in the invoke kind.
        /// </summary>
        object LineStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(119)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(119)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

    }
}

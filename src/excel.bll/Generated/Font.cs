/*
 * Declares a local, type-equivalent copy of Excel's Font COM interface with four VARIANT-typed
 * properties. Calls go through IDispatch, so each property's dispatch ID, not its position in the
 * interface, is what must agree with Excel.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier]
    [Guid("0002084D-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Font 
    {
        /// <summary>
        /// ColorIndex takes an index into the workbook palette as a boxed value; both get and put
        /// use dispatch ID 97.
        /// </summary>
        object ColorIndex
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(97)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(97)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Name is the font face name, boxed as a VARIANT in both directions.
        /// </summary>
        object Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(110)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(110)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Size is the font size in points, boxed as a VARIANT on read and write.
        /// </summary>
        object Size
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(104)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(104)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Underline is boxed as a VARIANT; changing dispatch ID 106 would send calls to a
        /// different Excel property.
        /// </summary>
        object Underline
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(106)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(106)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

    }
}

/*
 * Declares a local copy of Excel's MultiThreadedCalculation interface, reached late-bound by its
 * GUID and dispatch ID.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("000244B1-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface MultiThreadedCalculation
    {
        /// <summary>
        /// ThreadCount is marshaled as a 32-bit integer rather than a VARIANT, so both get and put
        /// carry a plain int under dispatch ID 2767.
        /// </summary>
        int ThreadCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(2767)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(2767)]
            [param: MarshalAs(UnmanagedType.I4)]
            [param: In]
            set;
        }

    }
}

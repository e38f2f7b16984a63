/*
 * Declares a local copy of Excel's RTD interface for reading and setting the real-time data
 * throttle interval through IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("0002446E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface RTD
    {
        /// <summary>
        /// ThrottleInterval is a 32-bit integer in milliseconds; get and put share dispatch ID
        /// 2240.
        /// </summary>
        int ThrottleInterval
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.I4)]
            [DispId(2240)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(2240)]
            [param: MarshalAs(UnmanagedType.I4)]
            [param: In]
            set;
        }

    }
}

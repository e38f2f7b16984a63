/*
 * Declares the handler type for Excel's application-level SheetChange event, matched to the
 * interop library's type by its scope GUID and full name.
 */
using System;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
    #pragma warning disable 1591

    /// <summary>
    /// Sh arrives as a late-bound IDispatch object; Target is the range whose cells changed.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetChangeEventHandler")]
    public delegate void AppEvents_SheetChangeEventHandler([MarshalAs(UnmanagedType.IDispatch), In] object Sh, [MarshalAs(UnmanagedType.Interface), In] Range Target);
}

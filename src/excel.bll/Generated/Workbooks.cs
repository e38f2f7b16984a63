/*
 * Declares a local copy of Excel's Workbooks collection interface, used to create workbooks.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [Guid("000208DB-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Add creates a workbook from an optional template; LCIDConversion(1) makes the runtime
        /// pass the current culture's locale ID as the unmanaged argument after Template.
        /// </summary>
        [DispId(181)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([MarshalAs(UnmanagedType.Struct)][Optional][In] object Template);
    }
}

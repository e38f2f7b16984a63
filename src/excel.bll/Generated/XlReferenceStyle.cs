/*
 * Declares the two cell reference styles Excel accepts, used by the Range Address indexer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlReferenceStyle")]
    public enum XlReferenceStyle
    {
        /// <summary>
        /// xlA1 is the default the Address indexer uses when no style is given.
        /// </summary>
        xlA1 = 1,
        xlR1C1 = -4150,
    }
}

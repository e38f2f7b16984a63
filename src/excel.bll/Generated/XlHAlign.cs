/*
 * Declares Excel's horizontal alignment constants, passed boxed to Range.HorizontalAlignment.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlHAlign")]
    public enum XlHAlign
    {
        /// <summary>
        /// Most values are negative; Excel matches the exact numbers, so none may be renumbered.
        /// </summary>
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
    }
}

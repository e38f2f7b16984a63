/*
 * Declares Excel's calculation-mode constants; their values must stay exactly as Excel defines
 * them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlCalculation")]
    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        /// <summary>
        /// Semiautomatic recalculates everything except data tables.
        /// </summary>
        xlCalculationSemiautomatic = 2,
    }
}

/*
 * Checks the FinancialFunctions lookups over the sample data: the list, lookup by id, lookup by
 * name regardless of case, and the category and function DataTables.
 */
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.FinancialToolbox;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class FinancialFunctionTests
    {
        public FinancialFunctionTests()
        {
            var started = TestHost.Excel;
        }

        [Fact]
        public void LibraryCallsReadTheFunctionsAndCategories()
        {
            Assert.Contains("FIN_PV", FinancialFunctions.LoadFunctions().Select(f => f.FuncName));
            Assert.Equal("现值", FinancialFunctions.GetFunctionById(1).FuncDesc);
            Assert.Equal(1, FinancialFunctions.GetFunctionByName("fin_pv").Id);
            Assert.Null(FinancialFunctions.GetFunctionByName("NOPE"));

            var categories = FinancialFunctions.GetFinaFuncCategoryList();
            // The category table has these four columns and two rows in the sample data.
            Assert.Equal(new[] { "CATEGORYCODE", "CATEGORYNAME", "FUNCNAME", "FUNCABSTRACT" }, categories.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, categories.Rows.Count);

            // The full function table has one row per loaded function.
            Assert.Equal(FinancialFunctions.LoadFunctions().Count, FinancialFunctions.GetFinaFuncList().Rows.Count);
            Assert.Equal("FIN_PV", FinancialFunctions.GetFinaFuncListByCategoryCode(1).Rows[0]["FUNCNAME"]);
            // A category without functions gives an empty table rather than null.
            Assert.Equal(0, FinancialFunctions.GetFinaFuncListByCategoryCode(2).Rows.Count);
        }
    }
}

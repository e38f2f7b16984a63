/*
 * Reads the financial function library from PAD_FINAFUNCTION and its categories from
 * PAD_FINAFUNCCATEGORY. GetList, GetById and GetByName map rows to PAD_FinaFunction objects
 * through ToFunctions, while the GetFinaFunc methods hand back the raw DataTable. Every function
 * query shares the SelectFunctions column list, so ToFunctions can read the same columns whatever
 * the filter.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brivovo.DataTool.Entity.FunctionLib;

namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 金融函数库
    /// </summary>
    public static class FunctionsData
    {
        private const string SelectFunctions = "SELECT ID, FUNCNAME, FUNCDESC, FUNCPARA, CATEGORYCODE FROM PAD_FINAFUNCTION";

        public static IList<PAD_FinaFunction> GetList()
        {
            return ToFunctions(Database.Query(SelectFunctions + " ORDER BY ID"));
        }

        public static PAD_FinaFunction GetById(long id)
        {
            // No row gives null through FirstOrDefault.
            return ToFunctions(Database.Query(SelectFunctions + " WHERE ID = @p0", id)).FirstOrDefault();
        }

        public static PAD_FinaFunction GetByName(string name)
        {
            // The name is matched regardless of letter case, and if several rows match, the first
            // row returned wins.
            return ToFunctions(Database.Query(SelectFunctions + " WHERE FUNCNAME = @p0 COLLATE NOCASE", name)).FirstOrDefault();
        }

        public static DataTable GetFinaFuncCategoryList()
        {
            return Database.Query("SELECT CATEGORYCODE, CATEGORYNAME FROM PAD_FINAFUNCCATEGORY ORDER BY CATEGORYCODE");
        }

        public static DataTable GetFinaFuncList()
        {
            return Database.Query(SelectFunctions + " ORDER BY ID");
        }

        public static DataTable GetFinaFuncListByCategoryCode(int categoryCode)
        {
            return Database.Query(SelectFunctions + " WHERE CATEGORYCODE = @p0 ORDER BY ID", categoryCode);
        }

        private static IList<PAD_FinaFunction> ToFunctions(DataTable table)
        {
            // ID and CATEGORYCODE must come back as non-null 64-bit integers, or Field<long>
            // throws; CATEGORYCODE is then narrowed to int.
            return table.AsEnumerable().Select(row => new PAD_FinaFunction
            {
                Id = row.Field<long>("ID"),
                FuncName = row.Field<string>("FUNCNAME"),
                FuncDesc = row.Field<string>("FUNCDESC"),
                FuncPara = row.Field<string>("FUNCPARA"),
                CategoryCode = (int)row.Field<long>("CATEGORYCODE")
            }).ToList();
        }
    }
}

/*
 * FinancialFunctions forwards lookups of financial functions and their categories to
 * FunctionsData. GetFinaFuncCategoryList also appends FUNCNAME and FUNCABSTRACT columns to the
 * returned category table; they are string columns with no value in any existing row, and adding
 * them throws if the table already has a column of either name.
 */
using System.Collections.Generic;
using Brivovo.DataTool.Entity.FunctionLib;
using Brivovo.Renmevio.Office.Data;
using System.Data;


namespace Brivovo.Renmevio.Excel.BLL.FinancialToolbox
{
    public static class FinancialFunctions
    {
        public static IList<PAD_FinaFunction> LoadFunctions()
        {
            return FunctionsData.GetList();
        }

        public static PAD_FinaFunction GetFunctionById(long Id)
        {
            return FunctionsData.GetById(Id);
        }

        public static PAD_FinaFunction GetFunctionByName(string Name)
        {
            return FunctionsData.GetByName(Name);
        }

        public static DataTable GetFinaFuncCategoryList()
        {
            DataTable dt = FunctionsData.GetFinaFuncCategoryList();
            dt.Columns.Add("FUNCNAME");
            dt.Columns.Add("FUNCABSTRACT");
            return dt;
        }
        /// <summary>
        /// 获取金融函数列表
        /// </summary>
        public static DataTable GetFinaFuncList()
        {
            return FunctionsData.GetFinaFuncList();
        }
        /// <summary>
        /// 根据类型编码获取金融函数
        /// </summary>
        public static DataTable GetFinaFuncListByCategoryCode(int CategoryCode)
        {
            return FunctionsData.GetFinaFuncListByCategoryCode(CategoryCode);
        }
    }
}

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
            IList<PAD_FinaFunction> finaFunctionslist = FunctionsData.GetList();
            return finaFunctionslist;
        }

        public static PAD_FinaFunction GetFunctionById(long Id)
        {
            PAD_FinaFunction finaFunction = FunctionsData.GetById(Id);
            return finaFunction;
        }

        public static PAD_FinaFunction GetFunctionByName(string Name)
        {
            PAD_FinaFunction finaFunction = FunctionsData.GetByName(Name);
            return finaFunction;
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
            DataTable dt = FunctionsData.GetFinaFuncList();
            return dt;
        }
        /// <summary>
        /// 根据类型编码获取金融函数
        /// </summary>
        public static DataTable GetFinaFuncListByCategoryCode(int CategoryCode)
        {
            DataTable dt = FunctionsData.GetFinaFuncListByCategoryCode(CategoryCode);
            return dt;
        }
    }
}

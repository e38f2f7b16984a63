/*
 * Shared steps for turning a parsed helper function into the text of its target function. The
 * function text is parsed first. BuildFullFunction then copies argument names and values into each
 * target parameter that draws on a range of arguments. A subclass's GenerateTargetFunction writes
 * the final text from that filled object.
 */
using System;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Excel.BLL.Functions.Parser;


namespace Brivovo.Renmevio.Excel.BLL.Functions.Convertor
{
    /// <summary>
    /// 公式格式转换除基础类
    /// </summary>
    public abstract class ConvertorBase
    {
        #region BuildFullFunction
        /// <summary>
        /// 根据辅助函数名,构建帮助完整函数
        /// </summary>
        /// <param name="functionString">函数字符串:SW1(..)</param>
        /// <param name="category">函数类别</param>
        /// <returns></returns>
        public FFMappingFunction BuildFullFunction(string functionString, string category)
        {
            // Uses the C#-style parser, while the string overload of GenerateTargetFunction uses
            // the Excel-style one.
            FFMappingFunction function = Singleton<ParserFactory>.Instance.Create(Office.Core.Utils.Excel.FunctionType.CSharp.ToString()).Parse(
                functionString, category);

            return BuildFullFunction(function);
        }

        /// <summary>
        /// 根据辅助函数对象,构建帮助完整函数
        /// </summary>
        /// <param name="function">辅助函数</param>
        /// <returns></returns>
        public FFMappingFunction BuildFullFunction(FFMappingFunction function)
        {
                // A null function, or one with no target parameters, is returned unchanged.
                if (function != null && function.TargetFunction != null && function.TargetFunction.TargetParameters != null)
                {
                    foreach (FFMappingFunctionTargetFunctionTargetParameter par in function.TargetFunction.TargetParameters)
                    {
                        if (!string.IsNullOrEmpty(par.SubRelatedParameters))
                        {
                            // SubRelatedParameters holds "start" or "start,length". Length
                            // defaults to 1, and -1 means up to the last argument. "1,-1" with
                            // arguments a,b,c,d sets Name to "b,c,d", and Value is joined the same
                            // way.
                            string[] pars = par.SubRelatedParameters.Split(',');
                            int start = Convert.ToInt32(pars[0]);
                            int length = pars.Length >= 2 ? Convert.ToInt32(pars[1]) : 1;
                            if (length == -1) length = function.Parameters.Length - start;
                            for (int i = start; i < start + length; i++)
                            {
                                // The first index overwrites rather than appends, so running this
                                // again rebuilds the same text. Target parameters are changed in
                                // place.
                                par.Name = i == start ? function.Parameters[i].Name : par.Name + "," + function.Parameters[i].Name;
                                par.Value = i == start ? function.Parameters[i].Value : par.Value + "," + function.Parameters[i].Value;
                            }
                        }
                    }
                }
                return function;
        }
        #endregion

        #region GenerateTargetFunction

        /// <summary>
        /// 根据辅助函数对象,构建成转换后的函数形式
        /// </summary>
        /// <param name="function">辅助函数</param>
        /// <returns></returns>
        public abstract string GenerateTargetFunction(FFMappingFunction fullfunction);

        /// <summary>
        /// 根据辅助函数名字符串,构建成转换后的函数形式
        /// </summary>
        /// <param name="functionString">辅助函数字符串</param>
        /// <param name="category">函数类别</param>
        /// <returns></returns>
        public virtual string GenerateTargetFunction(string functionString, string category)
        {
            // Parses, fills the range-based target parameters, then hands off to the subclass's
            // overload.
            FFMappingFunction function = Singleton<ParserFactory>.Instance.Create(Office.Core.Utils.Excel.FunctionType.Excel.ToString()).Parse(functionString, category);
            return this.GenerateTargetFunction(this.BuildFullFunction(function));
        }

        #endregion
    }
}

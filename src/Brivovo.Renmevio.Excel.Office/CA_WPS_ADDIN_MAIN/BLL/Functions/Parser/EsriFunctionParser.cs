/*
 * Turns formula text such as "=Name(a,b)" into the function registered under that name for the
 * given category. It creates one parameter per comma-separated argument and stores each argument's
 * text as that parameter's Value. Null or empty text, text that does not fit the pattern, or a
 * name with no registered function gives null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 解析 esri 地图函数
    /// </summary>
    public class EsriFunctionParser : ParserBase
    {
        public override FFMappingFunction Parse(string functionString, string category)
        {
            if (string.IsNullOrEmpty(functionString))
            {
                return null;
            }
            FFMappingFunction func = null;

            // The argument group is greedy and runs to the last ")" in the text, so "=F(a,(b))"
            // gives name F and argument text "a,(b)".
            string regexString = @"^=?(?<name>[a-zA-Z_][^\s(]*)\((?<paramstring>.*)\)$";

            var match = Regex.Match(functionString, regexString, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (match.Success)
            {
                var funcName = match.Groups["name"].Value;
              
                func = FFMappingOperator.GetInstance(category).GetFunction(funcName, category);

                if (func != null)
                {
                    func.Parameters = func.Parameters ?? new FFMappingFunctionParameter[0];

                    var paramsValue = match.Groups["paramstring"].Value;
                    var paramsList = ParseParametersToList(paramsValue);

                    // A count mismatch replaces the array and drops any stored parameter details;
                    // with equal counts only each Value is overwritten.
                    if (func.Parameters.Length != paramsList.Count)
                    {
                        func.Parameters = new FFMappingFunctionParameter[paramsList.Count];
                    }

                    for (int j = 0; j < paramsList.Count; j++)
                    {
                        if (func.Parameters[j] == null)
                        {
                            func.Parameters[j] = new FFMappingFunctionParameter();
                        }

                        func.Parameters[j].Value = paramsList[j];
                    }
                }
            }

            return func;
        }
    }
}

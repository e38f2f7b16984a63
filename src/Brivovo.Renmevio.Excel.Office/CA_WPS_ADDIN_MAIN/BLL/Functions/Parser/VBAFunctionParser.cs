/*
 * Reads a VBA function header and builds a function description whose parameters carry each
 * argument's name and a mapped basic type instead of a value. A name unknown to the category still
 * yields a new function with that name and category, so only text that fails the header pattern
 * returns null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    public class VBAFunctionParser : ParserBase
    {
        public override FFMappingFunction Parse(string functionString, string category)
        {
            FFMappingFunction func = null;

            // Expects text such as "Function Foo(a As Integer, Optional b As String) As Double".
            // The return type needs two or more characters and must end the text, and null input
            // makes Regex.Match throw.
            string regexString = @"^Function (?<name>[a-zA-Z_][^\s(]*)\((?<paramstring>.*)\) As (?<type>[a-zA-Z_]\S+)$";

            var match = Regex.Match(functionString, regexString, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (match.Success)
            {
                var funcName = match.Groups["name"].Value;

                func = FFMappingOperator.GetInstance(category).GetFunction(funcName, category);

                if (func == null)
                {
                    func = new FFMappingFunction
                    {
                        Parameters = new FFMappingFunctionParameter[0],
                        TargetFunction = new FFMappingFunctionTargetFunction(),
                        Name = funcName,
                        Category = category                        
                    };
                }

                var paramsValue = match.Groups["paramstring"].Value;
                var paramsList = ParseParametersToList(paramsValue);

                // A count mismatch replaces the array and discards stored parameter entries;
                // otherwise the existing entries are reused.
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

                    // "Optional b As String" becomes ["b", "String"]; text without exactly one "
                    // As ", such as "x", leaves that parameter's Name and Type untouched.
                    var temps = paramsList[j].Replace("Optional ", string.Empty).Trim().Split(new string[] { " As " }, StringSplitOptions.None);

                    if (temps.Length == 2)
                    {
                        func.Parameters[j].Name = temps[0].Trim();

                        func.Parameters[j].Type = ConvertToBasicType(temps[1].Trim());
                    }
                }
            }

            return func;
        }

        /// <summary>
        /// 将vba类型转基础类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string ConvertToBasicType(string type)
        {
            // Matching is by substring in this order, so "Integer()" maps to "int" and a default
            // like "String = 1" to "string"; unmatched types such as Long become "object".
            if (type.IndexOf("Variant", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "object";
            }
            else if (type.IndexOf("Integer", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "int";
            }
            else if (type.IndexOf("Double", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "double";
            }
            else if (type.IndexOf("String", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "string";
            }
            else if (type.IndexOf("Range", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "object";
            }
            else
            {
                type = "object";
            }
            return type;
        }
    }
}

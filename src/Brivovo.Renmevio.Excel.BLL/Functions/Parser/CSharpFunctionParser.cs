/*
 * Turns text of the form NAME(arg, arg) into an FFMappingFunction. A regex separates the name from
 * the argument text. The mapping configured for that name and category is reused, or a bare one is
 * made. The base class's splitter then fills one parameter per argument.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// C#风格函数解析器
    /// </summary>
    public class CSharpFunctionParser : ParserBase
    {
        #region 静态解析方法

        /// <summary>
        /// 解析函数参数
        /// </summary>
        /// <param name="keyValueString">函数参数字符串</param>
        /// <returns>函数名与函数参数的匹配结果</returns>
        public override FFMappingFunction Parse(string functionString, string category)
        {
                    // Stays null when the text is not in name(...) form, and is returned as null.
                    FFMappingFunction result = null;

                    // The name starts with a letter or underscore and runs to the first space or
                    // '('. The argument part is greedy and must end at the final ')', and
                    // Singleline lets it span lines. "SW1(a, f(b))" gives name SW1 and paramstring
                    // "a, f(b)".
                    var matchRegex = System.Text.RegularExpressions.Regex.Match(functionString,
                                                                            @"^(?<name>[a-zA-Z_][^\s(]*)\((?<paramstring>.*)\)$",
                                                                            System.Text.RegularExpressions.RegexOptions.
                                                                                IgnoreCase |
                                                                            RegexOptions.Singleline);
                    if (matchRegex.Success)
                    {
                        // Keeps the registered mapping's targets and SQL types; an unknown name
                        // gets a function with no parameters.
                        result = FFMappingOperator.GetInstance(category).GetFunction(matchRegex.Groups["name"].Value,
                                                                    category) ?? new FFMappingFunction
                                                                    {
                                                                        Name = matchRegex.Groups["name"].Value,
                                                                        Category = category,
                                                                        Parameters = new FFMappingFunctionParameter[0]
                                                                    };

                        // 函数参数部分
                        List<string> parameters = ParseParametersToList(matchRegex.Groups["paramstring"].Value);
                        // 重置初始函数参数
                        if (result.Parameters.Length != parameters.Count)
                        {
                            // When the count differs, the configured parameter objects are
                            // replaced by empty ones, so their metadata survives only on an exact
                            // count match. "F()" splits into zero items, so it ends with zero
                            // parameters.
                            result.Parameters = new FFMappingFunctionParameter[parameters.Count];
                        }

                        for (int index = 0; index < parameters.Count; index++)
                        {
                            // 参数对象未初始化则初始化
                            if (result.Parameters[index] == null)
                                result.Parameters[index] = new FFMappingFunctionParameter();
                            // The raw argument text, quotes included, goes into Name, not Value.
                            result.Parameters[index].Name = parameters[index];
                        }
                    }

                    return result;
        }

        #endregion
    }
}

/*
 * Splits a function's argument text into trimmed items at commas that lie outside double quotes
 * and outside braces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 基础公式解析基类
    /// </summary>
    public abstract partial class ParserBase
    {
        /// <summary>
        /// 按逗号拆分并准化函数参数列表
        /// </summary>
        /// <param name="parameters">函数参数</param>
        /// <returns>参数列表</returns>
        public static List<string> ParseParametersToList(IEnumerable<char> parameters)
        {
            char[] array = parameters.ToArray();
            List<string> result = new List<string>();

            // A comma splits only after an even number of double quotes, that is, outside a quoted
            // string.
            int doublequotes = 0;//判断是否在双引号内部
            int iPos = 0;
            StringBuilder resultBuilder = new StringBuilder();
            // Set by '{' and cleared by any '}', so braces are not counted for nesting.
            bool sqlparameterExists = false; // 判断参数对象是否完整存在
            foreach (char currentChar in array)
            {
                iPos = iPos + 1;

                if (currentChar.CompareTo('\"') == 0)
                {
                    doublequotes = doublequotes + 1;
                }

                if (currentChar.CompareTo('{') == 0)
                    sqlparameterExists = true;
                if (currentChar.CompareTo('}') == 0)
                    sqlparameterExists = false;

                // Splits at a free comma or at the last character. "\"a,b\", {x,y}, c" yields
                // "\"a,b\"", "{x,y}" and "c", with quotes and braces kept.
                if ((currentChar.CompareTo(',') == 0 && (doublequotes % 2 == 0) && !sqlparameterExists)
                    || (iPos.CompareTo(array.Length) == 0))
                {
                    // The last character is always kept, even a comma, so "a," gives the single
                    // item "a,". Empty input gives an empty list.
                    if (iPos.CompareTo(array.Length) == 0)
                    {
                        resultBuilder.Append(currentChar);
                    }
                    result.Add(resultBuilder.ToString().Trim());
                    resultBuilder.Clear();
                }
                else
                {

                    resultBuilder.Append(currentChar);

                }
            }
            return result;
        }
    }
}

/*
 * Provides the shared parsing helpers behind the function parsers. Derived parsers either split
 * argument text with the quote-aware ParseParametersToList, or call ParseToEntity. ParseToEntity
 * finds the function name, looks it up by category, strips the outer parentheses and builds typed
 * parameters with ParseText. ParseText in turn uses GetParenthesis to capture a nested call such
 * as "Ab(x)" as one Function parameter, receiving it as a FunctionParameterParseResult.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 函数解析基类
    /// </summary>
    public abstract partial class ParserBase
    {
        /// <summary>
        /// 解析函数.
        /// 比如函数为：ExcelSQL(DataSource,26,May-08)
        /// 需要将函数解析为
        /// </summary>
        /// <param name="functionString">解析函数.
        /// 比如函数为：ExcelSQL(DataSource,26,May-08)
        /// 需要将函数解析为</param>
        /// <param name="category">类别（能源、钢铁等）</param>
        /// <returns></returns>
        public abstract FFMappingFunction Parse(string functionString, string category);

        /// <summary>
        /// Cuts one character from each end when the text starts and ends with the markers and both
        /// marker counts are equal and non-zero, so the markers must be single characters. For
        /// example "(a,F(b))" becomes "a,F(b)", while "(a" comes back unchanged.
        /// </summary>
        protected string ParseRemoveTrailingParenthesis(string text, string leftParenthesisString, string rightParenthesisString)
        {
            var count = CountParenthesis(text, leftParenthesisString, rightParenthesisString);
            if ((count >= 1))
            {
                if ((text.StartsWith(leftParenthesisString) && text.EndsWith(rightParenthesisString)))
                {
                    text = text.Substring(1, (text.Length - 2));
                }
            }

            return text;
        }

        /// <summary>
        /// 计算某个字符在某作用范围内出现的次数
        /// </summary>
        /// <param name="text"></param>
        /// <param name="leftParenthesisString"></param>
        /// <param name="rightParenthesisString"></param>
        /// <returns></returns>
        protected int CountParenthesis(string text, string leftParenthesisString, string rightParenthesisString)
        {
            // Occurrences are counted by how much the text shrinks when the marker is removed;
            // "(a,(b))" has 2 of each and returns 2, while "((a)" returns 0 because the counts
            // differ.
            var left = (text.Length - text.Replace(leftParenthesisString, "").Length);

            var right = (text.Length - text.Replace(rightParenthesisString, "").Length);

            if ((left == right)) return left;

            return 0;
        }

        #region 解析函数. 改为 FFMappingFunction entity

        /// <summary>
        /// Regex-based variant that also stamps Name and Category on the looked-up function; its
        /// name pattern [a-zA-Z_]\S+ needs at least two characters.
        /// </summary>
        protected FFMappingFunction ParseToEntity0(string functionString, string category)
        {
            string regexString = @"^=?(?<name>[a-zA-Z_]\S+)\((?<paramstring>.*)\)$";

            var match = Regex.Match(functionString, regexString, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (match.Success)
            {
                var funcName = match.Groups["name"].Value;

                var func = FFMappingOperator.GetInstance(category).GetFunction(funcName, category);

                func.Name = funcName;
                func.Category = category;

                func.Parameters = func.Parameters ?? new FFMappingFunctionParameter[0];

                var paramsValue = match.Groups["paramstring"].Value;
                var paramsList = ParseParametersToList(paramsValue);

                if (func.Parameters.Length != paramsList.Count)
                {
                    func.Parameters = new FFMappingFunctionParameter[paramsList.Count];
                }

                for (var j = 0; j < paramsList.Count; j++)
                {
                    if (func.Parameters[j] == null)
                    {
                        func.Parameters[j] = new FFMappingFunctionParameter();
                    }

                    func.Parameters[j].Value = paramsList[j];
                }
                return func;
            }
            return null;
        }

        protected FFMappingFunction ParseToEntity(string functionString, string category)
        {
            // Only the name and its "(" are matched here; Regex.Match throws on null text, so
            // callers must pass a string.
            string regexString = @"^=?(?<name>[a-zA-Z_][^\s(]*)\(";

            var match = Regex.Match(functionString, regexString, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (match.Success)
            {
                var funcName = match.Groups["name"].Value;

                var func = FFMappingOperator.GetInstance(category).GetFunction(funcName, category);
                if (func == null)
                {
                    return null;
                }

                // Because the match is anchored at the start, match.Length - 1 is the index of
                // "(": "=F(a,b)" matches "=F(" of length 3, so text becomes "(a,b)" and, after the
                // next step, "a,b".
                var text = functionString.Substring(match.Length - 1);
                text = this.ParseRemoveTrailingParenthesis(text, "(", ")");

                var paramText = this.ParseText(text);
                // The parameter array is replaced outright, so names or types stored on the
                // registered function's parameters are not kept.
                func.Parameters = paramText;

                func.Name = funcName;
                func.Category = category;
                return func;
            }

            return null;
        }

        /// <summary>
        /// 将文本函数进行分割，将参数列表和函数名分开
        /// </summary>
        /// <param name="text">需加工处理的函数文本(e.g.: "=GUSStockList(2,"工业生产率",TRUE)")</param>
        /// <returns></returns>
        protected FFMappingFunctionParameter[] ParseText(string text)
        {
            var left = CountParenthesis(text, "(", ")");
            var right = CountParenthesis(text, ")", "(");
            if (left != right)
                return new FFMappingFunctionParameter[0];

            // A single pass builds itemText. Commas end a Variable item, and two letters in a row
            // trigger GetParenthesis, which captures a whole call like "Ab(x)" as one Function
            // item.
            const char splitChar = ',';
            // char.MinValue marks "no previous character", both at the start and right after a
            // captured call.
            char prev = char.MinValue; // 记录上一个字符
            string itemText = string.Empty; // 每个子项文本
            var items = new List<FFMappingFunctionParameter>();
            for (var i = 0; i < text.Length; i++)
            {
                char chrTemp = text[i]; // 当前解析字符
                if (prev != char.MinValue)
                {
                    // 只记录闭合函数
                    if (char.IsLetter(chrTemp) && char.IsLetter(prev))
                    {
                        // The scan restarts one character back so GetParenthesis sees the whole
                        // name. If no call follows, startIndex is left as it was, count becomes -1
                        // and the letters are kept as plain text.
                        int startIndex = i - 1;
                        var itemObj = this.GetParenthesis(text, ref startIndex, '(', ')');
                        int count = startIndex - i;
                        if (count > 0)
                        {
                            // The first character of the capture is already in itemText, hence
                            // Substring(1).
                            itemText += itemObj.ItemText.Substring(1);
                            // i lands on the index just past the closing ")" and the loop's i++
                            // then skips that character, normally the comma after the call:
                            // "Ab(x),2" yields Function "Ab(x)" and Variable "2".
                            i = i + count;

                            items.Add(new FFMappingFunctionParameter { ItemType = itemObj.ItemType, Value = itemText });
                            prev = char.MinValue;
                            itemText = string.Empty;
                            continue;
                        }
                    }
                }

                // 以空参数之前构成一个函数参数
                if (chrTemp == splitChar && string.IsNullOrEmpty(itemText))
                {
                    // A comma with nothing collected adds no item, so leading or repeated commas
                    // produce no empty parameters: "a,,b" gives a and b.
                    prev = chrTemp;
                    continue;
                }

                // 如果是函数参数分割符且文本内容为空时，不截取当前参数，继续获取后面的部分
                if (chrTemp == splitChar && string.IsNullOrEmpty(itemText) == false)
                {
                    // 添加参数项
                    items.Add(new FFMappingFunctionParameter { ItemType = EnumFunctionParameterItemType.Variable, Value = itemText.Trim() });
                    itemText = string.Empty;
                    continue;
                }

                // Reduced, this keeps a character unless it is a non-letter directly after a kept
                // ")"; "F(1)x" keeps every character, but "F(1)2" drops the 2.
                if ((char.IsLetter(chrTemp) && prev == '(' || prev == splitChar) || (char.IsLetter(chrTemp) && char.IsLetter(prev))
                    || char.IsLetter(chrTemp) || prev != ')' )
                {
                    itemText += chrTemp;
                    prev = chrTemp;
                }
            }

            // Whatever follows the last comma becomes the final Variable item, trimmed.
            if (string.IsNullOrEmpty(itemText) == false)
            {
                items.Add(new FFMappingFunctionParameter { ItemType = EnumFunctionParameterItemType.Variable, Value = itemText.Trim() });
                prev = char.MinValue;
                itemText = string.Empty;
            }

            return items.ToArray();
        }

        /// <summary>
        /// 函数参数的类型
        /// </summary>
        public enum EnumFunctionParameterItemType
        {
            /// <summary>
            /// 字符串
            /// </summary>
            String,

            /// <summary>
            /// 变量
            /// </summary>
            Variable,

            /// <summary>
            /// 函数
            /// </summary>
            Function
        }

        /// <summary>
        /// 得到函数参数范围
        /// </summary>
        protected FunctionParameterParseResult GetParenthesis(string text, ref int startIndex, char startChar, char endChar)
        {
            // Returns null and leaves startIndex unchanged in three cases: the start is past the
            // end, a character other than a letter or startChar comes before the opening bracket
            // (so digits or "_" in a name fail), or no closing endChar follows. On success
            // startIndex points just past the closing character.
            if (startIndex > (text.Length - 1))
                return null;

            var itemText = string.Empty;
            var ss = new Stack<char>();
            var itemType = EnumFunctionParameterItemType.Variable; // 初始值为变量
            FunctionParameterParseResult result = null;
            for (var i = startIndex; i < text.Length; i++)
            {
                var chrTemp = text[i];
                if (ss.Count == 0)
                {
                    if (chrTemp == startChar)
                    {
                        // Letters before the bracket make the capture a Function; a bracket with
                        // nothing before it is typed String.
                        itemType = itemText.Length > 0 ? EnumFunctionParameterItemType.Function : EnumFunctionParameterItemType.String;
                        ss.Push(chrTemp);
                        itemText += chrTemp;
                        continue;
                    }

                    if (char.IsLetter(chrTemp))
                    {
                        itemText += chrTemp;
                        itemType = EnumFunctionParameterItemType.Variable;
                        continue;
                    }

                    // 名称之后不是括号：不是函数
                    return null;
                }

                if (itemType == EnumFunctionParameterItemType.Variable && chrTemp == '(')
                {
                    itemType = EnumFunctionParameterItemType.Function;
                    continue;
                }

                // The capture ends at the first endChar after the opening one; that character is
                // appended before the result is returned.
                if (ss.Count > 0 && chrTemp == endChar)
                {
                    ss.Pop();
                    if (ss.Count == 0)
                    {
                        itemText += chrTemp;
                        startIndex = i + 1;
                        result = new FunctionParameterParseResult(itemText, itemType); break;
                    }
                }

                itemText += chrTemp;
            }

            return result;
        }

        /// <summary>
        /// 得到函数参数范围
        /// </summary>
        protected FunctionParameterParseResult GetParenthesis0(string text, ref int startIndex, char startChar, char endChar)
        {
            // Variant of GetParenthesis with three differences: the opening character is not added
            // to the captured text, and non-letters before it are collected instead of rejected.
            // Also, when the character at the original startIndex is ")", the closing character is
            // left out and startIndex is set on it rather than past it.
            if (startIndex > (text.Length - 1))
                return null;

            var itemText = string.Empty;
            var ss = new Stack<char>();
            var itemType = EnumFunctionParameterItemType.Variable;  // 初始值为变量
            FunctionParameterParseResult result = null;
            for (var i = startIndex; i < text.Length; i++)
            {
                var chrTemp = text[i];
                if (ss.Count == 0)
                {
                    if (chrTemp == startChar)
                    {
                        itemType = EnumFunctionParameterItemType.String;
                        ss.Push(chrTemp);
                        continue;
                    }
                    else if (char.IsLetter(chrTemp))
                    {
                        itemText += chrTemp;
                        itemType = EnumFunctionParameterItemType.Variable;
                        continue;
                    }
                }

                if (itemType == EnumFunctionParameterItemType.Variable && chrTemp == '(')
                {
                    itemType = EnumFunctionParameterItemType.Function;
                    continue;
                }

                if ((ss.Count > 0) && (chrTemp == endChar))  // 退出时的处理
                {
                    ss.Pop();
                    if (ss.Count == 0)
                    {
                        if ((startIndex <= (text.Length - 1)) && (text[startIndex] == ')'))
                        {
                            startIndex = i;
                            result = new FunctionParameterParseResult(itemText, itemType);
                            break;
                        }
                        else
                        {
                            itemText += chrTemp;
                            startIndex = i + 1;
                            result = new FunctionParameterParseResult(itemText, itemType);
                            break;
                        }
                    }
                }

                itemText += chrTemp;
            }

            return result;
        }

        /// <summary>
        /// 函数参数分析解析结果类
        /// </summary>
        protected class FunctionParameterParseResult
        {
            /// <summary>
            /// 构造实例
            /// </summary>
            /// <param name="itemText"></param>
            /// <param name="itemType"></param>
            public FunctionParameterParseResult(string itemText, EnumFunctionParameterItemType itemType)
            {
                this.ItemText = itemText;
                this.ItemType = itemType;
            }

            /// <summary>
            /// 函数参数的文本内容
            /// </summary>
            public string ItemText { get; set; }

            /// <summary>
            /// 函数参数的类型
            /// </summary>
            public EnumFunctionParameterItemType ItemType { get; set; }
        }

        #endregion

        /// <summary>
        /// 解析函数参数字符串为列表. 每个元素代表一个参数
        /// </summary>
        /// <param name="paramString">函数参数字符串</param>
        /// <returns></returns>
        public static List<string> ParseParametersToList(string paramString)
        {
            var list = new List<string>();

            //  如果是空，直接返回
            if (string.IsNullOrEmpty(paramString)) return list;

            //  如果总量等于0
            if (paramString.Length == 0)
            {
                // 添加一个空串
                list.Add(string.Empty);
                return list;
            }

            // state flips on every double quote, so commas between quotes stay inside the
            // argument: the text "x,y" in quotes, then " , 3", splits into two pieces that the
            // final step turns into x,y and 3.
            var state = false;   // 字符串的状态
            string s = string.Empty;  // 每个子项文本
            var tempList = new List<string>();

            for (var i = 0; i < paramString.Length; i++)
            {
                if (paramString[i] == '\"')   //  出现 " 则设置
                    state = !state;

                if (((!state) && (paramString[i] == ',')))   // 状态为 false 且出现 "," 则新增加一项
                {
                    // Empty segments are kept at this point, so "a,,b" gives three items with an
                    // empty middle one.
                    tempList.Add(s);
                    s = string.Empty;
                    continue;
                }

                s = (s + paramString[i]);   // 否则进行字符串的合并
            }

            // 添加最后一个参数
            if (s != "")
                tempList.Add(s);

            // A trailing empty segment is never added, so "a," gives one item; each item then
            // loses surrounding commas and spaces and one pair of enclosing quotes.
            tempList.ForEach(p => list.Add(ParseValueToString(p.Trim(',').Trim())));   // 去掉两边的空白字符
            return list;
        }

        /// <summary>
        /// 将文本转换为正常的字符串
        /// </summary>
        /// <param name="value">需转换的值</param>
        /// <returns></returns>
        public static string ParseValueToString(string value)
        {
            // The Length check keeps a lone quote as it is, two quotes become empty, and ab in
            // quotes becomes ab. The second Remove uses the length before the first Remove, so it
            // cuts exactly the closing quote.
            var p = value.Trim();

            // 如果以一对引号为首尾则将两边的引号去除
            if (p.StartsWith("\"") && p.EndsWith("\"") && p.Length > 1)
                p = p.Remove(0, 1).Remove(p.Length - 2);
            return p;
        }
    }
}

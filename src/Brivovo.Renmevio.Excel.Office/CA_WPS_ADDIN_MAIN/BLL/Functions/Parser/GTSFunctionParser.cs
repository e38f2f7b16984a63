/*
 * Turns a formula such as =GTS("topic",{…},{…}) into a copy of the mapped function for the
 * category, with one parameter per parsed argument string. A null or empty text, a text that is
 * not name(args), or a name the store lacks all give null.
 */
using System.Text.RegularExpressions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 解析 GTS 主题函数：=GTS("主题",{参数},{筛选})，花括号内的参数保持完整
    /// </summary>
    public class GTSFunctionParser : ParserBase
    {
        public override FFMappingFunction Parse(string functionString, string category)
        {
            if (string.IsNullOrEmpty(functionString))
            {
                return null;
            }

            // The leading = is optional, the name starts with a letter or underscore and runs to
            // the first space or parenthesis, and the greedy .* anchored on \)$ takes everything
            // up to the last closing parenthesis; e.g. =GTS("行情",{a},{b}) gives name GTS and
            // paramstring "行情",{a},{b}.
            var match = Regex.Match(functionString, @"^=?(?<name>[a-zA-Z_][^\s(]*)\((?<paramstring>.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success)
            {
                return null;
            }

            var func = FFMappingOperator.GetInstance(category).GetFunction(match.Groups["name"].Value, category);
            if (func != null)
            {
                var paramsList = ParseParametersToList(match.Groups["paramstring"].Value.ToCharArray());
                // Any parameters the mapped copy carried are replaced; only Value is set on the
                // new ones.
                func.Parameters = new FFMappingFunctionParameter[paramsList.Count];
                for (var j = 0; j < paramsList.Count; j++)
                {
                    func.Parameters[j] = new FFMappingFunctionParameter { Value = paramsList[j] };
                }
            }

            return func;
        }
    }
}

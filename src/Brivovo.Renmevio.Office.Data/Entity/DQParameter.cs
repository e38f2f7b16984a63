/*
 * Parses condition text such as SECUCODE IN ('000001','600000') into a field, an operator and a
 * value. FromString normalizes the operator and unquotes a single value. For IN, NOT IN and
 * BETWEEN, Values later splits the stored value text into separate constants for binding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Brivovo.Renmevio.Office.Data.Entity
{
    /// <summary>
    /// 数据查询条件：字段、运算符与值（如 SECUCODE IN ('000001','600000')）
    /// </summary>
    public class DQParameter
    {
        /// <summary>
        /// The field is word characters only. Longer operators are listed before their prefixes,
        /// e.g. &gt;= before &gt;, so the longest one wins. The value is everything after the
        /// operator, trimmed.
        /// </summary>
        private static readonly Regex ExpressionRegex = new Regex(@"^\s*(?<field>\w+)\s*(?<op>NOT\s+IN|IN|BETWEEN|LIKE|<>|!=|>=|<=|=|>|<)\s*(?<value>.*?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// A constant is either single-quoted text with '' for an embedded quote, or a bare run
        /// with no spaces, commas, parentheses or quotes.
        /// </summary>
        private static readonly Regex LiteralRegex = new Regex(@"'(?<text>(?:[^']|'')*)'|(?<text>[^\s,()']+)", RegexOptions.Singleline);

        public DQParameter()
        {
            // Equality by default.
            Operator = "=";
        }

        public string FieldName { get; set; }

        /// <summary>
        /// 运算符：=、IN、BETWEEN 等
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// 值；IN 与 BETWEEN 时为其 SQL 文本
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 值中的各个常量（去掉引号）；BETWEEN 时忽略 AND
        /// </summary>
        public IList<string> Values
        {
            get
            {
                var op = Operator.ToUpper();
                // Other operators give the whole value as one constant, so LIKE keeps %abc%
                // intact.
                if (!op.EndsWith("IN") && op != "BETWEEN")
                    return new List<string> { Value };
                // E.g. IN ('a','b''c') gives a and b'c; BETWEEN 1 AND 5 gives 1 and 5, since a
                // bare AND is dropped while a quoted 'AND' is kept.
                return LiteralRegex.Matches(Value ?? string.Empty).Cast<Match>()
                    .Where(m => string.Compare(m.Value, "AND", true) != 0)
                    .Select(m => m.Groups["text"].Value.Replace("''", "'")).ToList();
            }
        }

        /// <summary>
        /// 解析条件表达式
        /// </summary>
        public static DQParameter FromString(string expression)
        {
            var match = ExpressionRegex.Match(expression ?? string.Empty);
            // Text that does not parse gives null.
            if (!match.Success)
                return null;
            // Upper-cases the operator and collapses inner whitespace, so not  in becomes NOT IN.
            var op = Regex.Replace(match.Groups["op"].Value.ToUpper(), @"\s+", " ");
            var value = match.Groups["value"].Value;
            // Single-value operators strip one pair of surrounding quotes and undouble inner
            // quotes, so 'it''s' becomes it's.
            if (op != "IN" && op != "NOT IN" && op != "BETWEEN" && value.Length > 1 && value.StartsWith("'") && value.EndsWith("'"))
                value = value.Substring(1, value.Length - 2).Replace("''", "'");
            // != is stored as <>.
            return new DQParameter { FieldName = match.Groups["field"].Value, Operator = op == "!=" ? "<>" : op, Value = value };
        }

        /// <summary>
        /// 将条件表达式数组解析为查询条件，无法解析的忽略
        /// </summary>
        public static IList<DQParameter> GetDQParameters(object[] values)
        {
            // A null array gives an empty list; null items and items that do not parse are
            // dropped, so the result can be shorter than the input.
            return (values ?? new object[0]).Where(v => v != null).Select(v => FromString(v.ToString())).Where(p => p != null).ToList();
        }
    }
}

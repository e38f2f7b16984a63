using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Text;
using System;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    public abstract class CellParserBase
    {
        public abstract void Run(Worksheet worksheet, Microsoft.Office.Interop.Excel.Range range);

        protected static string ParseCellReferencedValue(Worksheet worksheet, string formula)
        {
            const string pattern = @"\b(?<SubValue>[A-Z][1-9]\d*)\b";
            var stringParts = Regex.Split(formula, pattern, RegexOptions.Singleline);
            var result = new StringBuilder();

            for (var i = 0; i < stringParts.Length; i++)
            {
                var stringPart = stringParts[i];

                //even for plain content
                if (i % 2 == 0)
                {
                    result.Append(stringPart);
                }
                else
                {
                    result.Append(GetCellValueByAddress(worksheet, (string) stringPart,i==0?string.Empty:stringParts[i-1],i== stringParts.Length-1 ? string.Empty:stringParts[i + 1]));
                }
            }

            return result.ToString();
        }

        private static string GetCellValueByAddress(Worksheet worksheet, string address,string prestring,string nextstring)
        {
            var value = worksheet.Range[address].Value;
            string val;
            if (value is DateTime)
            {
                val = value.ToString("yyyy-MM-dd");
            }
            else
            {
                val = value.ToString();
            }
            if ((prestring.TrimEnd().EndsWith("\"") && nextstring.TrimStart().StartsWith("\"")) || (prestring.TrimEnd().EndsWith("'")&&nextstring.TrimStart().StartsWith("'")))
            {
                return string.Format("{0}", val);
            }
            return string.Format("\"{0}\"", val);
        }
    }
}

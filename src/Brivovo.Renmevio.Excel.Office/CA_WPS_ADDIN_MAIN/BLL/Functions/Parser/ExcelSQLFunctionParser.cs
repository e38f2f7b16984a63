/*
 * Parses ExcelSQL formula text through the shared ParseToEntity routine, which also stamps the
 * found function's name and category.
 */
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 解析 Excel 函数
    /// </summary>
    public class ExcelSQLFunctionParser : ParserBase
    {
        public override FFMappingFunction Parse(string functionString, string category)
        {
            return ParseToEntity(functionString, category);
        }
    }
}

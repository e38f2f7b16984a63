/*
 * Hands GuiSQL formula text to ParseToEntity, which returns null when the name has no registered
 * function.
 */
namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 解析 GuiSQL 函数
    /// </summary>
    public class GuiSQLFunctionParser : ParserBase
    {
        public override OfficeData.Schema.FFMappingFunction Parse(string functionString, string category)
        {
            return ParseToEntity(functionString, category);
        }
    }
}

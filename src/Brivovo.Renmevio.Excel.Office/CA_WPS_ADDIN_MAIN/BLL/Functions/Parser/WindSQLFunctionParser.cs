using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// Wind函数解析器
    /// </summary>
    public class WindSQLFunctionParser : ParserBase
    {
        /// <summary>
        /// Uses the shared ParseToEntity, which returns null for an unregistered name.
        /// </summary>
        public override FFMappingFunction Parse(string functionString, string category)
        {
            return base.ParseToEntity(functionString, category);
        }
    }
}

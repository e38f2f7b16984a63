/*
 * Creates a parser from a function name by finding the class CellParser_ plus the upper-cased name
 * in this factory's namespace and instantiating it with its parameterless constructor.
 */
using Brivovo.Renmevio.Office.Core.Utils;
using System.IO;
using System;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    public class CellParserFactory : Singleton<CellParserFactory>
    {        
        private readonly string CELLPARSER_CLASS_PREFIX = typeof(CellParserFactory).FullName.Substring(0, typeof(CellParserFactory).FullName.LastIndexOf(".")) + ".CellParser_";
        
        /// <summary>
        /// 创建解析器对象
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public CellParserBase Create(string functionName)
        {
            // For gth this gives Brivovo.Renmevio.Excel.BLL.CellParser.CellParser_GTH. Null is
            // returned when RuntimeHelper rejects the name for this module's assembly.
            string typeName = CELLPARSER_CLASS_PREFIX + functionName.ToUpper();
            if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(typeof(CellParserFactory).Module.Name), typeName))
            {
                Type type = Type.GetType(typeName, true);
                return (CellParserBase)Activator.CreateInstance(type);
            }
            return null;
        }
    }
}

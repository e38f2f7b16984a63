/*
 * Builds a parser by reflection from a function type name. A new parser is a class named
 * "<type>FunctionParser" in this namespace and assembly, with a public parameterless constructor.
 */
using System;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Parser
{
    /// <summary>
    /// 解析器生成工厂
    /// </summary>
    public class ParserFactory : Singleton<ParserFactory>
    {
        /// <summary>
        /// 解析器的类名前缀
        /// </summary>
        private readonly string PARSER_CLASS_PREFIX = typeof(ParserFactory).FullName.Substring(0, typeof(ParserFactory).FullName.LastIndexOf(".")) + ".{0}FunctionParser";

        /// <summary>
        /// 创建解析器
        /// </summary>
        /// <param name="functionType">函数类别</param>
        /// <returns></returns>
        public ParserBase Create(string functionType)
        {
            ParserBase parser = null;
            try
            {
                var strType = string.Format(this.PARSER_CLASS_PREFIX, functionType);
                var type = Type.GetType(strType, true);
                parser = (ParserBase)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                // An unknown type name makes Type.GetType throw; the error is logged and null is
                // returned.
                LoggerHelper.WirteError(ex);
            }

            return parser;
        }
    }
}

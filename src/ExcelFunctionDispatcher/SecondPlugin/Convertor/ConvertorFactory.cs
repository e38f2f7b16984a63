/*
 * Creates a converter by reflection, from the class named ConvertorTo plus the language name in
 * the factory's namespace.
 */
using System;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.App.Base;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Convertor
{
  public  class ConvertorFactory:Singleton<ConvertorFactory>
    {
        /// <summary>
        /// 转换语言的命名空间
        /// </summary>
        readonly string CONVERTOR_CLASS_PREFIX = typeof(ConvertorFactory).FullName.Substring(0, typeof(ConvertorFactory).FullName.LastIndexOf(".")) + ".ConvertorTo";

        /// <summary>
        /// 根据语言，创建解析器
        /// </summary>
        /// <param name="language">语言</param>
        /// <returns></returns>
        public ConvertorBase Create(string language)
        {
            ConvertorBase convertor = null;
            try
            {
                // "CSharp" resolves to ConvertorToCSharp. With no assembly in the name,
                // Type.GetType searches only the calling assembly and the core library.
                Type type = Type.GetType(this.CONVERTOR_CLASS_PREFIX + language, true);
                convertor = (ConvertorBase)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                // Unknown names, non-ConvertorBase types and constructor failures are logged and
                // give null.
                LoggerHelper.WirteError(ex);
            }
            return convertor;

        }
    }
}

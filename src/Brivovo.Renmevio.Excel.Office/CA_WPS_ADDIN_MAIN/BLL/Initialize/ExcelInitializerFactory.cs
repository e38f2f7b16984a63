/*
 * Creates initializers by reflection. The enum value's name is put into
 * "<namespace>.{0}Initializer", checked with RuntimeHelper.IsValidType, then instantiated through
 * its parameterless constructor; a name that fails the check gives null.
 */
using System;
using System.IO;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.Initialize
{
    /// <summary>
    /// 初始化工厂
    /// </summary>
    public class ExcelInitializerFactory : Singleton<ExcelInitializerFactory>
    {
        /// <summary>
        /// 初始化类类名前缀
        /// </summary>
        private readonly string INITIALIZER_CLASS_PREFIX = typeof(ExcelInitializerFactory).FullName.Substring(0, typeof(ExcelInitializerFactory).FullName.LastIndexOf(".")) + ".{0}Initializer";


        /// <summary>
        /// 创建初始化实例
        /// </summary>
        /// <param name="initializerType">类型</param>
        /// <returns></returns>
        public InitializerBase Create(InitializerType initializerType)
        {
            // For example, a value named Application becomes
            // Brivovo.Renmevio.Excel.BLL.Initialize.ApplicationInitializer.
            var className = string.Format(INITIALIZER_CLASS_PREFIX, initializerType);
            if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(typeof(ExcelInitializerFactory).Module.Name), className))
            {
                var type = Type.GetType(className, true);
                return (InitializerBase)Activator.CreateInstance(type);
            }
            return null;
        }
    }
}

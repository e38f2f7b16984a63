/*
 * Resolves paths relative to the directory of the assembly that holds this class, and checks
 * assembly-qualified type names.
 */
using System;
using System.IO;

namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 运行时路径与类型辅助
    /// </summary>
    public static class RuntimeHelper
    {
        /// <summary>
        /// 插件的安装目录：产品程序集所在的目录
        /// </summary>
        public static string CurrentApplicationPath
        {
            // CodeBase is a file URI, so Uri.LocalPath turns it into a local path; it is the
            // original load location, not a shadow copy.
            get { return Path.GetDirectoryName(new Uri(typeof(RuntimeHelper).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>
        /// 将相对于安装目录的路径转换为绝对路径
        /// </summary>
        public static string MapRootPath(string relativePath)
        {
            // Either slash works and leading slashes are dropped, so /Logs/Error.log and
            // \Logs\Error.log both end under the install directory; null maps to the directory
            // itself.
            var relative = (relativePath ?? string.Empty).Replace('\\', '/').TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(CurrentApplicationPath, relative);
        }

        /// <summary>
        /// 判断程序集中是否存在该类型
        /// </summary>
        public static bool IsValidType(string assemblyName, string fullTypeName)
        {
            // Returns false instead of throwing when the type is not found, and the name match is
            // case-sensitive.
            return Type.GetType(string.Format("{0}, {1}", fullTypeName, assemblyName), false, false) != null;
        }
    }
}

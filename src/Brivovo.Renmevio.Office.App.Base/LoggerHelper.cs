/*
 * Appends error reports to Logs/Error.log under the add-in's install directory, one timestamped
 * block per error.
 */
using System;
using System.IO;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Office.App.Base
{
    /// <summary>
    /// 错误日志：写入安装目录下的 Logs/Error.log
    /// </summary>
    public static class LoggerHelper
    {
        private static readonly object _lock = new object();

        public static void WirteError(Exception ex)
        {
            // A null exception writes nothing.
            if (ex != null)
                WirteError(ex.Message, ex.ToString(), ex.StackTrace);
        }

        public static void WirteError(string message, string detail, string stackTrace)
        {
            // Only IO failures are swallowed, so a disk error does not reach the caller; other
            // exceptions propagate.
            try
            {
                var path = RuntimeHelper.MapRootPath("Logs/Error.log");
                // Serializes appends from concurrent callers in this process and creates the Logs
                // directory if it is missing.
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // Each entry is the bracketed local time with the message, then the detail,
                    // then the stack trace, each ending with a newline.
                    File.AppendAllText(path, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}{4}{2}{4}{3}{4}", DateTime.Now, message, detail, stackTrace, Environment.NewLine));
                }
            }
            catch (IOException)
            {
            }
        }
    }
}

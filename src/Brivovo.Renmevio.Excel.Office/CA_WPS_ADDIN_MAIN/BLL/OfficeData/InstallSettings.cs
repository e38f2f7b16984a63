/*
 * Reads and rewrites "key: value" lines in the install settings ini file under the root path. Keys
 * match case-insensitively as a line prefix followed directly by a colon, and only the first colon
 * separates key from value. A missing file reads as an empty string and is never created by an
 * update.
 */
using System;
using System.Text;
using System.IO;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData
{
    /// <summary>
    /// 安装时的设置
    /// </summary>
    public class InstallSettings
    {
        public static string Get(string key)
        {
            var path = RuntimeHelper.MapRootPath("Office/Excel/Tools/InstallSettings.ini");
            if (File.Exists(path))
            {
                using (var fs = new FileStream(path, FileMode.Open))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            var text = sr.ReadLine().Trim();
                            // Example: key "port" matches "Port: 80:1" and returns "80:1"; "Port :
                            // 80" does not match because of the space before the colon.
                            if (string.IsNullOrEmpty(text) == false && text.ToUpper().StartsWith(key.ToUpper() + ":"))
                            {
                                var splits = text.Split(new[] { ':' }, 2);
                                if (splits.Length == 2)
                                {
                                    return splits[1].Trim();
                                }
                            }
                        }
                    }
                }

            }
            return string.Empty;
        }

        public static string GetOriginalAndUpdate(string key, string val)
        {
            var result = string.Empty;

            var path = RuntimeHelper.MapRootPath("Office/Excel/Tools/InstallSettings.ini");

            if (File.Exists(path))
            {
                var sb = new StringBuilder();

                using (var fs = new FileStream(path, FileMode.Open))
                {
                    using (var sr = new StreamReader(fs, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            var text = sr.ReadLine().Trim();

                            if (!string.IsNullOrEmpty(text))
                            {
                                // Every matching line is rewritten as its original key text, a
                                // colon and val, and the returned value is the old value of the
                                // last match.
                                if (text.ToUpper().StartsWith(key.ToUpper() + ":"))
                                {
                                    var splits = text.Split(new[] { ':' }, 2);
                                    if (splits.Length == 2)
                                    {
                                        result = splits[1].Trim();
                                        text = string.Format("{0}:{1}", splits[0], val);
                                    }
                                }
                                // Blank lines are not copied, so the rewritten file loses them.
                                sb.AppendLine(text);
                            }
                        }
                    }
                }

                // FileMode.Create truncates and rewrites the whole file; WriteLine after the last
                // AppendLine leaves an extra empty line at the end.
                using (var sw = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    using (var sr = new StreamWriter(sw, Encoding.UTF8))
                    {
                        sr.WriteLine(sb.ToString());
                    }
                }
            }

            return result;

        }

        public static void Update(string key, string val)
        {
            // The previous value is discarded.
            GetOriginalAndUpdate(key, val);
        }
    }
}

/*
 * Trims the typed text and returns the SECUCODE of the first SECUMAIN row whose code or
 * abbreviation equals it, or an empty string if no row matches.
 */
namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 键盘精灵：由输入的代码或简称得到证券代码
    /// </summary>
    public static class KeyboardElves
    {
        public static string GetSecucode(string text)
        {
            var key = (text ?? string.Empty).Trim();
            var table = Database.Query("SELECT SECUCODE FROM SECUMAIN WHERE SECUCODE = @p0 OR SECUABBR = @p0 LIMIT 1", key);
            return table.Rows.Count == 0 ? string.Empty : (string)table.Rows[0][0];
        }
    }
}

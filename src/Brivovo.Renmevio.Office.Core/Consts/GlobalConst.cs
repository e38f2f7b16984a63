namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// 常量集合的辅助方法
    /// </summary>
    public static class GlobalConst
    {
        public static bool ExistIn(string value, string[] values, bool ignoreCase)
        {
            foreach (var item in values)
            {
                // string.Compare treats two nulls as equal, so a null value matches a null item; a
                // null array throws.
                if (string.Compare(item, value, ignoreCase) == 0)
                    return true;
            }
            return false;
        }
    }
}

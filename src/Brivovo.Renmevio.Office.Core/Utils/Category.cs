/*
 * Function categories; the tests name them as strings, e.g. "Indictor" and "Brivovo".
 */
namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 函数分类
    /// </summary>
    public enum Category
    {
        Brivovo,
        Mapping,
        Indictor,
        Native
    }
}

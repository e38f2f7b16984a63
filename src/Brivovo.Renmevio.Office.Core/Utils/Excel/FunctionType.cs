/*
 * Three function kinds; CSharp, the first, is the default value.
 */
namespace Brivovo.Renmevio.Office.Core.Utils.Excel
{
    /// <summary>
    /// 函数类别：对应解析器 {FunctionType}FunctionParser
    /// </summary>
    public enum FunctionType
    {
        CSharp,
        Excel,
        GTS
    }
}

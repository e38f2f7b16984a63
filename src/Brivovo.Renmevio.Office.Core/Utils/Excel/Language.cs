namespace Brivovo.Renmevio.Office.Core.Utils.Excel
{
    /// <summary>
    /// 转换的目标语言：对应转换器 ConvertorTo{Language}
    /// </summary>
    public enum Language
    {
        CSharp,
        GAFunction
    }
}

/*
 * The lowercase and Chinese members alias D, W, M and Y, so any of these spellings parses to one
 * value.
 */
namespace Brivovo.Renmevio.Analysis.GetParameter
{
    /// <summary>
    /// 日期频率。调用方按小写解析（日/周/月/年 亦可）
    /// </summary>
    public enum DateFrequency
    {
        D,
        W,
        M,
        Y,
        d = D,
        w = W,
        m = M,
        y = Y,
        日 = D,
        周 = W,
        月 = M,
        年 = Y
    }
}

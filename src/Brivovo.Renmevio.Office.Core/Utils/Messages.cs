/*
 * Status texts, in Chinese, for loading topic data and for initialising data from the data
 * service.
 */
namespace Brivovo.Renmevio.Office.Core.Utils
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public static class Messages
    {
        public const string StepLoadingTopicData = "正在加载主题数据";

        public const string InitDataFromIDataQuery = "正在从数据服务初始化数据";
    }
}

/*
 * Declares a status-bar command and three product setup steps (data, settings, application) that
 * each product implements.
 */
namespace Brivovo.Renmevio.Office.Interface.BLL
{
    /// <summary>
    /// 产品的公共命令
    /// </summary>
    public interface ICommand
    {
        void UpdateStatusBar(string message);
    }

    /// <summary>
    /// 产品的初始化步骤
    /// </summary>
    public interface IInitialize
    {
        void InitCurrentProductData();

        void InitCurrentProductSettings();

        void InitCurrentProductApplication();
    }
}

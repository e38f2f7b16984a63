/*
 * Holds one OfficeApplication for the process, created when the class is first used.
 */
using System;

namespace Brivovo.Renmevio.Office.BLL
{
    /// <summary>
    /// Office 产品的公共实例
    /// </summary>
    public static class BLLOfficeInstance
    {
        /// <summary>
        /// Static readonly, so every caller of App gets the same instance and the same Message
        /// subscribers.
        /// </summary>
        private static readonly OfficeApplication _app = new OfficeApplication();

        public static OfficeApplication App
        {
            get { return _app; }
        }
    }

    /// <summary>
    /// Office 产品应用：向界面发送进度消息
    /// </summary>
    public class OfficeApplication
    {
        public event EventHandler<string> Message;
    }
}

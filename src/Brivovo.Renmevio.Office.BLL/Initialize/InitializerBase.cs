/*
 * Base for initialization steps. Each step reports a state, can be reset and runs with or without
 * force. Progress text goes through a replaceable handler, which by default shows it in the shared
 * wait dialog.
 */
using System;
using Brivovo.Renmevio.Analysis.Controls.Assist;

namespace Brivovo.Renmevio.Office.BLL.Initialize
{
    /// <summary>
    /// 初始化步骤的基类
    /// </summary>
    public abstract class InitializerBase
    {
        /// <summary>
        /// 等待消息的显示：等待对话框
        /// </summary>
        protected Action<string> _waitMessageHandler = message => DialogShow.Instance.SetCaption(message);

        public abstract InitializerState State { get; }

        public abstract void ClearState();

        public abstract bool Execute(bool isForce);

        public bool Execute()
        {
            // The parameterless form always runs without force.
            return Execute(false);
        }

        protected void ChangeWait(string message)
        {
            // A subclass can set the handler to null, and steps then run without any dialog.
            if (_waitMessageHandler != null)
            {
                _waitMessageHandler(message);
            }
        }
    }

    /// <summary>
    /// 初始化状态
    /// </summary>
    public enum InitializerState
    {
        /// <summary>
        /// NoneState is the enum's default value, so it is the state before a step sets another.
        /// </summary>
        NoneState,
        Executing,
        Normal,
        AbnormalState
    }

    /// <summary>
    /// 初始化类别：对应 {InitializerType}Initializer
    /// </summary>
    public enum InitializerType
    {
        Application,
        OfficeSettings,
        ExcelData
    }
}

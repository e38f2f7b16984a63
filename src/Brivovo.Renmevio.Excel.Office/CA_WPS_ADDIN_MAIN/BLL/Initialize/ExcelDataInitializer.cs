/*
 * Loads shared reference data at startup. It builds the function library, fetches macro indicator
 * categories and indicators, updates the wait message, and routes App messages to the wait-message
 * handler. Execute runs only when forced or when the static state is None or Abnormal; an
 * exception is logged and leaves the state Abnormal.
 */
using System;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.BLL;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Data;

namespace Brivovo.Renmevio.Excel.BLL.Initialize
{
    public class ExcelDataInitializer : InitializerBase
    {
        #region IInitializer 成员

        private static InitializerState _state = InitializerState.NoneState;
        public override InitializerState State
        {
            get
            {
                return _state;
            }
        }

        public override void ClearState()
        {
            _state = InitializerState.NoneState;
        }

        public override bool Execute(bool isForce)
        {
            var result = false;

            if (isForce || this.State == InitializerState.NoneState || this.State == InitializerState.AbnormalState)
            {
                _state = InitializerState.Executing;
                try
                {
                    // 动态初始化函数库
                    FFMappingOperator.BrivovoInstance.GetFunctions();

                    Indicator.GetMacroIndexCategoryData();
                    Indicator.GetAllMacroIndicators();

                    ChangeWait(Messages.InitDataFromIDataQuery);

                    // Removal only matches this instance's handler, since app_Message is an
                    // instance method; it keeps a forced rerun on the same instance from adding a
                    // second one.
                    BLLOfficeInstance.App.Message -= app_Message;
                    BLLOfficeInstance.App.Message += app_Message;

                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    LoggerHelper.WirteError(ex);
                }
            }
            else
            {
                result = true;
            }
            _state = result ? InitializerState.Normal : InitializerState.AbnormalState;

            return result;
        }

        private void app_Message(object sender, string message)
        {
            // Messages are dropped while no wait handler is set.
            if (_waitMessageHandler != null)
            {
                _waitMessageHandler(message);
            }
        }

        #endregion
    }
}

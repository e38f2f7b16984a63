/*
 * Applies saved Office settings to the Excel application at startup: the calculation thread count,
 * manual or automatic calculation, and the RTD throttle interval. Automatic calculation is chosen
 * only when auto refresh is on and the workbook's last-refresh time is missing, unreadable or
 * older than the configured hours. In that case the current time is stored as the new last-refresh
 * time.
 */
using System;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Entity.Config;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Microsoft.Office.Interop.Excel;

namespace Brivovo.Renmevio.Excel.BLL.Initialize
{
    public class OfficeSettingsInitializer : InitializerBase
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

        private static void InitializeOfficeSettings()
        {
            // When the stored value is absent or empty this is null, and only the thread count is
            // applied.
            var calculateSetting = OfficeSettingsOperator.DefaultInstance.GetConfiguration<CalculateSetting>(ConstOfficeSettings.SystemSettingKey);

            // 线程数量设置
            try
            {
                // Kept in its own try so a non-numeric or rejected thread count is logged without
                // stopping the calculation settings below.
                var configCalc = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.MultiThreadedCalculationKey);

                if (configCalc != null)
                {
                    ExcelGlobals.Application.MultiThreadedCalculation.ThreadCount = Convert.ToInt32(configCalc.Value);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.WirteError(ex);
            }


            if (calculateSetting != null)
            {
                //根据自动刷新时间判断是否自动刷新。
                var autoRefresh = calculateSetting.AutoRefresh;
                // Example: with AutoRefreshHours 4 and a stamp from 3 hours ago, UpdatedToday is
                // true and calculation stays manual; after 5 hours it turns automatic and
                // restamps.
                if (autoRefresh == false || UpdatedToday(calculateSetting))
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                }
                else
                {
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;
                    //记录刷新时间
                    ExcelHelper.AddCustomProperty(ExcelGlobals.CurrentDocumentProperties, ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                // Zero or negative intervals fall back to Const.RTDThrottleInterval.
                ExcelGlobals.Application.RTD.ThrottleInterval = calculateSetting.RTDInterval > 0 ? calculateSetting.RTDInterval : Const.RTDThrottleInterval;
            }
        }

        private static bool UpdatedToday(CalculateSetting config)
        {
            // With zero or negative hours there is no refresh window, so an enabled auto refresh
            // always switches to automatic.
            if (config.AutoRefreshHours > 0)
            {
                var str = ExcelHelper.GetProperty(ExcelGlobals.CurrentDocumentProperties, ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey);
                DateTime dateTime;
                if (str != null && DateTime.TryParse(str, out dateTime))
                {
                    // The window is inclusive, and a stamp later than now gives negative hours and
                    // also counts as recent.
                    if ((DateTime.Now - dateTime).TotalHours <= config.AutoRefreshHours)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool Execute(bool isForce)
        {
            var result = false;

            if (isForce || _state == InitializerState.NoneState || _state == InitializerState.AbnormalState)
            {
                _state = InitializerState.Executing;

                // 进行功能初始化
                try
                {
                    // 根据设定进行操作
                    InitializeOfficeSettings();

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

        #endregion
    }
}

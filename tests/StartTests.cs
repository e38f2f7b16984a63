/*
 * Checks the add-in start on the shared test Excel. The office settings step applies the thread
 * count, calculation mode and RTD throttle and records a refresh time in a custom document
 * property. The data and application steps end in the Normal state. ApplySettings runs the
 * settings step on a new ExcelApplication with a chosen system setting, showing how AutoRefresh
 * and AutoRefreshHours choose between automatic and manual calculation. The data step test shows
 * that a failure leaves AbnormalState and that a later Execute can still succeed.
 */
using System;
using System.IO;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using ExcelHost;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Returns the active workbook's latest refresh time property, or null when the property
        /// was never written.
        /// </summary>
        private static string RefreshDate(Application excel)
        {
            foreach (DocumentProperty property in (DocumentProperties)excel.ActiveWorkbook.CustomDocumentProperties)
                if (property.Name == ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey)
                    return (string)property.Value;
            return null;
        }

        /// <summary>
        /// Applies the office settings to a new stand-in Excel, as the start does, and gives it back.
        /// </summary>
        private static ExcelApplication ApplySettings(string systemSetting, Action<ExcelApplication> prepare = null)
        {
            // Keeps the shared host so ExcelGlobals.Application can be set back to it once the
            // step has run.
            var host = TestHost.Excel;
            var excel = new ExcelApplication();
            excel.Workbooks.Add(null);
            // prepare runs before the settings are applied, so a test can seed the document
            // property that the step then reads.
            if (prepare != null)
                prepare(excel);
            SettingsTests.WithSetting(ConstOfficeSettings.SystemSettingKey, systemSetting, () =>
            {
                // The new Excel is made the global application for the call, and the host is
                // restored in finally even if the assertion fails.
                ExcelGlobals.Application = excel;
                try
                {
                    Assert.True(BLLExcelInstance.OfficeSettingsInitializer.Execute(true));
                }
                finally
                {
                    ExcelGlobals.Application = host;
                }
            });
            return excel;
        }

        [Fact]
        public void StartAppliesTheOfficeSettingsAndRunsEachStep()
        {
            var excel = TestHost.Excel;

            Assert.Same(excel, ExcelGlobals.Application);
            Assert.Equal(2, excel.MultiThreadedCalculation.ThreadCount);
            Assert.Equal(XlCalculation.xlCalculationAutomatic, excel.Calculation);
            Assert.Equal(1000, excel.RTD.ThrottleInterval);
            // The property holds the time of the start, written as yyyy-MM-dd followed by a time.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), RefreshDate(excel));
            Assert.Equal(InitializerState.Normal, BLLExcelInstance.OfficeSettingsInitializer.State);
            Assert.Equal(InitializerState.Normal, BLLExcelInstance.ExcelDataInitializer.State);
            Assert.Equal(InitializerState.Normal, BLLExcelInstance.ApplicationInitializer.State);
        }

        [Fact]
        public void StartHidesTheWaitDialogOnceItsStepsHaveRun()
        {
            // ClearState resets the data step, so Load has to run it again.
            BLLExcelInstance.ExcelDataInitializer.ClearState();

            ExcelAddIn.Load(TestHost.Excel);

            Assert.Equal(InitializerState.Normal, BLLExcelInstance.ExcelDataInitializer.State);
            // No form is left visible after Load.
            Assert.False(TestHost.AnyFormVisible);
        }

        [Fact]
        public void DataStepThatFailsIsRetriedOnTheNextStart()
        {
            var mapping = RuntimeHelper.MapRootPath(ConstPath.BrivovoFFmappingXmlPath);
            BLLExcelInstance.ExcelDataInitializer.ClearState();
            // With the mapping file moved away the data step fails; the finally block moves the
            // file back whatever the assertions do.
            File.Move(mapping, mapping + ".moved");
            try
            {
                Assert.False(BLLExcelInstance.ExcelDataInitializer.Execute());
                Assert.Equal(InitializerState.AbnormalState, BLLExcelInstance.ExcelDataInitializer.State);
            }
            finally
            {
                File.Move(mapping + ".moved", mapping);
            }

            // Once the file is back, the same step succeeds again without ClearState.
            Assert.True(BLLExcelInstance.ExcelDataInitializer.Execute());
            Assert.Equal(InitializerState.Normal, BLLExcelInstance.ExcelDataInitializer.State);
        }

        [Fact]
        public void WorkbookRefreshedWithinTheHoursIsNotRecalculated()
        {
            // The workbook was refreshed just now, within the 4 hours, so calculation stays manual
            // and the throttle keeps Const.RTDThrottleInterval.
            var excel = ApplySettings("{\"AutoRefresh\":true,\"AutoRefreshHours\":4}",
                e => ((DocumentProperties)e.ActiveWorkbook.CustomDocumentProperties).Add(ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey, false, 4, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), null));

            Assert.Equal(XlCalculation.xlCalculationManual, excel.Calculation);
            Assert.Equal(Const.RTDThrottleInterval, excel.RTD.ThrottleInterval);
        }

        [Fact]
        public void WorkbookRefreshedLongAgoIsRecalculatedAndItsDateRecorded()
        {
            // A refresh dated 2020-01-01 is older than 4 hours, so calculation turns automatic and
            // the property is rewritten with today's date.
            var excel = ApplySettings("{\"AutoRefresh\":true,\"AutoRefreshHours\":4}",
                e => ((DocumentProperties)e.ActiveWorkbook.CustomDocumentProperties).Add(ConstOfficeSettings.DocumentProperty_LatestedRefreshTimeKey, false, 4, "2020-01-01", null));

            Assert.Equal(XlCalculation.xlCalculationAutomatic, excel.Calculation);
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), RefreshDate(excel));
        }

        [Fact]
        public void NoAutoRefreshMeansManualCalculation()
        {
            // With AutoRefresh off, calculation is manual, RTDInterval 500 sets the throttle, and
            // no refresh time is written.
            var excel = ApplySettings("{\"AutoRefresh\":false,\"RTDInterval\":500}");

            Assert.Equal(XlCalculation.xlCalculationManual, excel.Calculation);
            Assert.Equal(500, excel.RTD.ThrottleInterval);
            Assert.Null(RefreshDate(excel));
        }
    }
}

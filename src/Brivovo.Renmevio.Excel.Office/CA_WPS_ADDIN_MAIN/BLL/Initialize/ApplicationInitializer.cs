/*
 * Hooks process-wide error logging and the Excel sheet-change event, then reacts to each edited
 * range. The range's formula is parsed as an Excel function in the Native category. When a cell
 * parser is registered for the upper-cased function name, that parser runs against the current
 * worksheet with screen updating suspended. Execute hooks only when forced or when the shared
 * static state is None or Abnormal, and ends with Normal on success or Abnormal on failure.
 */
using System;
using System.Threading;
using System.Timers;
using Brivovo.Renmevio.Analysis.Controls.Assist;
using Brivovo.Renmevio.Excel.BLL.CellParser;
using Brivovo.Renmevio.Excel.BLL.Functions.Parser;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.BLL;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Timer = System.Timers.Timer;

namespace Brivovo.Renmevio.Excel.BLL.Initialize
{
    /// <summary>
    /// 全局
    /// </summary>
    public class ApplicationInitializer : InitializerBase
    {
        /// <summary>
        /// Static, so every instance reports and changes the same state; ClearState makes the next
        /// Execute hook the events again.
        /// </summary>
        private static InitializerState _state = InitializerState.NoneState;
        public override InitializerState State
        {
            get
            {
                return _state;
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException((Exception)e.ExceptionObject);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private static void HandleException(Exception exception)
        {
            if (exception != null)
            {
                // Message, full text and stack trace are logged; a null exception is ignored.
                LoggerHelper.WirteError(exception.Message, exception.ToString(), exception.StackTrace);
            }
        }

        public override void ClearState()
        {
            _state = InitializerState.NoneState;
        }

        public override bool Execute(bool isForce)
        {
            var result = false;

            if (isForce || _state == InitializerState.NoneState || _state == InitializerState.AbnormalState)
            {
                _state = InitializerState.Executing;
                try
                {
                    // 未处理异常
                    AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
                    System.Windows.Forms.Application.ThreadException += Application_ThreadException;

                    // 单元格输入公式
                    ExcelGlobals.Application.SheetChange -= Application_SheetChange;
                    ExcelGlobals.Application.SheetChange += Application_SheetChange;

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
                // A state that is already Normal or still Executing counts as success, which
                // leaves the state Normal.
                result = true;
            }
            _state = result ? InitializerState.Normal : InitializerState.AbnormalState;

            return result;
        }

        private static void Application_SheetChange(object sh, Microsoft.Office.Interop.Excel.Range target)
        {
            DoChangeEvent_Worksheet(target);
        }

        private static readonly Timer _ChangeEventTimer = new Timer();
        private static void _ChangeEventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        private static void DoChangeEvent_Worksheet(Microsoft.Office.Interop.Excel.Range range)
        {
            var activeWorkSheet = ExcelGlobals.CurrentWorksheet;
            if (activeWorkSheet != null)
            {
                // A multi-cell range returns an array from Formula, so the cast yields null and
                // ExcelFunctionParser returns null, leaving the change unhandled; constants
                // without parentheses also fail the pattern.
                var formula = range.Formula as string;
                FFMappingFunction func = ParserFactory.Instance.Create(FunctionType.Excel.ToString()).Parse(formula, Category.Native.ToString());
                if (func != null)
                {
                    // Cell parsers are looked up by the registered function's name in upper case.
                    var cellParser = CellParserFactory.Instance.Create(func.Name.ToUpper());
                    if (cellParser != null)
                    {
                        DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);

                        // Screen updating is switched off during the run and restored in finally,
                        // even when Run throws.
                        ExcelGlobals.Application.ScreenUpdating = false;
                        try
                        {
                            cellParser.Run(activeWorkSheet, range);
                        }
                        finally
                        {
                            ExcelGlobals.Application.ScreenUpdating = true;
                        }
                    }
                }
            }
        }
    }
}

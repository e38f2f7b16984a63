/*
 * Reads a GTS formula from a worksheet cell, splits it into a topic name, a parameter list and a
 * filter list, and asks TopicData to load that topic's data while a dialog captioned with a
 * loading message is shown. Run is the entry point: it calls ParseAndFillData, which parses the
 * formula and passes the three parts to LoadViewData, which starts the load and reports completion
 * to the LoadDataCompletedEvent handler it subscribes. FormatRange, GetColumnsByBand and
 * FixCaption are helpers that set Excel number formats from grid column types, pick the columns of
 * one band and turn "<br>" in captions into line breaks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using Brivovo.Renmevio.Analysis.Controls;
using Brivovo.Renmevio.Analysis.Controls.Assist;
using Brivovo.Renmevio.Excel.BLL.Functions.Parser;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.View.Core;
using Brivovo.Renmevio.View.Entity;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using GridColumnProperty = Brivovo.Renmevio.View.Entity.ViewDataGrid.GridColumnProperty;
using Messages = Brivovo.Renmevio.Office.Core.Utils.Messages;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    /// <summary>
    /// GTS解析器
    /// </summary>
    public partial class CellParser_GTS : CellParserBase
    {
        public override void Run(Worksheet worksheet, Range basePoint)
        {
            // Any exception from parsing or starting the load is logged, not rethrown, and the
            // finally block closes the dialog whether or not an error occurred.
            try
            {
                DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
                ParseAndFillData(worksheet, basePoint);
            }
            catch (Exception ex)
            {
                LoggerHelper.WirteError(ex);
            }
            finally
            {
                DialogShow.Instance.Close();
            }
        }

        /// <summary>
        /// 处理
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="basePoint"></param>
        private static void ParseAndFillData(Worksheet worksheet, Range basePoint)
        {
            // The formula text is first passed through ParseCellReferencedValue and then parsed by
            // the GTS parser that ParserFactory builds, under the Mapping category.
            var formula = ParseCellReferencedValue(worksheet, basePoint.Formula.ToString());
            FFMappingFunction fFMappingFunction =
                Singleton<ParserFactory>.Instance.Create(FunctionType.GTS.ToString()).Parse(formula,
                    Category.Mapping.ToString());
            // A formula that yields no result, no parameters or any count of parameters other than
            // three is ignored silently, with nothing loaded or reported.
            if (fFMappingFunction == null || fFMappingFunction.Parameters == null ||
                fFMappingFunction.Parameters.Length != 3)
                return;

            //主题模块
            string objShowName = fFMappingFunction.Parameters[0].Value.Trim(new char[] {'"'});
            //对象参数
            IList<DQParameter> parameters =
                DQParameter.GetDQParameters(ConvertToArray(fFMappingFunction.Parameters[1].Value));
            //对象筛选
            IList<DQParameter> filters =
                DQParameter.GetDQParameters(ConvertToArray(fFMappingFunction.Parameters[2].Value));

            // The first parameter is the topic name with surrounding double quotes trimmed
            // ("Sales" in quotes becomes Sales); the second and third are brace-wrapped lists that
            // ConvertToArray and DQParameter.GetDQParameters turn into parameter and filter lists.
            LoadViewData(objShowName, parameters, filters, basePoint);
        }

        /// <summary>
        /// 加载主题数据
        /// </summary>
        /// <param name="objShowName"></param>
        /// <param name="parameters"></param>
        /// <param name="filters"></param>
        /// <param name="basePoint"></param>
        private static void LoadViewData(string objShowName, IList<DQParameter> parameters,
            IList<DQParameter> filters, Range basePoint)
        {
            basePoint.Activate();
            var topicData = new TopicData();
            // The handler is attached before LoadData is called, so a completion raised during
            // that call still reaches it; each call creates its own TopicData and its own
            // subscription.
            topicData.LoadDataCompletedEvent += LoadDataCompletedEvent;
            topicData.LoadData(objShowName, parameters, filters);
        }

        private static void FormatRange(Range column, BandedGridColumn gridColumn)
        {
            // A null grid column leaves the range's format unchanged.
            if (gridColumn == null)
                return;
            var width = gridColumn.Width;
            // Any failure while setting the format is swallowed, so the column keeps its previous
            // format and the caller carries on.
            try
            {
                // Types are matched by their short Name, ignoring case; decimal and double columns
                // take the pattern from the column's GridColumnProperty tag, converted by
                // ExcelHelper, or fall back to "#,##0.00_ " (thousands separators, two decimals,
                // trailing space) when the tag is not a GridColumnProperty.
                if (string.Compare(gridColumn.ColumnType.Name, typeof (decimal).Name, true) == 0 ||
                    string.Compare(gridColumn.ColumnType.Name, typeof (double).Name, true) == 0)
                {
                    var gridColumnProperty = gridColumn.Tag as GridColumnProperty;
                    var numberFormat = "#,##0.00_ ";
                    if (gridColumnProperty != null)
                        numberFormat =
                            ExcelHelper.GetExcelNumberPatternByNumberPattern(gridColumnProperty.FormatString);
                    column.NumberFormatLocal = numberFormat;
                }
                else if (string.Compare(gridColumn.ColumnType.Name, typeof (DateTime).Name, true) == 0)
                {
                    // NumberFormatLocal reads this code in the user's locale, giving a
                    // year/month/day display.
                    column.NumberFormatLocal = "yyyy/mm/dd";
                }
                else
                {
                    // Every other column type is formatted as text ("@"), so Excel keeps the
                    // values as typed.
                    column.NumberFormatLocal = "@";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 根据表头区域获取数据列
        /// </summary>
        private static List<BandedGridColumn> GetColumnsByBand(BandedGridColumnCollection columns, int ownerBandIndex = -1)
        {
            var list = new List<BandedGridColumn>();
            foreach (BandedGridColumn column in columns)
            {
                if (column.OwnerBand != null)
                {
                    // With the default ownerBandIndex of -1 every column is returned, visible or
                    // not; for any other index only visible columns whose band has that index are
                    // kept. The test groups as (Visible && Index == ownerBandIndex) ||
                    // ownerBandIndex == -1.
                    if (column.Visible && column.OwnerBand.Index == ownerBandIndex || ownerBandIndex == -1)
                    {
                        list.Add(column);
                    }
                }
                else if (ownerBandIndex == -1)
                {
                    list.Add(column);
                }
            }
            return list;
        }

        public static string FixCaption(string caption)
        {
            // Every "<br>" in any letter case becomes a newline, so "Net<BR>Profit" is split into
            // "Net" and "Profit" on two lines.
            return Regex.Replace(caption, "<br>", Convert.ToString('\n'),
                RegexOptions.IgnoreCase);
        }

        private static object[] ConvertToArray(string str)
        {
            // All leading and trailing '{' and '}' characters are trimmed first, so "{a,b}"
            // reaches ParseParametersToList as "a,b".
            return ParserBase.ParseParametersToList(str.Trim(new char[] { '{', '}' })).ToArray();
        }
    }
}

/*
 * Fills a worksheet from a GTH cell formula. It splits the formula's quoted arguments into named
 * parameter lists and groups the requested indicators by data source. It then fetches one DataSet
 * per source, filtered by securities and trading days, merges them on trading day plus security
 * code, and writes the values out as a cross table. The RESULTFORMAT argument picks whether the
 * table is centred on indicators or on securities. The headers built by GetRangesDesc must match
 * the width of the array built by FormatDataByIndexes or FormatDataBySecu. Several helpers rewrite
 * the shared parameter arrays in place, so the call order in ParseAndFillData matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brivovo.Renmevio.Office.Core.Entity;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Analysis.GetParameter;
using System.Collections;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using System.Data;
using Brivovo.Renmevio.Analysis.Controls.Assist;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Tools.IndexManager.CacheMgr;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.Office.App.Base;

namespace Brivovo.Renmevio.Excel.BLL.CellParser
{
    /// <summary>
    /// GTH函数报表解析
    /// </summary>
    public class CellParser_GTH : CellParserBase
    {
        public static int DeleteRows;

        /// <summary>
        /// 取数并填充
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="singleCell"></param>
        public override void Run(Microsoft.Office.Interop.Excel.Worksheet worksheet, Microsoft.Office.Interop.Excel.Range singleCell)
        {
            // Screen updating is switched off only while the sheet is filled. Any exception is
            // logged and swallowed, so the caller never sees a failure.
            try
            {
                ExcelGlobals.Application.ScreenUpdating = false;
                ParseAndFillData(worksheet, singleCell);
            }
            catch (Exception ex)
            {
                LoggerHelper.WirteError(ex);
            }
            finally
            {
                // Runs on success and failure alike, so Excel never stays frozen and the progress
                // dialog is always closed.
                ExcelGlobals.Application.ScreenUpdating = true;
                DialogShow.Instance.Close();
            }
        }

        /// <summary>
        /// 解析并填充
        /// </summary>
        /// <param name="worksheet">活动工作表</param>
        /// <param name="singleCell">活动单元格</param>
        private static void ParseAndFillData(Microsoft.Office.Interop.Excel.Worksheet worksheet, Microsoft.Office.Interop.Excel.Range singleCell)
        {
            // This placeholder is replaced through the ref argument by the split argument strings.
            // If the formula text is empty it stays seven nulls, the dictionary stays empty, and
            // the lookups below throw into Run's handler.
            string[] dataSourceParamStr = new string[7];
            string funString = ParseCellReferencedValue(worksheet, singleCell.Formula.ToString());
            // The names are bound by position to the formula's arguments, so the formula must
            // supply all eight in this order. RESULTFORMAT is read unconditionally below.
            IDictionary<string, string[]> funParameterMaps = ConvertToParamterList(funString
                , new object[]{"SECUCODE","ENGABBR","BEGINDATE","ENDDATE","FREQUENCY","AAYPATTERN","AAYBENCHMARK","RESULTFORMAT"}
                , ref dataSourceParamStr);

            // Index 1 is the raw comma-separated indicator abbreviation list. The result maps each
            // data source name to the abbreviations it serves.
            Hashtable dtMpDatasource = SelectIndexesColumnGroupByDataSource(dataSourceParamStr[1]);

            // Index 0 already holds codes converted by ConvertToParamterList. RemoveSuffixString
            // quotes each one, so "A,B" becomes 'A','B' inside the IN clause.
            DQParameter paramSecuFilter = DQParameter.FromString(string.Format("SECUCODE IN ({0})", RemoveSuffixString(dataSourceParamStr[0])));
            DateTime dtBegin = Convert.ToDateTime(funParameterMaps["BEGINDATE"][0]);
            DateTime dtEnd = Convert.ToDateTime(funParameterMaps["ENDDATE"][0]);
            string dateFilter = GetDateFilterfrequencyParam(dtBegin, dtEnd, funParameterMaps["FREQUENCY"][0]);
            DQParameter paramDatasource = null;
            // A null filter means the frequency has no stepping rule. In that case every row
            // between the two dates is requested instead of sampled trading days.
            if (dateFilter != null)
            {
                paramDatasource = DQParameter.FromString(string.Format("TRADINGDAY IN ({0})"
                    , dateFilter));
            }
            else
            {
                paramDatasource = DQParameter.FromString(string.Format("TRADINGDAY BETWEEN '{0}' AND '{1}'"
                    , funParameterMaps["BEGINDATE"][0]
                    , funParameterMaps["ENDDATE"][0]));
            }
            //数据准备
            List<DataSet> dataSetSource = dtMpDatasource.Cast<System.Collections.DictionaryEntry>().Select(datasourceRecord =>
            {
                // One query is made per data source key, and every query shares the same date and
                // security filters.
                return DataSource.GetData(datasourceRecord.Key.ToString(), paramDatasource, paramSecuFilter);
            }).ToList();
            // This must run before ExchangeIndexesContext, which overwrites the ENGABBR array with
            // display names. The merge needs the original abbreviations to find field names.
            DataTable dtFliter = MargerDataSource(dataSetSource, dtMpDatasource, funParameterMaps["ENGABBR"]);

            string resultFormat = funParameterMaps["RESULTFORMAT"][0].Trim().ToUpper();
            // Any RESULTFORMAT value other than INDEX, after trimming and upper-casing, produces
            // the securities-centred layout.
            if ("INDEX".Equals(resultFormat))
            {
                //以指标为中心进行交叉报表
                string[] indexes = ExchangeIndexesContext(funParameterMaps["ENGABBR"]);
                // Both Exchange helpers replace the entries of the dictionary's own arrays.
                // GetRangesDesc then sorts the securities array in place as well.
                string[] secus = ExchangeSecuContext(funParameterMaps["SECUCODE"]);
                DescRanges descRangeDesc = GetRangesDesc(indexes, secus, HQExportFormat.IndexCentered);
                object[,] datas = FormatDataByIndexes(dtFliter, secus.Length, indexes.Length);
                ExportData(descRangeDesc, datas, singleCell);
            }
            else
            {
                //以证券为中心进行交叉报表
                string[] indexes = ExchangeIndexesContext(funParameterMaps["ENGABBR"]);
                string[] secus = ExchangeSecuContext(funParameterMaps["SECUCODE"]);
                DescRanges descRangeDesc = GetRangesDesc(indexes, secus, HQExportFormat.SecuCentered);
                object[,] datas = FormatDataBySecu(dtFliter, secus.Length, indexes.Length);
                ExportData(descRangeDesc, datas, singleCell);
            }

            

        }
        /// <summary>
        /// 证券转码
        /// </summary>
        /// <param name="secuArray"></param>
        /// <returns></returns>
        private static string[] ExchangeSecuContext(string[] secuArray)
        {
            // When the mapping cache is absent, the codes are returned unchanged.
            Hashtable secuMap = Brivovo.Renmevio.Office.Core.Utils.DomainCache.GetData("SecucodeMappingCode") as Hashtable;
            if (secuMap != null)
            {
                for (int h = 0; h < secuArray.Length; h++)
                {
                    string secuCode = secuArray[h];
                    // Codes with no mapping keep their original text, so a partial map yields
                    // mixed codes and names.
                    if (secuMap.ContainsKey(secuCode))
                    {
                        secuArray[h] = secuMap[secuCode] as string;
                    }
                }
            }
            return secuArray;
        }

        /// <summary>
        /// 指标转码
        /// </summary>
        /// <param name="indexesArray"></param>
        /// <returns></returns>
        private static string[] ExchangeIndexesContext(string[] indexesArray)
        {
            Hashtable nameMaps = new Hashtable();
            // Hashtable.Add throws on a repeated key, so each requested abbreviation must occur at
            // most once in the indicator cache.
            DataCache.Indexes.AsEnumerable()
                .Where(itemRow => indexesArray.Contains(itemRow["ENGABBR"]))
                .ToList().ForEach(drow => nameMaps.Add(drow["ENGABBR"], drow["INDICATORNAME"]));
            for (int a = 0; a < indexesArray.Length; a++)
            {
                string indexes = indexesArray[a];
                if (nameMaps.ContainsKey(indexes))
                {
                    // Unmatched abbreviations stay as given. The array passed in is modified and
                    // returned.
                    indexesArray[a] = nameMaps[indexes] as string;
                }
            }

            return indexesArray;
        }

        /// <summary>
        /// 结果格式数据
        /// </summary>
        /// <param name="indexesArray"></param>
        /// <param name="secuArray"></param>
        /// <param name="hf"></param>
        /// <returns></returns>
        private static DescRanges GetRangesDesc(string[] indexesArray, string[] secuArray, HQExportFormat hf)
        {
            DescRanges descRanges = new DescRanges();
            // The sort is in place, so the caller's securities array is reordered too.
            Array.Sort(secuArray, (p1, p2) => p1.CompareTo(p2));
            string[] headerText = null;
            string[] rowHeaderText = null;
            // With two indicators and three securities in IndexCentered mode, row 0 holds two
            // cells that each span three columns. Row 1 repeats the three securities twice, giving
            // six data columns. The export array adds a date column in front of these.
            if (hf == HQExportFormat.IndexCentered)
            {
                headerText = indexesArray;
                rowHeaderText = secuArray;
            }
            else
            {
                headerText = secuArray;
                rowHeaderText = indexesArray;
            }

            for (int g = 0; g < headerText.Length; g++)
            {
                string index = headerText[g];
                DescRange drange = new DescRange()
                {
                    Colspan = rowHeaderText.Count(),
                    Style = "100",
                    Text = index,
                    RowNum = 0,
                    Newlines = false
                };

                // Header row 0 has one cell per header item, and each cell spans the full count of
                // row-header items beneath it.
                descRanges.Items.Add(drange);
            }
            for (int i = 0; i < headerText.Length; i++)
            {
                for (int j = 0; j < rowHeaderText.Length; j++)
                {
                    string index = rowHeaderText[j];
                    // Row 1 repeats every row-header item under each header item. Newlines is true
                    // only for the first cell, which starts the second header line.
                    DescRange drange = new DescRange()
                    {
                        Colspan = 1,
                        Style = "101",
                        Text = index,
                        RowNum = 1,
                        Newlines = i == 0 && j == 0
                    };

                    descRanges.Items.Add(drange);
                }
            }
            return descRanges;
        }

        /// <summary>
        /// 合并数据源
        /// </summary>
        /// <param name="dataSetSource"></param>
        /// <param name="dsMapIndex"></param>
        /// <returns></returns>
        private static DataTable MargerDataSource(List<DataSet> dataSetSource, Hashtable dsMapIndex, string[] indexesArray)
        {
            Hashtable indexesFieldNameMaps = new Hashtable();

            //缓存指标字典字段名
            DataCache.Indexes.AsEnumerable()
                .Where(itemRow => dsMapIndex.Contains(itemRow["DATASOURCEENGNAME"]) && !string.IsNullOrEmpty(Convert.ToString(itemRow["ENGABBR"])) && dsMapIndex[itemRow["DATASOURCEENGNAME"]].ToString().Contains(itemRow["ENGABBR"].ToString()))
                .ToList()
                .ForEach(drow => indexesFieldNameMaps.Add(drow["ENGABBR"], drow["FIELDNAME"]));

            DataTable dtResult = null;
            foreach (DataSet dset in dataSetSource)
            {
                DataTable dtResultTable = new DataTable();
                if (dset.Tables.Count > 0)
                {
                    // A DataSet with no table gets an empty one. The later steps index Tables[0]
                    // and need the key columns to exist.
                    dtResultTable = dset.Tables[0];
                }
                else
                {
                    dset.Tables.Add(dtResultTable);
                }
                if (!dtResultTable.Columns.Contains("TRADINGDAY"))
                {
                    dtResultTable.Columns.Add("TRADINGDAY", typeof(string));
                }
                if (!dtResultTable.Columns.Contains("SECUCODE"))
                {
                    dtResultTable.Columns.Add("SECUCODE", typeof(decimal));
                }
            }
            dataSetSource.ForEach(ds =>
            {
                // The composite key of trading day and security code lets Merge fold rows from
                // different sources into one row per day and security.
                ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["TRADINGDAY"], ds.Tables[0].Columns["SECUCODE"] };
            });

            foreach (DataSet ds in dataSetSource)
            {
                if (dtResult == null)
                {
                    dtResult = ds.Tables[0];
                }
                else
                {
                    // Merging into the first source's table adds missing columns with their keys.
                    // Rows whose key matches an existing row are combined rather than appended.
                    dtResult.Merge(ds.Tables[0], false, MissingSchemaAction.AddWithKey);
                }

            }
            if (dtResult != null)
            {
                // TRADINGDAY has no direction, so it sorts ascending, then SECUCODE. ToTable
                // copies the rows into that order. Both format methods rely on rows being grouped
                // by date.
                dtResult.DefaultView.Sort = string.Format("{0},{1} ASC", "TRADINGDAY", "SECUCODE");
                dtResult = dtResult.DefaultView.ToTable();
            }

            DataTable dtBySort = new DataTable();
            if (dtResult != null)
            {
                // Columns are added in the order the user requested the indicators. Abbreviations
                // with no field in the merged data are skipped.
                foreach (string idx in indexesArray)
                {
                    string fieldName = indexesFieldNameMaps[idx] as string;
                    if (dtResult.Columns.Contains(fieldName))
                    {
                        dtBySort.Columns.Add(new DataColumn(fieldName, dtResult.Columns[fieldName].DataType));
                    }
                }
                dtBySort.Columns.Add("TRADINGDAY", dtResult.Columns["TRADINGDAY"].DataType);
                // Ignore drops every column not added above, including SECUCODE. The result
                // therefore holds the indicator fields followed by TRADINGDAY, with rows in sorted
                // order.
                dtBySort.Merge(dtResult, true, MissingSchemaAction.Ignore);
                
            }
            return dtBySort;
        }

        /// <summary>
        /// Builds an array with one row per distinct trading day. Column 0 holds the date, and each
        /// indicator then takes a block of secuCount columns, with one column per security inside
        /// it. Each date must have at most secuCount rows, ordered as the securities should appear.
        /// </summary>
        private static object[,] FormatDataByIndexes(DataTable dtSource, int secuCount, int indexesCount)
        {

            IList<string> dtRequence = new List<string>();
            foreach (DataRow drow in dtSource.Rows)
            {
                string dateValue = Convert.ToString(drow["TRADINGDAY"]);
                if (!dtRequence.Contains(dateValue))
                {
                    dtRequence.Add(dateValue);
                }
            }

            // For example, two securities and two indicators give a width of 2*2+1 = 5 columns.
            object[,] result = new object[dtRequence.Count, indexesCount * secuCount + 1];
            int currentIndex = -1;
            string curDate = string.Empty;
            foreach (DataRow drow in dtSource.Rows)
            {
                string dateValue = Convert.ToDateTime(drow["TRADINGDAY"]).ToString("yyyy-MM-dd");
                // Because rows are sorted by date, the row index only advances when the date
                // changes. Column 0 is filled once per date.
                if (string.Compare(curDate, dateValue) != 0)
                {
                    currentIndex++;
                    curDate = dateValue;
                    result[currentIndex, 0] = dateValue;
                }

            }

            int starPos = 1;
            string curColumn = string.Empty;
            int currentIdxDate = -1;
            foreach (var column in dtSource.Columns)
            {
                DataColumn dcolumn = (DataColumn)column;
                if (dcolumn.ColumnName == "TRADINGDAY")
                {
                    continue;
                }
                curColumn = string.Empty;
                int subpos = starPos;
                currentIdxDate = -1;
                foreach (DataRow drow in dtSource.Rows)
                {
                    // On each date change the write position resets to the start of the current
                    // indicator's block. Successive rows of that date then fill the block left to
                    // right.
                    if (string.Compare(curColumn, Convert.ToString(drow["TRADINGDAY"])) != 0)
                    {
                        subpos = starPos;
                        currentIdxDate++;
                        curColumn = Convert.ToString(drow["TRADINGDAY"]);
                    }
                    result[currentIdxDate, subpos] = Convert.ToString(drow[dcolumn.ColumnName]);
                    subpos++;
                }
                // In the five-column example, the first indicator fills columns 1 and 2 and the
                // second fills columns 3 and 4.
                starPos = starPos + secuCount;


            }
            return result;
        }

        /// <summary>
        /// Uses the same shape as FormatDataByIndexes, but within each date every row (one per
        /// security) writes all of its indicator values next to each other. This matches the
        /// securities-centred headers, where each security spans the indicator count.
        /// </summary>
        private static object[,] FormatDataBySecu(DataTable dtSource, int secuCount, int indexesCount)
        {

            IList<string> dtRequence = new List<string>();
            foreach (DataRow drow in dtSource.Rows)
            {
                string dateValue = Convert.ToString(drow["TRADINGDAY"]);
                if (!dtRequence.Contains(dateValue))
                {
                    dtRequence.Add(dateValue);
                }
            }

            object[,] result = new object[dtRequence.Count, indexesCount * secuCount + 1];
            int currentIndex = -1;
            string curDate = string.Empty;
            foreach (DataRow drow in dtSource.Rows)
            {
                string dateValue = Convert.ToDateTime(drow["TRADINGDAY"]).ToString("yyyy-MM-dd");
                if (string.Compare(curDate, dateValue) != 0)
                {
                    currentIndex++;
                    curDate = dateValue;
                    result[currentIndex, 0] = dateValue;
                }

            }


            curDate = string.Empty;
            currentIndex = -1;
            int starPos = 1;
            foreach (DataRow drow in dtSource.Rows)
            {
                
                // The position resets to column 1 for each new date. Later rows of the same date
                // continue from where the previous row stopped.
                if (string.Compare(curDate, Convert.ToString(drow["TRADINGDAY"])) != 0)
                {
                    currentIndex++;
                    starPos = 1;
                    curDate = Convert.ToString(drow["TRADINGDAY"]);
                
                }

                foreach (DataColumn dcolumn in dtSource.Columns)
                {
                    if (dcolumn.ColumnName == "SECUCODE" || dcolumn.ColumnName == "TRADINGDAY")
                    {
                        continue;
                    }
                    // With two indicators, the first row of a date fills columns 1 and 2 and the
                    // second row fills columns 3 and 4.
                    result[currentIndex, starPos] = Convert.ToString(drow[dcolumn.ColumnName]);

                    starPos++;
                }
                
            }

            return result;
        }

        /// <summary>
        /// 获取参数过滤条件
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="df"></param>
        /// <returns></returns>
        private static string GetDateFilterfrequencyParam(DateTime dtBegin, DateTime dtEnd, string df)
        {
            List<DateTime> paramResult = new List<DateTime>();
            // The frequency text is trimmed and lower-cased before Enum.Parse. A value that does
            // not parse throws, and Run's handler catches it.
            DateFrequency frequency = (DateFrequency)Enum.Parse(typeof(DateFrequency), df.Trim().ToLower());
            DateTime tempEndDate = dtEnd;
            // Dates are sampled backwards from the end date. A sample that is not a trading day is
            // dropped rather than moved. Weekly stepping checks E, E-7, E-14 and so on while the
            // date is still on or after the begin date.
            while (dtBegin <= tempEndDate)
            {
                if (ParameterTool.IsTradingDay(tempEndDate))
                {
                    paramResult.Add(tempEndDate);
                }
                switch (frequency)
                {
                    case DateFrequency.W:
                        tempEndDate = tempEndDate.AddDays(-7);
                        break;
                    case DateFrequency.M:
                        tempEndDate = tempEndDate.AddMonths(-1);
                        break;
                    case DateFrequency.Y:
                        tempEndDate = tempEndDate.AddYears(-1);
                        break;
                    // For any other parsed member, the method returns null on the first pass. The
                    // caller then falls back to a BETWEEN range.
                    default:
                        return null;
                }
            }
            StringBuilder paramBuilder = new StringBuilder();
            paramResult.ForEach(date =>
            {
                paramBuilder.AppendFormat("'{0:yyyy-MM-dd}',", date);
            });
            // Dates are emitted newest first, as quoted yyyy-MM-dd strings joined by commas, ready
            // for an IN clause.
            return paramBuilder.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 根据指标信息取数据源分组编码
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private static Hashtable SelectIndexesColumnGroupByDataSource(string expression)
        {
            // The input "A,B" becomes 'A','B', with any embedded single quote doubled, for the
            // DataTable.Select filter.
            string exps = string.Format("'{0}'", expression.Replace("'", "''").Replace(",", "','"));
            DataRow[] indexRowArray = DataCache.Indexes.Select(string.Format("ENGABBR IN ({0})", exps));
            Hashtable dsMapIndexes = new Hashtable();
            foreach (DataRow row in indexRowArray)
            {
                string key = Convert.ToString(row["DATASOURCEENGNAME"]);
                // The result is grouped by data source name. Each value is a comma-joined string
                // of that source's abbreviations, which MargerDataSource searches with a substring
                // test.
                if (!dsMapIndexes.ContainsKey(key))
                {
                    dsMapIndexes.Add(key, Convert.ToString(row["ENGABBR"]).Trim());
                }
                dsMapIndexes[key] = dsMapIndexes[key] + "," + Convert.ToString(row["ENGABBR"]).Trim();
            }
            return dsMapIndexes;
        }

        /// <summary>
        /// 去掉字符串后面额外的逗号
        /// </summary>
        /// <param name="expStr"></param>
        /// <returns></returns>
        private static string RemoveSuffixString(string expStr)
        {
            // For empty or null input this returns an empty string, which produces an empty IN
            // list.
            if (!string.IsNullOrEmpty(expStr))
            {
                return string.Format("'{0}'", expStr.Replace("'", "''").Replace(",", "','"));
            }
            return string.Empty;
        }

        /// <summary>
        /// 返回真正的参数个数
        /// </summary>
        /// <param name="paramsObj"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static object[] GetNeedParamters(object[] paramsObj, int count)
        {
            object[] funArguments = paramsObj.Clone() as object[];

            for (int j = 0; j < funArguments.Length - count; j++)
            {
                funArguments.First();
            }
            return funArguments;
        }

        /// <summary>
        /// 将函数公式中的解析出相关参数列表集
        /// </summary>
        /// <param name="funString"></param>
        /// <param name="paramName"></param>
        /// <param name="dataSourceParamStr">数据源参数对照字符串</param>
        /// <returns>函数参数列表集</returns>
        private static IDictionary<string, string[]> ConvertToParamterList(string funString, object[] paramName, ref string[] dataSourceParamStr)
        {
            IDictionary<string, string[]> parameterMaps = new Dictionary<string, string[]>();
            if (!string.IsNullOrEmpty(funString))
            {
                // Only the text between the first opening and the last closing parenthesis is
                // kept. Braces and the outer double quotes are stripped.
                int index = funString.IndexOf("(");
                int dot = funString.LastIndexOf(")");
                string params_ = funString.Substring(index + 1, dot - index - 1).Replace("{", string.Empty).Replace("}", string.Empty).Trim('"');
                // Arguments are separated by "," including the quotes. For input "A,B","C", the
                // trimmed text A,B","C splits into A,B and C. Commas inside an argument are kept
                // for the later split.
                dataSourceParamStr = params_.Split(new string[] { "\",\"" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder secu_buil = new StringBuilder();
                // Each security in the first argument is converted through
                // KeyboardElves.GetSecucode before the list is rebuilt. The caller therefore gets
                // converted codes both in the ref array and in the SECUCODE entry.
                string[] secu_s = dataSourceParamStr[0].Split(new char[] { ',' });
                foreach (string s in secu_s)
                {
                    secu_buil.Append(KeyboardElves.GetSecucode(s));
                    secu_buil.Append(",");
                }
                dataSourceParamStr[0] = secu_buil.ToString().TrimEnd(',');
                for (int i = 0; i < dataSourceParamStr.Length; i++)
                {

                    string[] paramValue = dataSourceParamStr[i].Split(new char[] { ',' });
                    // Names are matched by position, so more arguments than names throws. Fewer
                    // arguments leave later names absent from the dictionary.
                    parameterMaps.Add(paramName[i].ToString(), paramValue);
                }
            }
            return parameterMaps;
        }
    }
}

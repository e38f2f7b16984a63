/*
 * Turns the formula in one worksheet cell into a horizontal quote table. ParseAndFillData splits
 * the formula's quoted arguments into named parameter arrays and groups the requested indicators
 * by the data source that provides them. It then fetches one DataSet per source, filtered by
 * security codes and trading days. MargerDataSource joins those sets on TRADINGDAY and SECUCODE.
 * GetRangesDesc builds a two-row header, and FormatDataByIndexes or FormatDataBySecu lays the
 * joined table out as a grid with one row per date. RESULTFORMAT picks the layout, and the header
 * and grid are handed with the cell to ExportData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Brivovo.Renmevio.Analysis.GetParameter;
using Brivovo.Renmevio.Office.Core;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.Tools.IndexManager.CacheMgr;
using Brivovo.Renmevio.Office.Core.Entity;


namespace Brivovo.Renmevio.Excel.BLL.QuotesGraphicsExport
{
    using Excel = Microsoft.Office.Interop.Excel;

    //生成的报表格式分为横版两种展示形式：[横版](1.以证券作为第一行分块，指标作为第二行分块；2.以指标作为第一行分块，证券作为第二行分块)，
    //2.工具将获得的原始数据转换为以横版导出所需格式的数据；

    public partial class QuotesGraphicsExport
    {
        /// <summary>
        /// The order of names in paramsObj must match the order of the formula's arguments, because
        /// ConvertToParamterList pairs them by position. Bad dates or an unknown frequency name
        /// raise an exception here.
        /// </summary>
        public static void ParseAndFillData(Excel.Worksheet worksheet, Excel.Range singleCell)
        {
            // ConvertToParamterList replaces this array when the formula text is not empty.
            // Afterwards index 0 holds the converted security codes and index 1 the indicator
            // abbreviations.
            string[] dataSourceParamStr = new string[7];
            string funString = CellParser.CellParserBase.ParseCellReferencedValue(worksheet, singleCell.Formula.ToString());
            // Positional names: the first formula argument becomes SECUCODE, the second ENGABBR,
            // and so on.
            object[] paramsObj = new object[] { "SECUCODE", "ENGABBR", "BEGINDATE", "ENDDATE", "FREQUENCY", "AAYPATTERN", "AAYBENCHMARK", "RESULTFORMAT" };

            IDictionary<string, string[]> dataSourceParam = ConvertToParamterList(funString, paramsObj, ref dataSourceParamStr);
            // Maps each data source name to a comma-joined string of the requested abbreviations
            // it serves. One query is issued per key below.
            Hashtable dataSourceMapColumns = SelectIndexesColumnGroupByDataSource(dataSourceParamStr[1]);
            // For example, converted codes 1,2 give the filter SECUCODE IN ('1','2').
            DQParameter paramSecuFilter = DQParameter.FromString(string.Format("SECUCODE IN ({0})", RemoveSuffixString(dataSourceParamStr[0])));

            DateTime beginDate = Convert.ToDateTime(dataSourceParam["BEGINDATE"][0]);
            DateTime endDate = Convert.ToDateTime(dataSourceParam["ENDDATE"][0]);
            // Returns a quoted list of sampled trading days, or null for a frequency that has no
            // step of its own. On null the whole range is queried with BETWEEN.
            string dateFilter = GetDateFilterfrequencyParam(beginDate, endDate, dataSourceParam["FREQUENCY"][0]);
            DQParameter paramDatasource = dateFilter != null
                                            ? DQParameter.FromString(string.Format("TRADINGDAY IN ({0})", dateFilter))
                                            : DQParameter.FromString(
                                                string.Format(
                                                    "TRADINGDAY BETWEEN '{0}' AND '{1}'",
                                                    dataSourceParam["BEGINDATE"][0],
                                                    dataSourceParam["ENDDATE"][0]
                                                    )
                                                );

            //将多次数据提供的结果合并在一张表里
            List<DataSet> dsList = dataSourceMapColumns
                .Cast<DictionaryEntry>()
                .Select(datasourceRecord => DataSource.GetData(datasourceRecord.Key.ToString(), paramDatasource, paramSecuFilter))
                .ToList();

            // The merged table is sorted by date and then security, and it keeps only the
            // requested indicator columns plus TRADINGDAY.
            DataTable dtSource = MargerDataSource(dsList, dataSourceMapColumns, dataSourceParam["ENGABBR"]);


            #region 给单元格赋值
            // Only the value INDEX, in any case and with spaces trimmed, chooses the
            // indicator-first layout. Any other value falls through to the security-first layout.
            string resultFormat = dataSourceParam["RESULTFORMAT"][0].ToUpper().Trim();

            DescRanges range = null;
            object[,] valueRange = null;

            switch (resultFormat)
            {
                //按照指标导出
                case "INDEX":
                    {
                        // ExchangeIndexesContext overwrites the ENGABBR array in place with
                        // display names, so it must run after MargerDataSource has used the
                        // abbreviations. OptimizeCount puts indicators on the top header row with
                        // securities beneath each one.
                        range = GetRangesDesc(ExchangeIndexesContext(dataSourceParam["ENGABBR"]), ExchangeSecuContext(dataSourceParam["SECUCODE"]), HQExportFormat.OptimizeCount);
                            valueRange = FormatDataByIndexes(dtSource, dataSourceParam["SECUCODE"].Length, dataSourceParam["ENGABBR"].Length);
                        break;
                    }
                //按照证券导出
                default:
                    {
                        // OptimizeSpace reverses the header: securities go on top, with indicators
                        // beneath each one.
                        range = GetRangesDesc(ExchangeIndexesContext(dataSourceParam["ENGABBR"]), ExchangeSecuContext(dataSourceParam["SECUCODE"]), HQExportFormat.OptimizeSpace);
                            valueRange = FormatDataBySecu(dtSource, dataSourceParam["SECUCODE"].Length, dataSourceParam["ENGABBR"].Length);
                        break;
                    }
            }

            ExportData(range, valueRange, singleCell);
            #endregion
        }


        #region Fun
        //横版[1.按照证券导出]，返回对应结果集
        private static object[,] FormatDataBySecu(DataTable dtSource, int secuCount, int indexesCount)
        {
            // Counts distinct raw TRADINGDAY values to size the grid. There is one row per date,
            // one date column, and indexesCount*secuCount value columns. For example, 2 securities
            // and 3 indicators give 7 columns.
            IList<string> dates = new List<string>();
            foreach (DataRow row in dtSource.Rows)
            {
                string date = Convert.ToString(row["TRADINGDAY"]);
                if (!dates.Contains(date))
                    dates.Add(date);
            }
            object[,] valueRange = new object[dates.Count, indexesCount * secuCount + 1];
            int rowIndex = -1;
            string dateString = string.Empty;
            // First pass writes each new date into column 0. It relies on rows being sorted by
            // TRADINGDAY, so each date forms one contiguous run.
            foreach (DataRow row in dtSource.Rows)
            {
                string currentDate = Convert.ToDateTime(row["TRADINGDAY"]).ToString("yyyy-MM-dd");
                if (string.Compare(dateString, currentDate) != 0)
                {
                    rowIndex++;
                    dateString = currentDate;
                    valueRange[rowIndex, 0] = currentDate;
                }
            }

            dateString = string.Empty;
            rowIndex = -1;
            int pos = 1;

            // Second pass: within a date each row is one security, and its values are written left
            // to right. Columns are therefore grouped by security, then indicator. With securities
            // A,B and indicators X,Y, columns 1 to 4 are A.X, A.Y, B.X, B.Y.
            foreach (DataRow row in dtSource.Rows)
            {
                if (string.Compare(dateString, Convert.ToString(row["TRADINGDAY"])) != 0)
                {
                    rowIndex++;
                    pos = 1;
                    dateString = Convert.ToString(row["TRADINGDAY"]);
                }

                foreach (DataColumn col in dtSource.Columns)
                {
                    // Skips the key columns, so only indicator values fill the grid.
                    if (col.ColumnName != "SECUCODE" && col.ColumnName != "TRADINGDAY")
                    {
                        valueRange[rowIndex, pos] = Convert.ToString(row[col.ColumnName]);
                        pos++;
                    }
                }
            }

            return valueRange;
        }


        //竖版指标取中文名称
        private static string[] ExchangeIndexesContext(string[] indexesArray)
        {
            // Looks up INDICATORNAME in the cached indicator table for each requested
            // abbreviation. The caller's array is rewritten in place and also returned, and
            // abbreviations with no match keep their text.
            Hashtable nameMaps = new Hashtable();
            DataCache.Indexes.AsEnumerable().Where(itemRow => indexesArray.Contains(itemRow["ENGABBR"]))
                .ToList().ForEach(drow =>
                                  nameMaps.Add(drow["ENGABBR"], drow["INDICATORNAME"]));
            for (int i = 0; i < indexesArray.Length; i++)
            {
                string engAbbr = indexesArray[i];
                if (nameMaps.ContainsKey(engAbbr))
                {
                    indexesArray[i] = nameMaps[engAbbr] as string;
                }
            }
            return indexesArray;
        }


        //横版[2.按照指标导出]，返回对应结果集
        private static object[,] FormatDataByIndexes(DataTable dtSource, int secuCount, int indexesCount)
        {
            // Sizes the grid the same way as the by-security layout: one row per distinct date and
            // indexesCount*secuCount+1 columns.
            IList<string> dates = new List<string>();
            foreach (DataRow row in dtSource.Rows)
            {
                string date = Convert.ToString(row["TRADINGDAY"]);
                if (!dates.Contains(date))
                    dates.Add(date);
            }
            object[,] valueRange = new object[dates.Count, indexesCount * secuCount + 1];
            int rowIndex = -1;
            string dateString = string.Empty;
            foreach (DataRow row in dtSource.Rows)
            {
                string currentDate = Convert.ToDateTime(row["TRADINGDAY"]).ToString("yyyy-MM-dd");
                if (string.Compare(dateString, currentDate) != 0)
                {
                    rowIndex++;
                    dateString = currentDate;
                    valueRange[rowIndex, 0] = currentDate;
                }
            }

            // Walks the table column by column. Each non-TRADINGDAY column is one indicator and
            // fills a block of secuCount grid columns starting at pos. Within a date, consecutive
            // rows (securities) fill tempPos, tempPos+1 and so on. With indicators X,Y and
            // securities A,B, columns 1 to 4 are X.A, X.B, Y.A, Y.B.
            int pos = 1;
            foreach (DataColumn col in dtSource.Columns)
            {
                if (col.ColumnName != "TRADINGDAY")
                {
                    dateString = string.Empty;
                    int tempPos = pos;
                    rowIndex = -1;
                    foreach (DataRow row in dtSource.Rows)
                    {
                        if (string.Compare(dateString, Convert.ToString(row["TRADINGDAY"])) != 0)
                        {
                            tempPos = pos;//跳转到下一个column的列index
                            rowIndex++;
                            dateString = Convert.ToString(row["TRADINGDAY"]);
                        }
                        valueRange[rowIndex, tempPos] = Convert.ToString(row[col.ColumnName]);
                        tempPos++;
                    }
                    // Moves to the next indicator's block, which holds only as many rows per date
                    // as there are securities.
                    pos += secuCount;
                }
            }

            return valueRange;
        }


        //检索横向证券字段加子空间
        private static string[] ExchangeSecuContext(string[] secuArray)
        {
            // When the domain cache holds no mapping table, the codes are returned unchanged.
            // Mapped codes overwrite the caller's array in place.
            Hashtable mapCodes = DomainCache.GetData("SecucodeMappingCode") as Hashtable;
            if (mapCodes != null)
            {
                for (int i = 0; i < secuArray.Length; i++)
                {
                    string secuCode = secuArray[i];
                    if (mapCodes.ContainsKey(secuCode))
                    {
                        secuArray[i] = mapCodes[secuCode] as string;
                    }
                }
            }
            return secuArray;
        }



        //获取表头格式
        private static DescRanges GetRangesDesc(string[] indexesArray, string[] secuArray, HQExportFormat hf)
        {
            DescRanges ranges = new DescRanges();
            // Sorts the security labels in place with a culture-sensitive string comparison, which
            // also reorders the caller's SECUCODE array.
            Array.Sort(secuArray, (p1, p2) => p1.CompareTo(p2));

            string[] first = indexesArray;
            string[] second = secuArray;

            // OptimizeCount puts indicators in header row 0 and securities in row 1. Any other
            // value swaps them.
            if (hf == HQExportFormat.OptimizeCount)
            {
                first = indexesArray;
                second = secuArray;
            }
            else
            {
                first = secuArray;
                second = indexesArray;
            }

            // Row 0 gets one cell per top-level item, each spanning as many columns as there are
            // second-level items. For example, 2 indicators and 3 securities give two cells with
            // Colspan 3.
            for (int firstIndex = 0; firstIndex < first.Length; firstIndex++)
            {
                string firstRow = first[firstIndex];
                DescRange firstRange = new DescRange()
                                                  {
                                                      Colspan = second.Count(),
                                                      Style = "100",
                                                      Text = firstRow,
                                                      RowNum = 0,
                                                      Newlines = false
                                                  };
                ranges.Items.Add(firstRange);
            }

            // Row 1 repeats the second-level labels under every top cell, giving
            // first.Length*second.Length single-column cells. Only the very first of them is
            // flagged Newlines, which marks where the second header row begins.
            for (int firstIndex = 0; firstIndex < first.Length; firstIndex++)
            {
                for (int secondIndex = 0; secondIndex < second.Length; secondIndex++)
                {
                    string secondRow = second[secondIndex];
                    DescRange secondRange = new DescRange()
                                                       {
                                                           Colspan = 1,
                                                           Style = "101",
                                                           Text = secondRow,
                                                           RowNum = 1,
                                                           Newlines = firstIndex == 0 && secondIndex == 0 ? true : false
                                                       };
                    ranges.Items.Add(secondRange);
                }
            }

            return ranges;
        }


        //将每个数据提供方法返回的结果集按照日期组织在同一张表里
        private static DataTable MargerDataSource(List<DataSet> dataSetSource, Hashtable dsMapIndex, string[] indexesArray)
        {
            // Maps each abbreviation to its FIELDNAME. Only indicators whose source was queried
            // and whose abbreviation appears in that source's joined string are included, and that
            // check is a substring Contains on the comma-joined text.
            Hashtable indexesFieldNameMaps = new Hashtable();

            DataCache.Indexes.AsEnumerable().Where(itemRow => dsMapIndex.Contains(itemRow["DATASOURCEENGNAME"])
                                    && !string.IsNullOrEmpty(Convert.ToString(itemRow["ENGABBR"]))
                                    && dsMapIndex[itemRow["DATASOURCEENGNAME"]].ToString().Contains(itemRow["ENGABBR"].ToString()))
                            .ToList().ForEach(drow => indexesFieldNameMaps.Add(drow["ENGABBR"], drow["FIELDNAME"]));


            //每张DataSet预先加入公共列
            foreach (DataSet ds in dataSetSource)
            {
                // A source that returned no table gets an empty one. This gives every set a
                // Tables[0] with both key columns, which the primary-key and merge steps below
                // need.
                DataTable data = new DataTable();
                //如果获取的数据源有数据，则变更数据源
                //否则添加公共列，表示当前数据集为空 -- 即用户选中特定证券在特定交易日下没有任何数据
                if (ds.Tables.Count > 0)
                {
                    data = ds.Tables[0];
                }
                else
                {
                    ds.Tables.Add(data);
                }

                if (!data.Columns.Contains("TRADINGDAY"))
                {
                    data.Columns.Add("TRADINGDAY", typeof(string));
                }

                if (!data.Columns.Contains("SECUCODE"))
                {
                    data.Columns.Add("SECUCODE", typeof(decimal));
                }
            }

            //多主键
            dataSetSource.ForEach(ds => ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["TRADINGDAY"], ds.Tables[0].Columns["SECUCODE"] });

            // The first source's table becomes the merge target and is modified. The others are
            // merged into it on the TRADINGDAY+SECUCODE key, adding new columns, so values for the
            // same date and security land in one row.
            DataTable mergerTable = null;
            foreach (var ds in dataSetSource)
            {
                if (mergerTable == null)
                    mergerTable = ds.Tables[0];
                else
                    mergerTable.Merge(ds.Tables[0], false, MissingSchemaAction.AddWithKey);
            }

            DataTable sortedTable = null;
            if (mergerTable != null)
            {
                // Sorting by date and then security gives the format methods contiguous date runs
                // and a fixed security order within each date.
                mergerTable.DefaultView.Sort = string.Format("{0},{1} ASC", "TRADINGDAY", "SECUCODE");
                sortedTable = mergerTable.DefaultView.ToTable();
            }

            // The output keeps the requested indicator columns in ENGABBR order, followed by
            // TRADINGDAY. Merging with MissingSchemaAction.Ignore drops SECUCODE and every other
            // column. An indicator whose field is absent from the merged data gets no column.
            DataTable dt = new DataTable();

            if (sortedTable != null)
            {
                foreach (string indexErgName in indexesArray)
                {
                    string fieldName = indexesFieldNameMaps[indexErgName] as string;
                    //如果表列目前尚未加入请求的数据集，那么久预先加入对应的列
                    //保证第一行的数据能够正常提供转换为对应的格式
                    if (sortedTable.Columns.Contains(fieldName))
                    {
                        dt.Columns.Add(new DataColumn(fieldName, sortedTable.Columns[fieldName].DataType));
                    }
                }
                dt.Columns.Add("TRADINGDAY", sortedTable.Columns["TRADINGDAY"].DataType);
                dt.Merge(sortedTable, true, MissingSchemaAction.Ignore);
            }


            return dt;
        }


        //获得指标过滤参数
        private static string GetDateFilterfrequencyParam(DateTime dtBegin, DateTime dtEnd, string df)
        {
            // Steps backwards from the end date, so the samples line up on the end date. A sample
            // that falls on a non-trading day is skipped, not moved. Monthly steps use AddMonths,
            // so an end date on the 31st lands on the last day of shorter months.
            List<DateTime> temp = new List<DateTime>();
            // Parses the trimmed, lower-cased argument; a name that is not in DateFrequency
            // throws.
            DateFrequency dateFrequence = (DateFrequency)Enum.Parse(typeof(DateFrequency), df.Trim().ToLower());

            DateTime dateTime = dtEnd;
            while (dtBegin <= dateTime)
            {
                if (ParameterTool.IsTradingDay(dateTime))
                    temp.Add(dateTime);

                switch (dateFrequence)
                {
                    case DateFrequency.周:
                        dateTime = dateTime.AddDays(-7);
                        break;
                    case DateFrequency.月:
                        dateTime = dateTime.AddMonths(-1);
                        break;
                    case DateFrequency.年:
                        dateTime = dateTime.AddYears(-1);
                        break;
                    // Returning null here tells the caller to use a BETWEEN range instead of a
                    // list of dates.
                    default:
                        return null;
                }
            }

            // Builds 'yyyy-MM-dd' items joined by commas, newest first. If no sampled date is a
            // trading day, the result is an empty string, not null.
            var paramBuilder = new StringBuilder();
            temp.ForEach(date => paramBuilder.AppendFormat("'{0:yyyy-MM-dd}',", date));
            return paramBuilder.ToString().TrimEnd(',');
        }


        //删除最后一个多余的字符串
        private static string RemoveSuffixString(string expStr)
        {
            // Wraps each comma-separated item in single quotes, so a,b becomes 'a','b'. Null or
            // empty input yields an empty string.
            return !string.IsNullOrEmpty(expStr) ? string.Format("'{0}'", expStr.Replace(",", "','")) : string.Empty;
        }


        //将输出的参数数组按传入数据时需要的数组参数组织
        private static object[] GetNeedParamters(object[] paramsObj, int count)
        {
            object[] paramObj = (object[])paramsObj.Clone();
            for (int i = 0; i < (paramObj.Length - count); i++)
            {
                paramObj.First();
            }
            return paramObj;
        }


        //索引查询
        private static Hashtable SelectIndexesColumnGroupByDataSource(string expression)
        {
            // Quotes each abbreviation for a DataTable.Select IN filter, so X,Y becomes 'X','Y'.
            string fliterExpression = string.Format("'{0}'", expression.Replace(",", "','"));
            DataRow[] drows = DataCache.Indexes.Select(string.Format("ENGABBR IN ({0})", fliterExpression));
            Hashtable result = new Hashtable();

            // Groups the matched indicator rows by DATASOURCEENGNAME, appending their trimmed
            // abbreviations with commas. MargerDataSource later searches these strings with
            // substring Contains.
            foreach (DataRow drow in drows)
            {
                string dataSourceName = Convert.ToString(drow["DATASOURCEENGNAME"]);
                if (!result.ContainsKey(dataSourceName))
                {
                    result.Add(dataSourceName, Convert.ToString(drow["ENGABBR"]).Trim());
                }
                result[dataSourceName] = result[dataSourceName] + "," + Convert.ToString(drow["ENGABBR"]).Trim();
            }
            return result;
        }


        //将数据提供方法对应的字符串解析为容器
        private static IDictionary<string, string[]> ConvertToParamterList(string funString, object[] paramName, ref string[] dataSourceParamStr)
        {
            Dictionary<string, string[]> dataSourceParams = new Dictionary<string, string[]>();
            if (!string.IsNullOrEmpty(funString))
            {
                // Takes the text between the first '(' and the last ')', removes braces and the
                // outer double quotes, and splits on "," sequences, so each quoted argument
                // becomes one entry. For example, F("{a,b}","X") gives the entries a,b and X.
                // Commas inside an argument stay for the later split.
                int startIndex = funString.IndexOf("(");
                int endIndex = funString.LastIndexOf(")");

                string subString = funString.Substring(startIndex + 1, endIndex - startIndex - 1)
                    .Replace("{", string.Empty).Replace("}", string.Empty).Trim('\"');

                dataSourceParamStr = subString.Split(new[] { "\",\"" }, StringSplitOptions.RemoveEmptyEntries);

                //证券分开
                StringBuilder secuCodes = new StringBuilder();
                // Each security entry is passed through KeyboardElves.GetSecucode, and the results
                // are rejoined with commas.
                string[] arrs = dataSourceParamStr[0].Split(',');
                foreach (string str in arrs)
                {
                    secuCodes.Append(KeyboardElves.GetSecucode(str));
                    secuCodes.Append(",");
                }
                dataSourceParamStr[0] = secuCodes.ToString().TrimEnd(',');

                // Each argument is split on commas and stored under its positional name. An empty
                // formula string leaves the dictionary empty and the ref array unchanged.
                for (int i = 0; i < dataSourceParamStr.Length; i++)
                {
                    string[] arrValue = dataSourceParamStr[i].Split(',');
                    dataSourceParams.Add(paramName[i].ToString(), arrValue);
                }
            }

            return dataSourceParams;
        }
        #endregion
    }
}

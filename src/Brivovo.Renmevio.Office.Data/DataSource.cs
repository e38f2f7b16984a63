/*
 * Builds parameterized SELECT statements over named tables in the local database and returns the
 * results as a DataSet, hashtables or one indicator value. Filters become WHERE conditions joined
 * by AND. Constants are bound as @p0, @p1… in the order the conditions are built, so the list
 * passed to Database.Query must be the one BuildSelect filled. Table and field names are
 * double-quoted, and constant values go only into parameters. An indicator value is found in three
 * steps: look up the indicator row, pair its declared parameter names with the values in the key,
 * then select its field from its data source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Brivovo.Renmevio.Core.Utils;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.Tools.IndexManager.Domain;

namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 数据源：以数据源名（表）取数
    /// </summary>
    public static class DataSource
    {
        /// <summary>
        /// 数据源在条件下的数据
        /// </summary>
        public static DataSet GetData(string dataSourceName, params DQParameter[] filters)
        {
            // A fresh list for each query, because BuildSelect appends to it while it numbers the
            // placeholders.
            var parameters = new List<object>();
            var table = Database.Query(BuildSelect("*", dataSourceName, filters, parameters), parameters);
            // The single table in the set carries the data source name.
            table.TableName = dataSourceName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// 数据源中各参数字段等于其值的行
        /// </summary>
        public static IList<Hashtable> GetList(string dataSourceName, IList<DQParameter> sqlParameters, IList<DQParameter> filters, bool distinct)
        {
            // SQL parameters come before filters, and a null list counts as empty.
            var all = (sqlParameters ?? new DQParameter[0]).Concat(filters ?? new DQParameter[0]).ToArray();
            var parameters = new List<object>();
            // DISTINCT * compares whole rows.
            var table = Database.Query(BuildSelect(distinct ? "DISTINCT *" : "*", dataSourceName, all, parameters), parameters);
            return table.AsEnumerable().Select(row =>
            {
                // Keys ignore case, so row["secucode"] finds a SECUCODE column.
                var item = new Hashtable(StringComparer.OrdinalIgnoreCase);
                foreach (DataColumn column in table.Columns)
                    item[column.ColumnName] = row[column];
                return item;
            }).ToList();
        }

        public static Hashtable GetFirstRowByCondition(IList<Hashtable> rows, Dictionary<string, string> condition)
        {
            if (rows == null)
                return null;
            // Returns the first row in which every condition equals its column's text, ignoring
            // case. A null list gives null; a null condition matches the first row; an empty row
            // list gives null. A missing column reads as null, which Convert.ToString turns into
            // an empty string.
            return rows.FirstOrDefault(row => condition == null || condition.All(c => string.Compare(Convert.ToString(row[c.Key]), c.Value, true) == 0));
        }

        public static string GetValueByColumnName(DataRow row, string columnName)
        {
            // A missing row, a missing column or a database null gives null instead of throwing.
            if (row == null || !row.Table.Columns.Contains(columnName) || row.IsNull(columnName))
                return null;
            return Convert.ToString(row[columnName]);
        }

        public static object GetOriginalValueByColumnName(Hashtable row, string columnName)
        {
            // Returns the raw value without conversion; a missing key gives null.
            return row == null ? null : row[columnName];
        }

        /// <summary>
        /// 指标取值。key：指标代码,参数值…（SQLPARAMETER 然后 INDICATORPARAMETER 的次序）；
        /// 宏指标在前面加 Const.Macro_IndicatorCodePrefix + 代码
        /// </summary>
        public static object GetIndicatorData(string key)
        {
            // E.g. the key IDX01,000001,D names code IDX01 with the values 000001 and D. A null
            // key becomes one empty part.
            var parts = (key ?? string.Empty).Split(',').ToList();
            DataRow indicator;
            // When the first part carries the macro prefix, it only marks the key and is dropped;
            // the macro indicator code is the next part.
            if (parts[0].StartsWith(Const.Macro_IndicatorCodePrefix))
            {
                parts.RemoveAt(0);
                indicator = Indicator.GetMacroIndicator(parts[0]);
            }
            else
            {
                indicator = Indicator.Get(parts[0]);
            }
            if (indicator == null)
                return null;

            // Names come from the two JSON lists, SQLPARAMETER first, so the i-th value in the key
            // binds to the i-th name.
            var names = ParameterNames(GetValueByColumnName(indicator, "SQLPARAMETER"))
                .Concat(ParameterNames(GetValueByColumnName(indicator, "INDICATORPARAMETER"))).ToList();
            var values = parts.Skip(1).ToList();
            var conditions = new List<DQParameter>();
            // Extra names or extra values are ignored; e.g. 3 names and 2 values give 2 equality
            // conditions, since = is the default operator.
            for (var i = 0; i < names.Count && i < values.Count; i++)
                conditions.Add(new DQParameter { FieldName = names[i], Value = values[i] });

            var parameters = new List<object>();
            // Selects only the indicator's field from its data source, and LIMIT 1 keeps the first
            // matching row.
            var sql = BuildSelect(Quote(GetValueByColumnName(indicator, "FIELDNAME")), GetValueByColumnName(indicator, "DATASOURCEENGNAME"), conditions, parameters) + " LIMIT 1";
            var table = Database.Query(sql, parameters);
            // No row gives null; a DateTime comes back as yyyy-MM-dd text and DBNull as null.
            return table.Rows.Count == 0 ? null : table.Rows[0][0].DefaultFormatToObject();
        }

        private static IEnumerable<string> ParameterNames(string json)
        {
            var parameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(json);
            // Null or empty JSON gives no names.
            return parameterObjs == null ? Enumerable.Empty<string>() : parameterObjs.Select(p => p.Name);
        }

        private static string BuildSelect(string columns, string dataSourceName, IEnumerable<DQParameter> filters, IList<object> parameters)
        {
            var sql = new StringBuilder(string.Format("SELECT {0} FROM {1}", columns, Quote(dataSourceName)));
            // Null filters are skipped. Each condition adds its values to parameters as it is
            // built, so numbering runs on across conditions; e.g. A = x then B IN (y,z) use @p0,
            // then @p1 and @p2.
            var conditions = filters.Where(f => f != null).Select(f => BuildCondition(f, parameters)).ToList();
            if (conditions.Count > 0)
                sql.Append(" WHERE ").Append(string.Join(" AND ", conditions));
            return sql.ToString();
        }

        private static string BuildCondition(DQParameter filter, IList<object> parameters)
        {
            var names = new List<string>();
            foreach (var value in filter.Values)
            {
                // The placeholder number is the current list length, which keeps names and
                // positions in step.
                names.Add("@p" + parameters.Count);
                parameters.Add(value);
            }
            var op = filter.Operator.ToUpper();
            // Covers both IN and NOT IN, listing every constant.
            if (op.EndsWith("IN"))
                return string.Format("{0} {1} ({2})", Quote(filter.FieldName), op, string.Join(",", names));
            // The first two constants are the bounds.
            if (op == "BETWEEN")
                return string.Format("{0} BETWEEN {1} AND {2}", Quote(filter.FieldName), names[0], names[1]);
            // Other operators, such as =, LIKE or <>, bind only the first constant.
            return string.Format("{0} {1} {2}", Quote(filter.FieldName), op, names[0]);
        }

        private static string Quote(string identifier)
        {
            // Embedded double quotes are doubled, e.g. a"b becomes "a""b"; null becomes an empty
            // quoted name.
            return "\"" + (identifier ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}

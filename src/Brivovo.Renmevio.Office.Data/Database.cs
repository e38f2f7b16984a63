/*
 * Opens the SQLite file under the install directory, creating its schema on first use, and runs
 * commands with positional @p parameters. Each query or command opens and disposes its own
 * connection. Query types each column from the declared type the reader reports, so values come
 * back as long, double, decimal, DateTime or string, whatever way SQLite stored them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Microsoft.Data.Sqlite;

namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 数据服务的本地数据库（SQLite）
    /// </summary>
    public static class Database
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// 打开数据库，不存在时按结构文件创建
        /// </summary>
        public static SqliteConnection Open()
        {
            var path = RuntimeHelper.MapRootPath(ConstPath.DatabasePath);
            // The lock keeps two callers in this process from both finding the file missing and
            // both running the schema script.
            lock (_lock)
            {
                // Checked before Open, because opening creates an empty file.
                var exists = File.Exists(path);
                var connection = new SqliteConnection("Data Source=" + path);
                connection.Open();
                if (!exists)
                {
                    using (var command = connection.CreateCommand())
                    {
                        // The schema script can hold several statements, and ExecuteNonQuery runs
                        // them all.
                        command.CommandText = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.DatabaseSchemaPath));
                        command.ExecuteNonQuery();
                    }
                }
                // The caller owns the open connection and must dispose it.
                return connection;
            }
        }

        /// <summary>
        /// 查询为 DataTable，列类型取自声明类型
        /// </summary>
        internal static DataTable Query(string sql, IList<object> parameters)
        {
            using (var connection = Open())
            using (var command = CreateCommand(connection, sql, parameters))
            {
                using (var reader = command.ExecuteReader())
                {
                    var table = new DataTable();
                    for (var i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(reader.GetName(i), ColumnType(reader.GetDataTypeName(i)));
                    while (reader.Read())
                    {
                        var row = table.NewRow();
                        for (var i = 0; i < reader.FieldCount; i++)
                            row[i] = reader.IsDBNull(i) ? DBNull.Value : Convert.ChangeType(reader.GetValue(i), table.Columns[i].DataType);
                        table.Rows.Add(row);
                    }
                    return table;
                }
            }
        }

        internal static DataTable Query(string sql, params object[] parameters)
        {
            // The params form binds its arguments by position; Query(sql, a, b) binds a to @p0 and
            // b to @p1.
            return Query(sql, (IList<object>)parameters);
        }

        /// <summary>
        /// 执行命令，返回影响的行数
        /// </summary>
        internal static int Execute(string sql, params object[] parameters)
        {
            using (var connection = Open())
            using (var command = CreateCommand(connection, sql, parameters))
            {
                // Returns the row count that ExecuteNonQuery reports.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 命令及其参数 @p0、@p1…
        /// </summary>
        private static SqliteCommand CreateCommand(SqliteConnection connection, string sql, IList<object> parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            // Names follow list position, and a null value is bound as database NULL.
            for (var i = 0; i < parameters.Count; i++)
                command.Parameters.AddWithValue("@p" + i, parameters[i] ?? DBNull.Value);
            return command;
        }

        private static Type ColumnType(string declaredType)
        {
            // Matching ignores case but needs the exact name, so DECIMAL(10,2), INT or TEXT fall
            // back to string.
            switch ((declaredType ?? string.Empty).ToUpper())
            {
                case "INTEGER": return typeof(long);
                case "REAL": return typeof(double);
                case "DECIMAL":
                case "NUMERIC": return typeof(decimal);
                case "DATE": return typeof(DateTime);
                default: return typeof(string);
            }
        }
    }
}

// Stand-in for Microsoft SQL Server: the SQLite side. SqlRewriter adapts T-SQL text for SQLite; SqliteBridge keeps one
// SQLite connection per session (file <data>/<database>.sqlite), splits batches into statements, runs them and hands
// back typed result columns and rows. Dates are stored as text "yyyy-MM-dd HH:mm:ss.fff".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>The only place where SQL text is changed before SQLite sees it. Add a rule only for a construct
    /// the project's own SQL uses, and say which.</summary>
    static class SqlRewriter
    {
        static readonly Regex DboQualifier = new Regex(@"\[dbo\]\.|\bdbo\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The rewrite yields a catalog with only a name column. SQL Server's sys.tables and
        /// sys.views also have columns such as object_id and schema_id, so a query that selects any
        /// of those fails here.
        /// </summary>
        static readonly Regex SysCatalog = new Regex(@"\bsys\.(tables|views)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly List<Func<string, string>> Rules = new List<Func<string, string>>
        {
            sql => DboQualifier.Replace(sql, ""),   // [dbo].[T] / dbo.T -> [T] / T
            // ReportETLConfigure DB/Accessor.cs ObjectNames: "SELECT name FROM sys.tables" / "sys.views" (the report
            // database's tables and views) -> the names from sqlite_master.
            sql => SysCatalog.Replace(sql, m => "(SELECT name FROM sqlite_master WHERE type = '" + (m.Groups[1].Value.ToLowerInvariant() == "tables" ? "table" : "view") + "')"),
        };

        public static string Rewrite(string sql)
        {
            foreach (var rule in Rules) sql = rule(sql);
            return sql;
        }
    }

    enum ColumnKind { Int, BigInt, Float, NVarChar, DateTime, Bit }

    sealed class ResultColumn
    {
        public string Name;
        public ColumnKind Kind;
    }

    sealed class SqliteBridge : IDisposable
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly Regex DmlStart = new Regex(@"^\s*(INSERT|UPDATE|DELETE|REPLACE)\b", RegexOptions.IgnoreCase);
        readonly SqliteConnection connection;
        bool inTransaction;

        [DllImport("sqlite3", CharSet = CharSet.Unicode)]
        static extern int sqlite3_complete16(string sql);

        public SqliteBridge(string dataDir, string database)
        {
            if (database.Length == 0 || database.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || database.StartsWith("."))
                throw new ArgumentException("Invalid database name '" + database + "'.");
            connection = new SqliteConnection("Data Source=" + Path.Combine(dataDir, database + ".sqlite") + ";Version=3;Journal Mode=WAL");
            connection.Open(); // (Mono.Data.Sqlite sets the journal mode on every Open: "Delete" unless told, which blocks other sessions)
            // A write lock held by another session makes a statement wait up to 30 seconds and
            // then fail, whereas SQL Server's default lock timeout waits without limit.
            Exec("PRAGMA busy_timeout = 30000");
        }

        public bool InTransaction { get { return inTransaction; } }

        /// <summary>Splits a batch at the semicolons that end complete SQLite statements (strings, comments, triggers respected).</summary>
        public static List<string> Split(string sql)
        {
            var statements = new List<string>();
            int start = 0;
            for (int i = sql.IndexOf(';'); i >= 0; i = sql.IndexOf(';', i + 1))
            {
                if (sqlite3_complete16(sql.Substring(start, i + 1 - start)) == 0) continue;
                AddStatement(statements, sql.Substring(start, i + 1 - start));
                start = i + 1;
            }
            AddStatement(statements, sql.Substring(start));
            return statements;
        }

        static void AddStatement(List<string> statements, string text)
        {
            // A piece of only whitespace and comments is no statement.
            if (Regex.Replace(text, @"--[^\n]*|/\*.*?\*/|;", "", RegexOptions.Singleline).Trim().Length > 0) statements.Add(text);
        }

        public void Begin()
        {
            // IMMEDIATE takes the write lock on the whole database file at once. Until that
            // transaction ends, it holds off writes from every other session, unlike SQL Server's
            // row- and page-level locking.
            Exec("BEGIN IMMEDIATE");
            inTransaction = true;
        }

        public void Commit()
        {
            if (!inTransaction) throw new InvalidOperationException("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            inTransaction = false;
            Exec("COMMIT");
        }

        public void Rollback()
        {
            if (!inTransaction) throw new InvalidOperationException("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            inTransaction = false;
            try { Exec("ROLLBACK"); } catch (SqliteException) { } // SQLite may have rolled back by itself already
        }

        /// <summary>Runs one statement. Result columns and rows go to the callbacks; returns the rows sent
        /// (statement with columns), the rows changed (INSERT/UPDATE/DELETE) or -1.</summary>
        public long Execute(string statement, IDictionary<string, object> parameters, Action<IList<ResultColumn>> onColumns, Action<object[]> onRow)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                if (parameters != null)
                    foreach (var p in parameters) command.Parameters.Add(new SqliteParameter(p.Key, ToSqlite(p.Value)));
                using (var reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0) return DmlStart.IsMatch(statement) ? reader.RecordsAffected : -1;
                    bool any = reader.Read();
                    var columns = new ResultColumn[reader.FieldCount];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        ColumnKind? kind = KindOfDeclaredType(reader.GetDataTypeName(i));
                        // A type that KindOfDeclaredType does not name, such as an expression or
                        // DECIMAL, takes its kind from the first row's value, or NVarChar when
                        // there are no rows. The reported type can therefore change with the data,
                        // whereas SQL Server fixes it from the query.
                        columns[i] = new ResultColumn { Name = reader.GetName(i), Kind = kind ?? (any ? KindOfValue(RawValue(reader, i)) : ColumnKind.NVarChar) };
                    }
                    onColumns(columns);
                    long rows = 0;
                    for (; any; any = reader.Read(), rows++)
                    {
                        var row = new object[columns.Length];
                        for (int i = 0; i < row.Length; i++) row[i] = Convert(RawValue(reader, i), columns[i].Kind);
                        onRow(row);
                    }
                    return rows;
                }
            }
        }

        public static string ErrorMessage(Exception e)
        {
            // Mono.Data.Sqlite prefixes SQLite's own message with a line such as "SQLite error".
            string message = e.Message;
            int newline = message.IndexOf('\n');
            return e is SqliteException && newline >= 0 ? message.Substring(newline + 1).Trim() : message;
        }

        static object RawValue(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i)) return null;
            try { return reader.GetValue(i); }
            catch (FormatException) { return reader.GetString(i); } // e.g. text in a DATETIME column that does not parse
        }

        static ColumnKind? KindOfDeclaredType(string declared)
        {
            string name = Regex.Replace(declared ?? "", @"\(.*$", "").Trim().ToUpperInvariant();
            switch (name)
            {
                case "INT": case "INTEGER": case "SMALLINT": case "TINYINT": return ColumnKind.Int;
                case "BIGINT": return ColumnKind.BigInt;
                case "FLOAT": case "REAL": case "DOUBLE": case "DOUBLE PRECISION": return ColumnKind.Float;
                case "NVARCHAR": case "VARCHAR": case "NCHAR": case "CHAR": case "TEXT": case "NTEXT": return ColumnKind.NVarChar;
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": case "DATE": return ColumnKind.DateTime;
                case "BIT": return ColumnKind.Bit;
                default: return null;
            }
        }

        static ColumnKind KindOfValue(object value)
        {
            if (value is long || value is int || value is short || value is byte)
            {
                long n = System.Convert.ToInt64(value);
                return n >= int.MinValue && n <= int.MaxValue ? ColumnKind.Int : ColumnKind.BigInt;
            }
            if (value is double || value is float || value is decimal) return ColumnKind.Float;
            if (value is bool) return ColumnKind.Bit;
            if (value is DateTime) return ColumnKind.DateTime;
            return ColumnKind.NVarChar;
        }

        static object Convert(object value, ColumnKind kind)
        {
            if (value == null) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case ColumnKind.Int: return System.Convert.ToInt32(value, inv);
                case ColumnKind.BigInt: return System.Convert.ToInt64(value, inv);
                case ColumnKind.Float: return System.Convert.ToDouble(value, inv);
                case ColumnKind.Bit: return value is string ? (string)value != "0" && !"false".Equals((string)value, StringComparison.OrdinalIgnoreCase) : System.Convert.ToBoolean(value, inv);
                case ColumnKind.DateTime: return value is DateTime ? value : DateTime.Parse(System.Convert.ToString(value, inv), inv);
                default:
                    if (value is DateTime) return ((DateTime)value).ToString(DateFormat, inv);
                    if (value is byte[]) return BitConverter.ToString((byte[])value).Replace("-", "");
                    if (value is double) return ((double)value).ToString("R", inv);
                    return System.Convert.ToString(value, inv);
            }
        }

        static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1L : 0L;
            return value;
        }

        void Exec(string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}

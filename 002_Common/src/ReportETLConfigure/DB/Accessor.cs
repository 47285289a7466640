using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ReportETLConfigure.DB
{
    /// <summary>
    /// Hands the reader of ExecuteRead's query to the caller, once; the callback reads the rows.
    /// </summary>
    public delegate void ExecuteReadCallback(SqlDataReader reader, ref List<object> records);

    /// <summary>
    /// One SQL Server database reached with System.Data.SqlClient. A failing call returns false
    /// (or throws, for the calls without a result) and leaves its message in LastErrorMsg.
    /// </summary>
    public abstract class Accessor : IDisposable
    {
        protected Accessor(ConnectionInfo connectInfo)
        {
            ConnectInfo = connectInfo;
        }

        protected ConnectionInfo ConnectInfo { get; private set; }
        protected SqlConnection Connection { get; set; }
        protected SqlTransaction Transaction { get; set; }
        public string LastErrorMsg { get; protected set; }
        public bool IsOpen { get { return Connection != null && Connection.State == ConnectionState.Open; } }

        /// <summary>
        /// Opens the connection; an open one is kept.
        /// </summary>
        protected bool OpenConnection()
        {
            try
            {
                if (IsOpen)
                {
                    return true;
                }
                Connection = new SqlConnection(ConnectInfo.ConnectionString);
                Connection.Open();
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                Log.Logger.Instance.Exception(e.Message);
                if (Connection != null)
                {
                    Connection.Dispose();
                    Connection = null;
                }
                return false;
            }
        }

        protected void CloseConnection()
        {
            if (Transaction != null)
            {
                Transaction.Dispose();
                Transaction = null;
            }
            if (Connection != null)
            {
                Connection.Close();
            }
        }

        /// <summary>
        /// A command on this connection, in the open transaction if any.
        /// </summary>
        protected SqlCommand Command(string sql, params SqlParameter[] parameters)
        {
            var cmd = new SqlCommand(sql, Connection, Transaction);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        protected static SqlParameter P(string name, SqlDbType type, object value)
        {
            return new SqlParameter(name, type) { Value = value ?? DBNull.Value };
        }

        protected static SqlParameter P(string name, string value)
        {
            return P(name, SqlDbType.NVarChar, value);
        }

        protected static SqlParameter P(string name, int value)
        {
            return P(name, SqlDbType.Int, value);
        }

        protected static SqlParameter P(string name, DateTime value)
        {
            return P(name, SqlDbType.DateTime, value);
        }

        protected int Execute(string sql, params SqlParameter[] parameters)
        {
            using (var cmd = Command(sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows of a query, each as an array of its column values (DBNull as null).
        /// </summary>
        protected List<object[]> Query(string sql, params SqlParameter[] parameters)
        {
            var rows = new List<object[]>();
            using (var cmd = Command(sql, parameters))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row.Select(r => r is DBNull ? null : r).ToArray());
                }
            }
            return rows;
        }

        /// <summary>
        /// A table or view name as a bracket-quoted identifier.
        /// </summary>
        public static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The names of the database's tables, or of its views.
        /// </summary>
        protected List<string> ObjectNames(bool views = false)
        {
            return Query(views ? "SELECT name FROM sys.views" : "SELECT name FROM sys.tables")
                .Select(r => (string)r[0]).ToList();
        }

        public void Dispose()
        {
            if (Transaction != null)
            {
                Transaction.Dispose();
                Transaction = null;
            }
            if (Connection != null)
            {
                Connection.Dispose();
                Connection = null;
            }
        }
    }
}

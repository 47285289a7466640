// Sample archive database for ReportETL's README example and tests. The archive is written by the monitoring product;
// this loader only makes sample data of its shape: instances 1 and 2 with a value item (CpuUsage, every 5 minutes) and
// an event-log item (SystemEventLog, every 6 hours), instance 3 marked excluded (values every hour), and a
// system-information row per instance on the 1st and the 15th of each month; from the first day of the month three
// months before the end time up to the end time (default now).
// Build and run: mcs -r:System.Data -out:/tmp/SampleArchive.exe 001_ReportETL/sample/SampleArchive.cs
//                mono /tmp/SampleArchive.exe "Data Source=127.0.0.1,1433;Initial Catalog=Bom6Archive;User ID=sa;Password=sa"
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

public static class SampleArchive
{
    /// <summary>
    /// The statements run in list order, so each CREATE INDEX comes after the table it indexes. The
    /// tables are dropped before this list runs, so every CREATE finds its name free.
    /// </summary>
    static readonly string[] Ddl =
    {
        "CREATE TABLE Instances (instance_id INT NOT NULL PRIMARY KEY, instance_name NVARCHAR(256) NOT NULL, host_name NVARCHAR(256) NOT NULL, instance_type NVARCHAR(64) NOT NULL, excluded BIT NOT NULL)",
        "CREATE TABLE MonitorItems (item_id INT NOT NULL PRIMARY KEY, instance_id INT NOT NULL, item_name NVARCHAR(256) NOT NULL, is_eventlog BIT NOT NULL)",
        "CREATE TABLE MonitorValues (item_id INT NOT NULL, value_time DATETIME NOT NULL, item_value FLOAT NULL)",
        "CREATE INDEX IX_MonitorValues ON MonitorValues (item_id, value_time)",
        "CREATE TABLE EventLogs (item_id INT NOT NULL, log_time DATETIME NOT NULL, message NVARCHAR(4000) NULL)",
        "CREATE INDEX IX_EventLogs ON EventLogs (item_id, log_time)",
        "CREATE TABLE SystemBasicInfo (instance_setup_id INT NOT NULL, archive_time DATETIME NOT NULL, instance_name NVARCHAR(256) NULL, product_code NVARCHAR(64) NULL, " +
            "instance_type NVARCHAR(64) NULL, machine_name NVARCHAR(256) NULL, os_name NVARCHAR(256) NULL, sp_name NVARCHAR(256) NULL, InstallDate NVARCHAR(64) NULL, " +
            "SerialNumber NVARCHAR(256) NULL, Manufacturer NVARCHAR(256) NULL, Model NVARCHAR(256) NULL, SystemType NVARCHAR(256) NULL, IdentifyingNumber NVARCHAR(256) NULL, " +
            "CpuName NVARCHAR(256) NULL, Organization NVARCHAR(256) NULL, RegisteredUser NVARCHAR(256) NULL, VisibleMemorySize BIGINT NULL, VirtualMemorySize BIGINT NULL)",
    };

    /// <summary>
    /// These names are written into MonitorItems for every instance. The value item gets item id
    /// 10*i+1 and the event-log item gets 10*i+2.
    /// </summary>
    public const string ValueItem = "CpuUsage";
    public const string EventItem = "SystemEventLog";

    public static int Main(string[] args)
    {
        // Without a connection string the program prints its usage and exits with code 2, before
        // anything touches a database.
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: SampleArchive.exe CONNECTIONSTRING [END yyyy-MM-ddTHH:mm]");
            return 2;
        }
        // The optional end time is read with DateTime.Parse under the current culture. Without it
        // the sample runs up to the current local time.
        DateTime end = args.Length > 1 ? DateTime.Parse(args[1]) : DateTime.Now;
        Load(args[0], end);
        Console.WriteLine("sample archive loaded up to " + end.ToString("yyyy-MM-dd HH:mm"));
        return 0;
    }

    /// <summary>The value of an instance's CpuUsage at a time.</summary>
    public static double Value(int instanceId, DateTime t)
    {
        // The value depends only on the instance and the time, so the same point can be computed
        // again later. It is 20 per instance id, plus a daily sine of amplitude 10, plus the
        // minute mod 7, rounded to 2 places. Instance 1 at 06:00 gives sin(360/1440*2π) = 1, so 20
        // + 10 + 0 = 30. At 12:00 the sine is 0, so the value is 20.
        return Math.Round(20 * instanceId + 10 * Math.Sin(t.TimeOfDay.TotalMinutes / 1440 * 2 * Math.PI) + t.Minute % 7, 2);
    }

    /// <summary>
    /// Creates the archive tables (dropping earlier ones) and fills them up to end; with after, only adds the rows
    /// after that time.
    /// </summary>
    public static void Load(string connectionString, DateTime end, DateTime? after = null)
    {
        // The start is midnight on the 1st, three months before the end's month. An end in month 5
        // gives a start on the 1st of month 2. Every time grid below counts from this start.
        DateTime start = new DateTime(end.Year, end.Month, 1).AddMonths(-3);
        using (var con = new SqlConnection(connectionString))
        {
            con.Open();
            // All drops, creates and inserts share one transaction. An exception before Commit
            // leaves the transaction uncommitted when it is disposed, so nothing is written.
            using (var tx = con.BeginTransaction())
            {
                // Each statement runs on the open connection inside the transaction. SqlCommand
                // refuses to run on a connection with a pending local transaction unless that
                // transaction is set on the command.
                Action<string, SqlParameter[]> exec = (sql, ps) =>
                {
                    using (var cmd = new SqlCommand(sql, con, tx))
                    {
                        cmd.Parameters.AddRange(ps);
                        cmd.ExecuteNonQuery();
                    }
                };
                // Tables and instance rows are rebuilt only on a full load. With after, the tables
                // must already exist, and only rows later than after are appended.
                if (after == null)
                {
                    var tables = new List<string>();
                    // The existing table names are read first so that DROP runs only for tables
                    // that exist; dropping a missing table would fail. The using block closes the
                    // reader before the next command runs on the same connection.
                    using (var cmd = new SqlCommand("SELECT name FROM sys.tables", con, tx))
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read()) tables.Add(rd.GetString(0));
                    }
                    foreach (var t in new[] { "Instances", "MonitorItems", "MonitorValues", "EventLogs", "SystemBasicInfo" }.Where(tables.Contains))
                    {
                        exec("DROP TABLE " + t, new SqlParameter[0]);
                    }
                    foreach (var sql in Ddl)
                    {
                        exec(sql, new SqlParameter[0]);
                    }
                    // Instance 3 gets excluded = 1. Each instance i gets items 10*i+1 (values) and
                    // 10*i+2 (event log), so instance 2 has items 21 and 22.
                    for (int i = 1; i <= 3; i++)
                    {
                        exec("INSERT INTO Instances (instance_id, instance_name, host_name, instance_type, excluded) VALUES (@i, @n, @h, @t, @x)", new[] {
                            P("@i", SqlDbType.Int, i), P("@n", SqlDbType.NVarChar, "HOST" + i + "\\SQL0" + i), P("@h", SqlDbType.NVarChar, "HOST" + i),
                            P("@t", SqlDbType.NVarChar, "SQLServer"), P("@x", SqlDbType.Bit, i == 3) });
                        exec("INSERT INTO MonitorItems (item_id, instance_id, item_name, is_eventlog) VALUES (@a, @i, @n, 0), (@b, @i, @m, 1)", new[] {
                            P("@a", SqlDbType.Int, 10 * i + 1), P("@b", SqlDbType.Int, 10 * i + 2), P("@i", SqlDbType.Int, i),
                            P("@n", SqlDbType.NVarChar, ValueItem), P("@m", SqlDbType.NVarChar, EventItem) });
                    }
                }
                // from is an exclusive lower bound. On a full load it is one tick before start, so
                // the `t > from` tests keep the row at start itself. With after, only rows
                // strictly later are added, so rows up to after are not written twice.
                DateTime from = after ?? start.AddTicks(-1);
                var rows = new List<object[]>();
                for (int i = 1; i <= 3; i++)
                {
                    // Instance 3 is sampled every 60 minutes and the others every 5. The grid
                    // always counts from start, so an incremental load produces the same time
                    // points a full load would have.
                    int step = i == 3 ? 60 : 5;
                    for (DateTime t = start; t <= end; t = t.AddMinutes(step))
                    {
                        if (t > from) rows.Add(new object[] { 10 * i + 1, t, Value(i, t) });
                    }
                }
                Insert(exec, "MonitorValues (item_id, value_time, item_value)", rows, SqlDbType.Int, SqlDbType.DateTime, SqlDbType.Float);
                rows.Clear();
                for (int i = 1; i <= 3; i++)
                {
                    // Event-log rows begin one minute after start and repeat every 6 hours: 00:01,
                    // 06:01, 12:01 and 18:01 each day. All three instances get them, including the
                    // excluded instance 3.
                    for (DateTime t = start.AddMinutes(1); t <= end; t = t.AddHours(6))
                    {
                        if (t > from) rows.Add(new object[] { 10 * i + 2, t, "Backup of HOST" + i + " completed (" + t.ToString("yyyy-MM-dd HH:mm") + ")" });
                    }
                }
                Insert(exec, "EventLogs (item_id, log_time, message)", rows, SqlDbType.Int, SqlDbType.DateTime, SqlDbType.NVarChar);
                rows.Clear();
                for (int i = 1; i <= 3; i++)
                {
                    for (DateTime m = start; m <= end; m = m.AddMonths(1))
                    {
                        // Each month gets a row at 00:05 on the 1st and at 00:05 on the 15th
                        // (AddDays(14)). Both times are checked against from and end, because the
                        // month loop only compares the month's first day with end.
                        foreach (var t in new[] { m.AddMinutes(5), m.AddDays(14).AddMinutes(5) }.Where(r => r > from && r <= end))
                        {
                            // The instance id goes into instance_setup_id, and the memory sizes
                            // grow with i. There are 19 values, one per column in the list below.
                            rows.Add(new object[] { i, t, "HOST" + i + "\\SQL0" + i, "BOMW6", "SQLServer", "HOST" + i, "Windows Server 2019 Standard",
                                "", "2020-04-01", "SN-000" + i, "Contoso", "Model " + i, "x64-based PC", "ID-000" + i, "Xeon E5-2620",
                                "Example Org", "Administrator", 16777216L * i, 33554432L * i });
                        }
                    }
                }
                // The types are Int, DateTime, 15 NVarChar and 2 BigInt, 19 in all. Insert takes
                // the number of columns per row from this array, so it must match the column list
                // and the row arrays.
                Insert(exec, "SystemBasicInfo (instance_setup_id, archive_time, instance_name, product_code, instance_type, machine_name, os_name, sp_name, " +
                    "InstallDate, SerialNumber, Manufacturer, Model, SystemType, IdentifyingNumber, CpuName, Organization, RegisteredUser, VisibleMemorySize, VirtualMemorySize)",
                    rows, new[] { SqlDbType.Int, SqlDbType.DateTime }.Concat(Enumerable.Repeat(SqlDbType.NVarChar, 15)).Concat(new[] { SqlDbType.BigInt, SqlDbType.BigInt }).ToArray());
                // The commit comes only after all three inserts have succeeded.
                tx.Commit();
            }
        }
    }

    static SqlParameter P(string name, SqlDbType type, object value)
    {
        return new SqlParameter(name, type) { Value = value };
    }

    /// <summary>Inserts the rows, many to a statement, each value as a parameter.</summary>
    static void Insert(Action<string, SqlParameter[]> exec, string target, List<object[]> rows, params SqlDbType[] types)
    {
        // Rows per statement are 30 divided by the column count, with a minimum of 1.
        // MonitorValues (3 columns) gets 10 rows and 30 parameters per statement; SystemBasicInfo
        // (19 columns) gets 1 row.
        int chunk = Math.Max(1, 30 / types.Length); // small statements: the stand-in binds parameters slowly in large ones
        for (int n = 0; n < rows.Count; n += chunk)
        {
            // The last part may hold fewer rows than chunk.
            var part = rows.Skip(n).Take(chunk).ToList();
            var ps = new List<SqlParameter>();
            var values = new List<string>();
            for (int k = 0; k < part.Count; k++)
            {
                // Parameter names are @p{row}_{column}, unique within one statement; the third
                // column of the second row is @p1_2. Numbering restarts for each statement.
                values.Add("(" + string.Join(", ", types.Select((t, c) => "@p" + k + "_" + c)) + ")");
                ps.AddRange(types.Select((t, c) => P("@p" + k + "_" + c, t, part[k][c])));
            }
            // target carries both the table name and its column list, so one INSERT carries every
            // row of the part.
            exec("INSERT INTO " + target + " VALUES " + string.Join(", ", values), ps.ToArray());
        }
    }
}

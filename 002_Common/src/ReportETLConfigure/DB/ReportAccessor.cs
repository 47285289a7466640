/*
 * Defines the report-database contract and its SQL Server implementation. The abstract accessor
 * adds transaction handling and callback-based reading on top of Accessor. Bom6Report keeps fixed
 * tables for the environment, terms, instances, summaries and item units, plus per-month data and
 * inventory tables that are tied together only by their _yyyyMM name suffix. IsEnviromentChange or
 * EnviromentChange should run before CreateTermList and GetSummary, because only those two store
 * the Extraction that CreateTermList and GetSummary read. When the recorded archive or item set
 * differs, EnviromentChange drops every stored term's tables and rows before it records the new
 * environment.
 */
using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ReportETLConfigure.DB
{
    /// <summary>
    /// The report database: ReportETL fills it, the report wizard and the report designs read it.
    /// </summary>
    public abstract class ReportAccessor : Accessor
    {
        /// <summary>
        /// RequestTime is fixed at construction. It is the cut-off for new terms in CreateTermList
        /// and the exe_date written by SetTermData.
        /// </summary>
        protected ReportAccessor(DateTime requestTime, ConnectionInfo connectInfo) : base(connectInfo) { RequestTime = requestTime; }
        protected DateTime RequestTime { get; private set; }
        public abstract bool Open(bool conEnsure);
        public abstract void Close(bool isConnectRelease);
        public abstract bool IsEnviromentChange(Extraction et, Loading ld);
        public abstract void EnviromentChange(Extraction et, Loading ld);
        public abstract bool CreateTermList(ref List<TermDATA> terms);
        public abstract bool GetTermList(ref List<TermDATA> terms);
        public abstract void DeleteTermLists(ref List<TermDATA> terms);
        public abstract int SetTermData(TermDATA term);
        public abstract bool GetInstances(int termId, ref List<BomInstanceDATA> instances);
        public abstract void SetBomInstances(int termId, List<BomInstanceDATA> instances);
        public abstract void GetSummary(TermDATA term, ref Dictionary<int, List<SummaryDATA>> summaries);
        public abstract bool SetSummary(SummaryDATA summary);
        public abstract bool GetDataTableList(DateTime start, ref List<string> tables);
        public abstract bool CreateTables(List<string> tables);
        public abstract bool CreateInventoryTable(DateTime start, string tableName);
        public abstract bool SetInventory(DateTime start, string tableName, ref Dictionary<int, List<InventoryDATA>> inventory);
        public abstract bool SetData(string tableName, ReportDATA records);
        public abstract void SetItemDefinition(string name, string unit);

        /// <summary>
        /// Starts a named transaction on the base Connection. A failure is reported through the
        /// return value and LastErrorMsg rather than thrown, and Commit and RollBack act on the
        /// Transaction set here.
        /// </summary>
        public virtual bool Begin(string transactionName)
        {
            try
            {
                Transaction = Connection.BeginTransaction(transactionName);
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        public virtual void Commit()
        {
            // Commit relies on a successful Begin: with no open transaction, Transaction is null
            // and this line throws. Clearing the field afterwards makes a later RollBack do
            // nothing.
            Transaction.Commit();
            Transaction.Dispose();
            Transaction = null;
        }

        public virtual void RollBack(string transactionName)
        {
            // Whatever transaction is open is rolled back. A rollback failure is logged, and the
            // finally block disposes and clears the transaction either way, so the next Begin
            // starts fresh.
            try
            {
                if (Transaction != null)
                {
                    Transaction.Rollback();
                }
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                Log.Logger.Instance.Exception(e.Message);
            }
            finally
            {
                if (Transaction != null)
                {
                    Transaction.Dispose();
                    Transaction = null;
                }
            }
        }

        /// <summary>
        /// Runs the query and hands its reader to the callback once; the callback reads the rows.
        /// </summary>
        public virtual bool ExecuteRead(string sql, ExecuteReadCallback callback, ref List<object> records)
        {
            try
            {
                using (var cmd = Command(sql))
                using (var reader = cmd.ExecuteReader())
                {
                    // The command and reader are disposed as soon as the callback returns, so the
                    // callback must copy what it needs into records. An exception thrown inside
                    // the callback is caught below like a query error.
                    callback(reader, ref records);
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }
    }

    /// <summary>
    /// The report database of this product. Tables: ETLEnvironment (the archive and items it was
    /// filled from), Terms, TermInstances, Summaries, ItemDefinitions; per term one data table per
    /// item [item_yyyyMM] and the inventory table [SystemBasicInfoBase_yyyyMM] with its view
    /// [v_SystemBasicInfoBase_yyyyMM].
    /// </summary>
    public class Bom6Report : ReportAccessor
    {
        /// <summary>
        /// Inventory table names are this prefix plus the term's start month as yyyyMM, the same
        /// suffix that TablesOf matches.
        /// </summary>
        public const string InventoryTablePrefix = "SystemBasicInfoBase_";
        /// <summary>
        /// Set by IsEnviromentChange and EnviromentChange. While it is null, CreateTermList adds no
        /// new terms and GetSummary leaves TrsItem null.
        /// </summary>
        private Extraction extraction;

        /// <summary>
        /// Fixed tables keyed by name. Open creates only those whose name ObjectNames does not
        /// return, so editing a definition here does not alter a table that already exists.
        /// </summary>
        private static readonly Dictionary<string, string> Schema = new Dictionary<string, string>
        {
            { "ETLEnvironment", "CREATE TABLE ETLEnvironment (archive_server NVARCHAR(256) NOT NULL, archive_name NVARCHAR(256) NOT NULL, items NVARCHAR(4000) NOT NULL)" },
            { "Terms", "CREATE TABLE Terms (term_id INT NOT NULL PRIMARY KEY, start_date DATETIME NOT NULL, end_date DATETIME NOT NULL, exe_date DATETIME NOT NULL, inventory_table NVARCHAR(256) NOT NULL)" },
            { "TermInstances", "CREATE TABLE TermInstances (term_id INT NOT NULL, instance_id INT NOT NULL, instance_name NVARCHAR(256) NULL, host_name NVARCHAR(256) NULL, instance_type NVARCHAR(64) NULL, PRIMARY KEY (term_id, instance_id))" },
            { "Summaries", "CREATE TABLE Summaries (term_id INT NOT NULL, instance_id INT NOT NULL, item_name NVARCHAR(256) NOT NULL, table_name NVARCHAR(300) NOT NULL, is_eventlog INT NOT NULL, newest_date DATETIME NOT NULL, last_time DATETIME NULL, last_value FLOAT NULL, PRIMARY KEY (term_id, instance_id, item_name))" },
            { "ItemDefinitions", "CREATE TABLE ItemDefinitions (item_name NVARCHAR(256) NOT NULL PRIMARY KEY, unit NVARCHAR(64) NULL)" },
        };

        /// <summary>
        /// Column definitions of each inventory table. The view and the inserts use
        /// InventoryDATA.Columns, so every name in that list must appear here.
        /// </summary>
        private static readonly string InventoryColumns =
            "instance_setup_id INT NOT NULL, archive_time DATETIME NOT NULL, instance_name NVARCHAR(256) NULL, product_code NVARCHAR(64) NULL, " +
            "instance_type NVARCHAR(64) NULL, machine_name NVARCHAR(256) NULL, os_name NVARCHAR(256) NULL, sp_name NVARCHAR(256) NULL, " +
            "InstallDate NVARCHAR(64) NULL, SerialNumber NVARCHAR(256) NULL, Manufacturer NVARCHAR(256) NULL, Model NVARCHAR(256) NULL, " +
            "SystemType NVARCHAR(256) NULL, IdentifyingNumber NVARCHAR(256) NULL, CpuName NVARCHAR(256) NULL, Organization NVARCHAR(256) NULL, " +
            "RegisteredUser NVARCHAR(256) NULL, VisibleMemorySize BIGINT NULL, VirtualMemorySize BIGINT NULL";

        public Bom6Report(DateTime requestTime, ConnectionInfo connectInfo) : base(requestTime, connectInfo) { }

        public static string InventoryTableOf(DateTime start)
        {
            // CreateTermList stores this name in new terms and DeleteTermLists rebuilds it to find
            // the view, so both derive it from the start date the same way.
            return InventoryTablePrefix + start.ToString("yyyyMM");
        }

        /// <summary>
        /// Opens the database and creates the report tables that are missing.
        /// </summary>
        public override bool Open(bool conEnsure)
        {
            if (!OpenConnection())
            {
                return false;
            }
            try
            {
                // Object names are read once. Each missing fixed table is then created, and the
                // first CREATE that fails ends the loop with false, leaving the later tables
                // uncreated.
                var tables = ObjectNames();
                foreach (var t in Schema.Where(r => !tables.Contains(r.Key)))
                {
                    Execute(t.Value);
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        public override void Close(bool isConnectRelease)
        {
            // With isConnectRelease false the connection stays open for reuse.
            if (isConnectRelease)
            {
                CloseConnection();
            }
        }

        private static string ItemSet(Extraction et)
        {
            // Canonical item list: distinct names, sorted ordinally and joined by newlines, so
            // neither order nor duplicates in TargetItems count as a change. For example, targets
            // B, A, B give "A", newline, "B".
            return string.Join("\n", et.TargetItems.Select(r => r.Name).Distinct().OrderBy(r => r, StringComparer.Ordinal));
        }

        /// <summary>
        /// True when the archive server, database or item set differs from the one recorded (or
        /// none is recorded). Keeps the Extraction for the term list and the summaries.
        /// </summary>
        public override bool IsEnviromentChange(Extraction et, Loading ld)
        {
            extraction = et;
            try
            {
                // Anything other than exactly one row counts as a change, and so does a query
                // failure, which returns true. A null server or name compares as empty, matching
                // how EnviromentChange stores it.
                var rows = Query("SELECT archive_server, archive_name, items FROM ETLEnvironment");
                var con = et.ConnectInfo();
                return rows.Count != 1 || (string)rows[0][0] != (con.Server ?? string.Empty)
                    || (string)rows[0][1] != (con.Name ?? string.Empty) || (string)rows[0][2] != ItemSet(et);
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return true;
            }
        }

        /// <summary>
        /// Clears every term with its tables and records the new environment. Throws on failure.
        /// </summary>
        public override void EnviromentChange(Extraction et, Loading ld)
        {
            extraction = et;
            try
            {
                var terms = new List<TermDATA>();
                // The stored terms are read first so that their per-month tables and views can be
                // dropped. The fixed tables are then emptied, not dropped.
                if (!GetTermList(ref terms))
                {
                    throw new InvalidOperationException(LastErrorMsg);
                }
                DeleteTermLists(ref terms);
                Execute("DELETE FROM Summaries");
                Execute("DELETE FROM TermInstances");
                Execute("DELETE FROM Terms");
                Execute("DELETE FROM ItemDefinitions");
                Execute("DELETE FROM ETLEnvironment");
                var con = et.ConnectInfo();
                // Writes the same normalised values that IsEnviromentChange compares (null becomes
                // empty, items go through ItemSet), so the next check reports no change.
                Execute("INSERT INTO ETLEnvironment (archive_server, archive_name, items) VALUES (@s, @n, @i)",
                    P("@s", con.Server ?? string.Empty), P("@n", con.Name ?? string.Empty), P("@i", ItemSet(et)));
            }
            catch (Exception e)
            {
                // Unlike most methods here, the failure is rethrown after the message is recorded.
                // Steps finished before the failure stay done unless the caller wraps the call in
                // Begin and RollBack.
                LastErrorMsg = e.Message;
                throw;
            }
        }

        /// <summary>
        /// The stored terms and, after the last stored one (from the base date when none is
        /// stored), the new terms that have started by the request time, with TermId 0.
        /// </summary>
        public override bool CreateTermList(ref List<TermDATA> terms)
        {
            var stored = new List<TermDATA>();
            if (!GetTermList(ref stored))
            {
                return false;
            }
            terms.Clear();
            terms.AddRange(stored);
            if (extraction == null)
            {
                return true;
            }
            // Terms are consecutive blocks of TermOfMonths months counted from the base date with
            // its time of day dropped. A length below 1 is treated as 1.
            DateTime bd = extraction.BD.Date.Date;
            int months = Math.Max(1, extraction.BD.TermOfMonths);
            DateTime? lastStart = stored.Count == 0 ? (DateTime?)null : stored.Max(r => r.StartDate);
            // Example: base date on the 1st of month M, 3-month terms, request time in month M+7.
            // The loop yields starts M, M+3 and M+6, stopping because M+9 is past the request
            // time, and each term ends one second before the next start.
            for (int k = 0; bd.AddMonths(k * months) <= RequestTime; k++)
            {
                DateTime start = bd.AddMonths(k * months);
                // Only starts after the latest stored start are new. If the latest stored start is
                // M+3 in the example above, only M+6 is added.
                if (lastStart.HasValue && start <= lastStart.Value)
                {
                    continue;
                }
                // TermId 0 marks a term that is not stored yet; SetTermData issues its id.
                terms.Add(new TermDATA
                {
                    TermId = 0,
                    StartDate = start,
                    EndDate = bd.AddMonths((k + 1) * months).AddSeconds(-1),
                    ExeDate = RequestTime,
                    InventoryTableName = InventoryTableOf(start)
                });
            }
            return true;
        }

        /// <summary>
        /// The stored terms, by id.
        /// </summary>
        public override bool GetTermList(ref List<TermDATA> terms)
        {
            try
            {
                // Terms come back ordered by id. The caller's list is cleared only after the query
                // returns, so a failed query leaves it unchanged.
                var rows = Query("SELECT term_id, start_date, end_date, exe_date, inventory_table FROM Terms ORDER BY term_id");
                terms.Clear();
                terms.AddRange(rows.Select(r => new TermDATA
                {
                    TermId = Convert.ToInt32(r[0]),
                    StartDate = Convert.ToDateTime(r[1]),
                    EndDate = Convert.ToDateTime(r[2]),
                    ExeDate = Convert.ToDateTime(r[3]),
                    InventoryTableName = (string)r[4]
                }));
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the terms with their instances, summaries, data tables, inventory table and view.
        /// </summary>
        public override void DeleteTermLists(ref List<TermDATA> terms)
        {
            foreach (var term in terms)
            {
                Log.Logger.Instance.Info(string.Format("Delete TermId[{0}]:{1} to {2}", term.TermId, term.StartDate, term.EndDate));
                // The view name is rebuilt from the start date rather than read from
                // InventoryTableName. The view is dropped before the tables because it selects
                // from the inventory table.
                string view = "v_" + InventoryTableOf(term.StartDate);
                if (ObjectNames(true).Contains(view))
                {
                    Execute("DROP VIEW " + Quote(view));
                }
                // Every table ending in the term's _yyyyMM suffix is dropped, which covers the
                // inventory table and all item data tables of that month. Errors propagate, so a
                // failure stops the loop and leaves the remaining terms in place.
                foreach (var table in TablesOf(term.StartDate))
                {
                    Execute("DROP TABLE " + Quote(table));
                }
                Execute("DELETE FROM Summaries WHERE term_id = @t", P("@t", term.TermId));
                Execute("DELETE FROM TermInstances WHERE term_id = @t", P("@t", term.TermId));
                Execute("DELETE FROM Terms WHERE term_id = @t", P("@t", term.TermId));
            }
        }

        /// <summary>
        /// Stores a new term, or the execution date of a stored one; returns the stored id, or
        /// int.MinValue on failure.
        /// </summary>
        public override int SetTermData(TermDATA term)
        {
            try
            {
                // TermId 0, or an id not found in Terms, leads to an insert. An existing id only
                // has its exe_date refreshed to RequestTime; its dates stay as stored.
                if (term.TermId != 0 && Query("SELECT term_id FROM Terms WHERE term_id = @t", P("@t", term.TermId)).Count > 0)
                {
                    Execute("UPDATE Terms SET exe_date = @x WHERE term_id = @t", P("@x", RequestTime), P("@t", term.TermId));
                    term.ExeDate = RequestTime;
                    return term.TermId;
                }
                // A new id is MAX+1, or 1 for an empty table; stored ids 1, 2 and 5 give 6. The
                // term's own TermId is not updated, so callers must use the return value.
                int id = Convert.ToInt32(Query("SELECT COALESCE(MAX(term_id), 0) + 1 FROM Terms")[0][0]);
                if (term.InventoryTableName == null)
                {
                    term.InventoryTableName = InventoryTableOf(term.StartDate);
                }
                Execute("INSERT INTO Terms (term_id, start_date, end_date, exe_date, inventory_table) VALUES (@t, @s, @e, @x, @v)",
                    P("@t", id), P("@s", term.StartDate), P("@e", term.EndDate), P("@x", RequestTime), P("@v", term.InventoryTableName));
                return id;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                // int.MinValue marks failure, so callers can tell it apart from the ids issued
                // here, which start at 1.
                return int.MinValue;
            }
        }

        /// <summary>
        /// The instances recorded for the term, by id.
        /// </summary>
        public override bool GetInstances(int termId, ref List<BomInstanceDATA> instances)
        {
            try
            {
                // Rows are appended to the caller's list rather than replacing its contents.
                instances.AddRange(Query("SELECT instance_id, instance_name, host_name, instance_type FROM TermInstances WHERE term_id = @t ORDER BY instance_id", P("@t", termId))
                    .Select(r => new BomInstanceDATA(Convert.ToInt32(r[0]), (string)r[1], (string)r[2], (string)r[3])));
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Records the instances for the term; those recorded before stay.
        /// </summary>
        public override void SetBomInstances(int termId, List<BomInstanceDATA> instances)
        {
            foreach (var inst in instances)
            {
                // The insert runs only when that term and instance pair is not yet recorded, so
                // repeated calls add nothing. A changed name, host or type of a recorded instance
                // is not written. Errors propagate to the caller.
                Execute("INSERT INTO TermInstances (term_id, instance_id, instance_name, host_name, instance_type) SELECT @t, @i, @n, @h, @y" +
                    " WHERE NOT EXISTS (SELECT 1 FROM TermInstances WHERE term_id = @t AND instance_id = @i)",
                    P("@t", termId), P("@i", inst.InstanceId), P("@n", inst.InstanceName), P("@h", inst.HostName), P("@y", inst.InstanceType));
            }
        }

        /// <summary>
        /// The stored summaries of the term, by instance.
        /// </summary>
        public override void GetSummary(TermDATA term, ref Dictionary<int, List<SummaryDATA>> summaries)
        {
            // There is no try/catch here, so query errors reach the caller.
            var rows = Query("SELECT instance_id, item_name, table_name, is_eventlog, newest_date, last_time, last_value FROM Summaries WHERE term_id = @t",
                P("@t", term.TermId));
            foreach (var r in rows)
            {
                // A nonzero is_eventlog is restored as a new EventLog tag, since the flag is all
                // SetSummary records about the tag. Null last_time and last_value stay null.
                var smry = new SummaryDATA(term.TermId, Convert.ToInt32(r[0]), (string)r[1], term.StartDate)
                {
                    TableName = (string)r[2],
                    Tag = Convert.ToInt32(r[3]) != 0 ? new EventLog() : null,
                    NewestDate = Convert.ToDateTime(r[4]),
                    LastTime = r[5] == null ? (DateTime?)null : Convert.ToDateTime(r[5]),
                    LastValue = r[6] == null ? (double?)null : Convert.ToDouble(r[6])
                };
                // TrsItem is relinked by item name from the current Extraction. It is null when
                // there is no Extraction or the item is no longer a target.
                var target = extraction == null ? null : extraction.TargetItems.FirstOrDefault(t => t.Name == smry.ItemName);
                smry.TrsItem = target == null ? null : target.TrsItem;
                // Summaries are grouped by instance id, and each list is created on the first
                // summary for that instance.
                if (!summaries.ContainsKey(smry.InstanceId))
                {
                    summaries.Add(smry.InstanceId, new List<SummaryDATA>());
                }
                summaries[smry.InstanceId].Add(smry);
            }
        }

        public override bool SetSummary(SummaryDATA summary)
        {
            try
            {
                // A factory builds the parameters because each Execute needs its own SqlParameter
                // objects: ADO.NET rejects a parameter that already belongs to another command's
                // collection.
                var ps = new Func<SqlParameter[]>(() => new[]
                {
                    P("@t", summary.TermId), P("@i", summary.InstanceId), P("@n", summary.ItemName), P("@b", summary.TableName),
                    P("@g", summary.Tag is EventLog ? 1 : 0), P("@d", summary.NewestDate),
                    P("@l", SqlDbType.DateTime, summary.LastTime), P("@v", SqlDbType.Float, summary.LastValue)
                });
                // Update first, and insert only when Execute reports 0 for the update. This keeps
                // one row per term, instance and item.
                if (Execute("UPDATE Summaries SET table_name = @b, is_eventlog = @g, newest_date = @d, last_time = @l, last_value = @v" +
                    " WHERE term_id = @t AND instance_id = @i AND item_name = @n", ps()) == 0)
                {
                    Execute("INSERT INTO Summaries (term_id, instance_id, item_name, table_name, is_eventlog, newest_date, last_time, last_value)" +
                        " VALUES (@t, @i, @n, @b, @g, @d, @l, @v)", ps());
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The tables of the term starting at start (names ending in _yyyyMM).
        /// </summary>
        public override bool GetDataTableList(DateTime start, ref List<string> tables)
        {
            try
            {
                // Matching names are appended to the caller's list.
                tables.AddRange(TablesOf(start));
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        private List<string> TablesOf(DateTime start)
        {
            string suffix = "_" + start.ToString("yyyyMM");
            // Every object name ending in the suffix is returned, so a term starting in month
            // yyyyMM matches both item_yyyyMM data tables and SystemBasicInfoBase_yyyyMM.
            return ObjectNames().Where(r => r.EndsWith(suffix, StringComparison.Ordinal)).ToList();
        }

        public override bool CreateTables(List<string> tables)
        {
            try
            {
                foreach (var table in tables)
                {
                    // Every data table has the same layout, keyed by instance and time. A table
                    // that already exists makes its CREATE fail, so the method returns false and
                    // the later names are not created.
                    Execute("CREATE TABLE " + Quote(table) + " (instance_id INT NOT NULL, rec_time DATETIME NOT NULL, rec_value FLOAT NULL," +
                        " inc_value FLOAT NULL, message NVARCHAR(4000) NULL, PRIMARY KEY (instance_id, rec_time))");
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Creates the inventory table and its view v_&lt;table&gt;, which the report wizard reads.
        /// </summary>
        public override bool CreateInventoryTable(DateTime start, string tableName)
        {
            try
            {
                // Each step is skipped when its object already exists, so the call can be
                // repeated. The view exposes only the columns in InventoryDATA.Columns.
                if (!ObjectNames().Contains(tableName))
                {
                    Execute("CREATE TABLE " + Quote(tableName) + " (" + InventoryColumns + ")");
                }
                if (!ObjectNames(true).Contains("v_" + tableName))
                {
                    Execute("CREATE VIEW " + Quote("v_" + tableName) + " AS SELECT " + string.Join(", ", InventoryDATA.Columns) + " FROM " + Quote(tableName));
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the inventory rows; a row for the same instance and time is replaced.
        /// </summary>
        public override bool SetInventory(DateTime start, string tableName, ref Dictionary<int, List<InventoryDATA>> inventory)
        {
            try
            {
                string names = string.Join(", ", InventoryDATA.Columns);
                // The i-th column is paired with @pi, so inv.Values must match
                // InventoryDATA.Columns in order and count.
                string values = string.Join(", ", InventoryDATA.Columns.Select((r, i) => "@p" + i));
                foreach (var inv in inventory.Values.SelectMany(r => r))
                {
                    // Delete then insert replaces any row with the same instance_setup_id and
                    // archive_time. Null values are sent as DBNull.
                    Execute("DELETE FROM " + Quote(tableName) + " WHERE instance_setup_id = @i AND archive_time = @a", P("@i", inv.InstanceId), P("@a", inv.ArchiveTime));
                    Execute("INSERT INTO " + Quote(tableName) + " (" + names + ") VALUES (" + values + ")",
                        inv.Values.Select((r, i) => new SqlParameter("@p" + i, r ?? DBNull.Value)).ToArray());
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the records of one instance; a row for the same instance and time is replaced.
        /// </summary>
        public override bool SetData(string tableName, ReportDATA records)
        {
            // Records are written in batches of up to 10 rows per command, each batch using @i
            // plus four parameters per row (41 at most).
            const int chunk = 10;
            try
            {
                // For duplicate times only the last record is kept, since two rows with one time
                // would violate the (instance_id, rec_time) key. Groups keep the order in which
                // each time first appears.
                var recs = records.GroupBy(r => r.RecTime).Select(g => g.Last()).ToList();
                // Example: 25 distinct times give batches of 10, 10 and 5 rows.
                for (int n = 0; n < recs.Count; n += chunk)
                {
                    var part = recs.Skip(n).Take(chunk).ToList();
                    var ps = new List<SqlParameter> { P("@i", records.InstanceId) };
                    for (int k = 0; k < part.Count; k++)
                    {
                        ps.Add(P("@t" + k, part[k].RecTime));
                        ps.Add(P("@v" + k, SqlDbType.Float, part[k].Value));
                        ps.Add(P("@d" + k, SqlDbType.Float, part[k].Increment));
                        ps.Add(P("@m" + k, SqlDbType.NVarChar, part[k].Message));
                    }
                    // One command deletes any existing rows at the batch's times for this instance
                    // and then inserts the batch, so new values replace earlier ones.
                    Execute("DELETE FROM " + Quote(tableName) + " WHERE instance_id = @i AND rec_time IN (" +
                        string.Join(", ", part.Select((r, k) => "@t" + k)) + ");" +
                        " INSERT INTO " + Quote(tableName) + " (instance_id, rec_time, rec_value, inc_value, message) VALUES " +
                        string.Join(", ", part.Select((r, k) => "(@i, @t" + k + ", @v" + k + ", @d" + k + ", @m" + k + ")")), ps.ToArray());
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Records an item's unit.
        /// </summary>
        public override void SetItemDefinition(string name, string unit)
        {
            // Update first, and insert only when Execute reports 0, so there is one row per item
            // name.
            if (Execute("UPDATE ItemDefinitions SET unit = @u WHERE item_name = @n", P("@n", name), P("@u", unit)) == 0)
            {
                Execute("INSERT INTO ItemDefinitions (item_name, unit) VALUES (@n, @u)", P("@n", name), P("@u", unit));
            }
        }
    }
}

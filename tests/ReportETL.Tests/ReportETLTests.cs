// Tests of ReportETL: the job through Program.Main against the SQL Server stand-in with the sample archive, and the
// rules it rests on (sampling, increments, environment change, term deletion, failures).
using ReportETLConfigure;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using ReportSuite.Tests;
using Xunit;

namespace ReportETL.Tests
{
    /// <summary>
    /// The stand-in on a free port with the sample archive loaded up to noon today, whatever the hour: the running
    /// month's term then always holds finished intervals and event-log records.
    /// </summary>
    public sealed class ArchiveFixture : IDisposable
    {
        /// <summary>
        /// The database server process shared by every test of the class; Dispose stops it, so all
        /// tests read the same loaded archive.
        /// </summary>
        readonly StandInProcess standIn = new StandInProcess();

        public ArchiveFixture()
        {
            // Kept as a property so the job test can later extend the archive from exactly this
            // point and run the job over the new records only.
            LoadedUntil = DateTime.Today.AddHours(12);
            SampleArchive.Load(Cs("Bom6Archive"), LoadedUntil);
        }

        public int Port { get { return standIn.Port; } }
        public DateTime LoadedUntil { get; private set; }

        public string Cs(string db)
        {
            // Every database on the server uses the same login. Only the catalog differs, so tests
            // reach the archive and each report database by name.
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + db + ";User ID=sa;Password=sa";
        }

        public void Dispose()
        {
            // Removes the configuration file the tests wrote, so a later call of Main does not
            // find one.
            File.Delete(new BomETLConfigure().ConfPath);
            standIn.Dispose();
        }
    }

    public class ReportETLTests : IClassFixture<ArchiveFixture>
    {
        /// <summary>
        /// Cpu is the archive's value item and Evt its event-log item. The report stores each one
        /// in month tables named item_yyyyMM.
        /// </summary>
        const string Cpu = SampleArchive.ValueItem, Evt = SampleArchive.EventItem;
        readonly ArchiveFixture fx;
        /// <summary>
        /// The first day of the month three months back. With one-month terms the job creates four
        /// terms, from this month through the running one, and CheckReport expects exactly that.
        /// </summary>
        readonly DateTime baseDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-3);

        public ReportETLTests(ArchiveFixture fx)
        {
            this.fx = fx;
        }

        DbConnectInfo Login(string db, int? port = null)
        {
            // The port defaults to the fixture's server. The failure test overrides it to point
            // the archive at a port nobody listens on.
            return new DbConnectInfo(db) { Server = "127.0.0.1," + (port ?? fx.Port), Name = db, UserPlain = "sa", PassPlain = "sa", IsEnable = true };
        }

        /// <summary>Writes ReportETL.xml as ReportSetting does: TRY activated, then the three ETL settings.</summary>
        BomETLConfigure WriteConfig(string reportDb, int saveUnit, string[] items, int? archivePort = null, DateTime? start = null)
        {
            var conf = new BomETLConfigure();
            // Deleting the old file first keeps an earlier test's settings, such as another item
            // set, out of this run.
            File.Delete(conf.ConfPath);
            Assert.True(conf.ActivateLicenseKey("TRY"));
            // Sets one-month terms from the base date, or from the given start, and the items to
            // extract.
            var et = new Extraction(new XElement("Extraction", new XElement("BaseDate", new XAttribute("TermOfMonths", 1), (start ?? baseDate).ToString("yyyy-MM-dd")),
                new XElement("TargetItems", items.Select(r => new XElement("Item", new XAttribute("Name", r))))));
            conf.SetETLParam(et.Serialize(Login("Bom6Archive", archivePort)));
            // Sets 15-minute sampling, and gives every item the unit %.
            conf.SetETLParam(new Transformation(new XElement("Transformation", new XElement("SamplingInterval", 15),
                new XElement("Items", items.Select(r => new XElement("Item", new XAttribute("Name", r), new XAttribute("Unit", "%")))))).Serialize());
            // SaveUnit limits the terms the report keeps. With 12 all four stay; with 1 the
            // environment test expects only the newest finished term beside the running one.
            conf.SetETLParam(new Loading { SaveUnit = saveUnit }.Serialize(Login(reportDb)));
            return conf;
        }

        static int RunMain()
        {
            // Calls ReportETL's Main in this process through its assembly entry point with no
            // arguments. Main reads the configuration from ConfPath, and its int result is the
            // exit code.
            return (int)typeof(ETLAction).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        List<object[]> Rows(string db, string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (var con = new SqlConnection(fx.Cs(db)))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                using (var rd = cmd.ExecuteReader())
                    while (rd.Read())
                    {
                        var row = new object[rd.FieldCount];
                        rd.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        List<string> Tables(string db)
        {
            return Rows(db, "SELECT name FROM sys.tables").Select(r => (string)r[0]).ToList();
        }

        /// <summary>
        /// The report holds, per month from the base date, instances 1 and 2 with one CpuUsage row per 15 minutes the
        /// archive has values in (the newest, still open one of the running month left out) and every event-log row.
        /// </summary>
        void CheckReport(string db)
        {
            DateTime now = DateTime.Now;
            var terms = Rows(db, "SELECT term_id, start_date, end_date FROM Terms ORDER BY term_id");
            // Checks that there are four terms, starting at baseDate and at each following month
            // start.
            Assert.Equal(Enumerable.Range(0, 4).Select(k => baseDate.AddMonths(k)), terms.Select(r => (DateTime)r[1]));
            foreach (var term in terms)
            {
                DateTime s = (DateTime)term[1], e = (DateTime)term[2];
                // Each term ends one second before the next month begins, at 23:59:59 on its last
                // day.
                Assert.Equal(s.AddMonths(1).AddSeconds(-1), e);
                Assert.Equal(new[] { 1, 2 }, Rows(db, "SELECT instance_id FROM TermInstances WHERE term_id = @p0 ORDER BY instance_id", term[0]).Select(r => (int)r[0]));
                string month = s.ToString("yyyyMM");
                foreach (int i in new[] { 1, 2 })
                {
                    // Archive item ids are 10 * instance + 1 for values and + 2 for events, so
                    // instance 2 reads items 21 and 22. Each value time maps to its 15-minute
                    // bucket start and duplicates are dropped, so 10:05 and 10:10 both give 10:00.
                    var buckets = Rows("Bom6Archive", "SELECT value_time FROM MonitorValues WHERE item_id = @p0 AND value_time >= @p1 AND value_time <= @p2", 10 * i + 1, s, e)
                        .Select(r => SummaryDATA.BucketStart((DateTime)r[0], 15)).Distinct().OrderBy(r => r).ToList();
                    // In the running term the newest bucket may still be open. The job does not
                    // write it, so the expectation drops it too.
                    if (now <= e && buckets.Count > 0) buckets.RemoveAt(buckets.Count - 1);
                    // The value table must hold exactly one row per bucket for the instance, in
                    // time order.
                    Assert.Equal(buckets, Rows(db, "SELECT rec_time FROM [" + Cpu + "_" + month + "] WHERE instance_id = @p0 ORDER BY rec_time", i).Select(r => (DateTime)r[0]));
                    // Event rows are copied one for one. Time and message are joined into one
                    // string so both columns compare at once.
                    Assert.Equal(Rows("Bom6Archive", "SELECT log_time, message FROM EventLogs WHERE item_id = @p0 AND log_time >= @p1 AND log_time <= @p2 ORDER BY log_time", 10 * i + 2, s, e).Select(r => r[0] + " " + r[1]),
                        Rows(db, "SELECT rec_time, message FROM [" + Evt + "_" + month + "] WHERE instance_id = @p0 ORDER BY rec_time", i).Select(r => r[0] + " " + r[1]));
                }
                // Inventory check: the archive rows of setup ids 1 and 2 inside the term must
                // match the row count of the month's view.
                Assert.Equal(Rows("Bom6Archive", "SELECT COUNT(*) FROM SystemBasicInfo WHERE instance_setup_id < 3 AND archive_time >= @p0 AND archive_time <= @p1", s, e)[0][0],
                    Rows(db, "SELECT COUNT(*) FROM [v_SystemBasicInfoBase_" + month + "]")[0][0]);
            }
        }

        [Fact]
        public void JobFillsTheReportDatabaseAndAddsOnlyNewRecords()
        {
            // Extracts both items and keeps every term.
            WriteConfig("Bom6Report", 12, new[] { Cpu, Evt });
            // Exit code 0 means success; the failure test expects -200 and -1.
            Assert.Equal(0, RunMain());
            CheckReport("Bom6Report");
            // a bucket is the average of its values; the summaries hold each instance's newest date
            DateTime b = baseDate.AddHours(1);
            var row = Rows("Bom6Report", "SELECT rec_value FROM [" + Cpu + "_" + baseDate.ToString("yyyyMM") + "] WHERE instance_id = 2 AND rec_time = @p0", b).Single();
            // The bucket at 01:00 on the base date must be the average of instance 2's values at
            // 01:00, 01:05 and 01:10, compared to nine decimal places.
            Assert.Equal(new[] { 0, 5, 10 }.Average(m => SampleArchive.Value(2, b.AddMinutes(m))), (double)row[0], 9);
            // Summaries hold, per term, item and instance, the newest source time, which later
            // runs continue from.
            var newest = Rows("Bom6Report", "SELECT s.instance_id, s.newest_date FROM Summaries s JOIN Terms t ON t.term_id = s.term_id WHERE t.start_date = @p0 AND s.item_name = @p1 ORDER BY s.instance_id", baseDate, Evt);
            Assert.Equal(new[] { 1, 2 }, newest.Select(r => (int)r[0]));
            // For instance 1 the newest event of the base term in the sample archive is at 18:01
            // on the term's last day.
            Assert.Equal(baseDate.AddMonths(1).AddHours(-6).AddMinutes(1), (DateTime)newest[0][1]);

            // A second run over unchanged data must add nothing; CheckReport would catch any
            // duplicate row.
            Assert.Equal(0, RunMain());
            CheckReport("Bom6Report");

            // Extends the archive from noon to 23:00 today. The third run must add exactly the new
            // records.
            SampleArchive.Load(fx.Cs("Bom6Archive"), DateTime.Today.AddHours(23), fx.LoadedUntil);
            Assert.Equal(0, RunMain());
            CheckReport("Bom6Report");
        }

        [Fact]
        public void SamplingAveragesClosedIntervalsAndChainsIncrements()
        {
            var t = new DateTime(2024, 5, 1, 10, 0, 0);
            // LastValue is the value of the interval written before; the first increment is
            // measured from it.
            var smry = new SummaryDATA(1, 1, Cpu, t.Date) { LastValue = 1.5 };
            // Values at minutes 0, 5, 10, 15, 20, 30 and 31 are 1, 2, 3, 10, 20, 5 and 7.
            smry.Records.AddRange(new[] { 0, 5, 10, 15, 20, 30, 31 }.Select((m, k) => new ReportRecord { RecTime = t.AddMinutes(m), Value = new[] { 1, 2, 3, 10, 20, 5, 7 }[k] }));
            // Drops the records of the last, still open interval (minutes 30 and 31), which leaves
            // the buckets 10:00 and 10:15.
            smry.ExceptLastSample(15);
            var rec = smry.Sampling(15);
            smry.CalcurateIncrementalValue();
            Assert.Equal(new[] { t, t.AddMinutes(15) }, rec.Select(r => r.RecTime));
            Assert.Equal(new double?[] { 2, 15 }, rec.Select(r => r.Value));
            // Averages (1+2+3)/3 = 2 and (10+20)/2 = 15. Increments are 2 − 1.5 = 0.5 and 15 − 2 =
            // 13.
            Assert.Equal(new double?[] { 0.5, 13 }, rec.Select(r => r.Increment));
            // a later read from the last written interval does not write it again, and chains on its value
            smry.Records = new ReportDATA { new ReportRecord { RecTime = t.AddMinutes(25), Value = 9 }, new ReportRecord { RecTime = t.AddMinutes(30), Value = 4 } };
            rec = smry.Sampling(15);
            smry.CalcurateIncrementalValue();
            Assert.Equal(t.AddMinutes(30), rec.Single().RecTime);
            Assert.Equal(-11, rec.Single().Increment);
            // event-log records stay as they are
            var ev = new SummaryDATA(1, 1, Evt, t.Date) { Tag = new ReportETLConfigure.ETL.EventLog() };
            ev.Records.Add(new ReportRecord { RecTime = t, Message = "m" });
            ev.CalcurateIncrementalValue();
            Assert.Null(ev.Records.Single().Increment);
            Assert.Equal(t, ev.LastTime);
        }

        [Fact]
        public void ChangedItemSetRefillsTheReportAndSaveUnitDeletesFinishedTerms()
        {
            const string db = "Bom6ReportEnv";
            // The first run uses only the event item and keeps every term.
            WriteConfig(db, 12, new[] { Evt });
            Assert.Equal(0, RunMain());
            Assert.Equal(4, Rows(db, "SELECT COUNT(*) FROM Terms")[0][0]);
            Assert.Contains(Evt + "_" + baseDate.ToString("yyyyMM"), Tables(db));

            // another item set: the terms are cleared and filled again, then all finished terms but the newest go
            WriteConfig(db, 1, new[] { Cpu });
            // Runs the job twice. The first run meets the changed item set and refills; the second
            // finds the same set and must leave the same result.
            for (int run = 0; run < 2; run++)
            {
                Assert.Equal(0, RunMain());
                // With SaveUnit 1 only the newest finished term and the running term remain.
                Assert.Equal(new[] { baseDate.AddMonths(2), baseDate.AddMonths(3) }, Rows(db, "SELECT start_date FROM Terms ORDER BY term_id").Select(r => (DateTime)r[0]));
                // ETLEnvironment stores the item set the report was built with.
                Assert.Equal(Cpu, Rows(db, "SELECT items FROM ETLEnvironment").Single()[0]);
                var months = new[] { 2, 3 }.Select(m => "_" + baseDate.AddMonths(m).ToString("yyyyMM")).ToList();
                // Month tables exist only for the kept terms: the value item's and
                // SystemBasicInfoBase's. None remains for the event item.
                Assert.Equal(new[] { Cpu, "SystemBasicInfoBase" }.SelectMany(r => months.Select(m => r + m)).OrderBy(r => r),
                    Tables(db).Where(r => r.Contains("_")).OrderBy(r => r));
                // Summaries refer only to the two kept terms.
                Assert.Equal(2, Rows(db, "SELECT COUNT(DISTINCT term_id) FROM Summaries")[0][0]);
            }
        }

        [Fact]
        public void FailuresExitNonZeroAndKeepTheErrorLog()
        {
            string errLog = Path.Combine(BomETLConfigure.GetBFDLogsDir(), "ReportETL_Error.log");
            // Without a configuration file Main returns -200, and the error log names the missing
            // file.
            File.Delete(new BomETLConfigure().ConfPath);
            File.Delete(errLog);
            Assert.Equal(-200, RunMain());
            Assert.Contains("ReportETL.xml", File.ReadAllText(errLog));

            // The OS assigns a free port, which is released at once, so connecting to it fails.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            WriteConfig("Bom6ReportFail", 12, new[] { Cpu }, closed);
            // Failing to open the archive connection gives exit code -1 and its message in the
            // log.
            Assert.Equal(-1, RunMain());
            Assert.Contains("Extraction Server Open Fail", File.ReadAllText(errLog));
        }

        [Fact]
        public void BaseDateStillToComeLoadsNothingAndSucceeds()
        {
            // No term has begun yet, so the term list is empty.
            string errLog = Path.Combine(BomETLConfigure.GetBFDLogsDir(), "ReportETL_Error.log");
            File.Delete(errLog);
            // The base date lies a year ahead; everything else is as usual.
            WriteConfig("Bom6ReportLater", 12, new[] { Cpu }, null, baseDate.AddYears(1));
            Assert.Equal(0, RunMain());
            // Success also leaves no error log.
            Assert.False(File.Exists(errLog));
        }
    }
}

// Tests of ReportPrintWizard (003): the silent run through the program's Main (started as a child
// process, as a scheduler starts it), the wizard's screens through MainUI with the real forms, and
// the rules both rest on. The report database is served by SqlServerStandIn and filled through the
// library's Bom6Report as ReportETL fills it; tests/bin is the install location.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;
using ReportPrintWizard.WizardSequence;
using ReportSuite.Tests;
using Xunit;

namespace ReportPrintWizard.Tests
{
    /// <summary>
    /// Shared by every test of the class. It starts one database server, fills the report database
    /// with two terms through the same library ReportETL uses, and offers helpers for licence
    /// files, silent runs and output folders. The test binary folder serves as the install folder.
    /// </summary>
    public sealed class ReportDbFixture : IDisposable
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(ReportDbFixture).Assembly.Location);
        public static readonly string ConfRoot = Path.Combine(Bin, "BFD", "BOMW6", "PR");
        /// <summary>
        /// The program reads and writes its configuration, designs and logs below this folder when
        /// it runs from Bin.
        /// </summary>
        public static readonly string ErrorLog = Path.Combine(ConfRoot, "Logs", "ReportPrintWizard_Error.log");
        readonly StandInProcess standIn = new StandInProcess();

        public ReportDbFixture()
        {
            // Two terms as ReportETL leaves them: the older one with three instances, two of whose
            // names give the same file name, the newer one with a single instance.
            var con = new DbConnectInfo("Bom6Report") { Server = Server, Name = "Report", UserPlain = "sa", PassPlain = "x", IsEnable = true };
            // Opens the report database through Bom6Report; each assertion message carries
            // LastErrorMsg.
            var ra = new Bom6Report(DateTime.Now, con);
            Assert.True(ra.Open(true), ra.LastErrorMsg);
            // "HOST\SQL 01" and "HOST SQL 01" both become HOST_SQL_01 as a file name, so the
            // second output must be numbered.
            OldTerm = AddTerm(ra, new DateTime(2026, 1, 1), new BomInstanceDATA(11, @"HOST\SQL 01", "HOST", "SQL"),
                new BomInstanceDATA(12, "HOST SQL 01", "HOST2", "SQL"), new BomInstanceDATA(13, "WEB01", "WEB", "IIS"));
            NewTerm = AddTerm(ra, new DateTime(2026, 2, 1), new BomInstanceDATA(11, @"HOST\SQL 01", "HOST", "SQL"));
            ra.Close(true);
            ra.Dispose();
        }

        public string Server { get { return "127.0.0.1," + standIn.Port; } }
        public int OldTerm { get; private set; }
        public int NewTerm { get; private set; }

        static int AddTerm(Bom6Report ra, DateTime start, params BomInstanceDATA[] instances)
        {
            // The term ends one second before the next month, as ReportETL writes it.
            int id = ra.SetTermData(new TermDATA { StartDate = start, EndDate = start.AddMonths(1).AddSeconds(-1) });
            ra.SetBomInstances(id, instances.ToList());
            // The inventory table's name is derived from the term's start month.
            string table = Bom6Report.InventoryTableOf(start);
            Assert.True(ra.CreateInventoryTable(start, table), ra.LastErrorMsg);
            // Builds one inventory row per instance id. Column 0 holds the id, 1 a time one day
            // into the term, 2 the instance name and 5 the host name; the rest stay null.
            var inventory = instances.ToDictionary(r => r.InstanceId, r =>
            {
                var values = new object[InventoryDATA.Columns.Length];
                values[0] = r.InstanceId;
                values[1] = start.AddDays(1);
                values[2] = r.InstanceName;
                values[5] = r.HostName;
                return new List<InventoryDATA> { new InventoryDATA(values) };
            });
            Assert.True(ra.SetInventory(start, table, ref inventory), ra.LastErrorMsg);
            return id;
        }

        /// <summary>No configuration file (null) or one with the evaluation licence activated that many days ago.</summary>
        public static void Licence(int? activatedDaysAgo)
        {
            // Deletes the configuration, the saved wizard choices and the error log, so each
            // scenario starts clean; with null no licence exists at all.
            File.Delete(Path.Combine(ConfRoot, "ReportETL.xml"));
            File.Delete(Path.Combine(ConfRoot, "Wizard", "ReportPrintWizard.xml"));
            File.Delete(ErrorLog);
            if (activatedDaysAgo.HasValue)
            {
                // Writes an active TRY licence dated activatedDaysAgo days back. The tests treat
                // 29 days as the last valid day and 31 as expired.
                File.WriteAllText(Path.Combine(ConfRoot, "ReportETL.xml"), new XElement("ReportETL", new XElement("Licenses",
                    new XElement("License", new XAttribute("Key", "TRY"), new XAttribute("Active", true),
                        new XAttribute("Activated", DateTime.Today.AddDays(-activatedDaysAgo.Value).ToString("yyyy-MM-dd"))))).ToString());
            }
        }

        /// <summary>Runs ReportPrintWizard.exe -s with the report database's arguments and the given ones.</summary>
        public int Silent(string args)
        {
            // Silent mode with the Sample.frx design, PDF output and the report database's login.
            // The caller adds the licence (-l), the term (-hid), the instances (-iid) and the
            // output folder (-out).
            string all = "-s -frx:Sample.frx -m:pdf -rsn:" + Server + " -rsdn:Report -rsdup:sa -rsdpp:x " + args;
            // Starts the program as a separate process in the install folder, so its Main, exit
            // code and files are tested as a scheduler would see them.
            using (var p = Process.Start(new ProcessStartInfo("mono", "ReportPrintWizard.exe " + all) { WorkingDirectory = Bin, UseShellExecute = false }))
            {
                // Allows three minutes at most, so a hung run fails the test instead of blocking
                // it.
                Assert.True(p.WaitForExit(180000));
                return p.ExitCode;
            }
        }

        /// <summary>
        /// Every folder handed out, so Dispose can delete them all.
        /// </summary>
        static readonly List<string> outDirs = new List<string>();

        public static string NewOutDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rpw-out-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            outDirs.Add(dir);
            return dir;
        }

        /// <summary>The first and the third copy of an output name already in the folder.</summary>
        public static void Taken(string dir)
        {
            // Puts the plain name and the (3) name in place, so new outputs must skip both.
            foreach (string name in new[] { "HOST_SQL_01_202601_Sample.pdf", "HOST_SQL_01_202601(3)_Sample.pdf" })
            {
                File.WriteAllText(Path.Combine(dir, name), "old");
            }
        }

        public static void CheckTaken(string dir)
        {
            // After a run over the older term, the two HOST_SQL_01 outputs get (2) and (4), while
            // (3) keeps its old content.
            Assert.Equal(new[] { "HOST_SQL_01_202601(2)_Sample.pdf", "HOST_SQL_01_202601(3)_Sample.pdf", "HOST_SQL_01_202601(4)_Sample.pdf",
                "HOST_SQL_01_202601_Sample.pdf", "WEB01_202601_Sample.pdf" }, Files(dir));
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "HOST_SQL_01_202601(3)_Sample.pdf")));
        }

        public static string[] Files(string dir)
        {
            // Ordinal order sorts '(' before '_', so "HOST_SQL_01_202601(2)_…" comes before
            // "HOST_SQL_01_202601_…" and the expected arrays have a fixed order.
            return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(r => r, StringComparer.Ordinal).ToArray();
        }

        public void Dispose()
        {
            // Leaves no licence file or error log for later classes.
            Licence(null);
            standIn.Dispose();
            foreach (string dir in outDirs)
            {
                // A folder still in use is left in place rather than failing the dispose.
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
    }

    public class ReportPrintWizardTests : IClassFixture<ReportDbFixture>
    {
        readonly ReportDbFixture db;

        public ReportPrintWizardTests(ReportDbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void SilentRunPrintsEveryInstanceOfTheOldestTermAndNumbersRepeats()
        {
            // No configuration exists, so the run itself must activate the evaluation licence.
            ReportDbFixture.Licence(null);
            string outDir = ReportDbFixture.NewOutDir();

            // -hid:-1 chooses the oldest term and -iid:-1 all of its instances.
            Assert.Equal(0, db.Silent("-l:TRY -hid:-1 -iid:-1 -out:" + outDir));
            // <instance>_<yyyyMM>: '\' and ' ' become '_', and the second "HOST_SQL_01" is numbered.
            Assert.Equal(new[] { "HOST_SQL_01_202601(2)_Sample.pdf", "HOST_SQL_01_202601_Sample.pdf", "WEB01_202601_Sample.pdf" },
                ReportDbFixture.Files(outDir));
            // The sample design prints the instance id and the term (History) id, which ties each
            // file to its instance and term.
            string web = File.ReadAllText(Path.Combine(outDir, "WEB01_202601_Sample.pdf"));
            Assert.Contains("Instance: 13", web);
            Assert.Contains("History: " + db.OldTerm, web);
            // The first run activated the evaluation licence.
            string conf = Path.Combine(ReportDbFixture.ConfRoot, "ReportETL.xml");
            XElement root = XElement.Load(conf);
            XElement licence = root.Descendants("License").Single();
            Assert.Equal("TRY", (string)licence.Attribute("Key"));
            // The licence is activated today.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), (string)licence.Attribute("Activated"));
            // A successful run writes no error log.
            Assert.False(File.Exists(ReportDbFixture.ErrorLog));

            // Again, on the licence's last day: it is not activated anew, and existing names are not overwritten but numbered.
            string firstDay = DateTime.Today.AddDays(-29).ToString("yyyy-MM-dd");
            // Backdates the activation to 29 days ago, the last valid day.
            licence.SetAttributeValue("Activated", firstDay);
            root.Save(conf);
            Assert.Equal(0, db.Silent("-l:TRY -hid:-1 -iid:-1 -out:" + outDir));
            // The activation date is unchanged, so a run within the period does not renew the
            // licence.
            Assert.Equal(firstDay, (string)XElement.Load(conf).Descendants("License").Single().Attribute("Activated"));
            Assert.Contains("WEB01_202601(2)_Sample.pdf", ReportDbFixture.Files(outDir));
            // Three more files, each numbered after the existing names, make six.
            Assert.Equal(6, ReportDbFixture.Files(outDir).Length);

            // Numbered names already on disk are skipped by both passes: (3) is kept, the second instance gets (4).
            string taken = ReportDbFixture.NewOutDir();
            ReportDbFixture.Taken(taken);
            // Both output names of the older term must skip the plain and (3) names already
            // present.
            Assert.Equal(0, db.Silent("-l:TRY -hid:-1 -iid:-1 -out:" + taken));
            ReportDbFixture.CheckTaken(taken);

            // One instance of a chosen term.
            string one = ReportDbFixture.NewOutDir();
            // Chooses a term by its id and one instance by its id.
            Assert.Equal(0, db.Silent("-l:TRY -hid:" + db.NewTerm + " -iid:11 -out:" + one));
            Assert.Equal(new[] { "HOST_SQL_01_202602_Sample.pdf" }, ReportDbFixture.Files(one));
            Assert.Contains("History: " + db.NewTerm, File.ReadAllText(Path.Combine(one, "HOST_SQL_01_202602_Sample.pdf")));
        }

        [Fact]
        public void SilentRunFailuresExitWithTwoAndKeepTheErrorLog()
        {
            string outDir = ReportDbFixture.NewOutDir();

            // A term that does not exist.
            ReportDbFixture.Licence(0);
            // An unknown term id gives exit code 2 and the matching message in the error log.
            Assert.Equal(2, db.Silent("-l:TRY -hid:9999 -iid:-1 -out:" + outDir));
            Assert.Contains("設定データベースから出力データが見つかりませんでした。", File.ReadAllText(ReportDbFixture.ErrorLog));

            // A key other than the evaluation key.
            ReportDbFixture.Licence(0);
            // Any key other than TRY is refused with exit code 2.
            Assert.Equal(2, db.Silent("-l:ABCDE -hid:-1 -iid:-1 -out:" + outDir));
            Assert.Contains("ライセンスキーが不正です。", File.ReadAllText(ReportDbFixture.ErrorLog));

            // The evaluation period is over.
            ReportDbFixture.Licence(31);
            // With a licence activated 31 days ago the run exits with 2 and writes no file.
            Assert.Equal(2, db.Silent("-l:TRY -hid:-1 -iid:-1 -out:" + outDir));
            Assert.Empty(Directory.GetFiles(outDir));

            // A printer that fails for every instance: PrintThread gathers each failure into the log.
            ReportDbFixture.Licence(0);
            // A design with one empty page and no parameters, so printing fails for each of the
            // older term's three instances.
            string bad = Path.Combine(ReportDbFixture.ConfRoot, "Designer", "NoParameters.frx");
            File.WriteAllText(bad, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Report><ReportPage Name=\"Page1\"/></Report>");
            try
            {
                Assert.Equal(2, db.Silent("-l:TRY -hid:-1 -iid:-1 -frx:NoParameters.frx -out:" + outDir));
            }
            finally
            {
                File.Delete(bad);
            }
            string log = File.ReadAllText(ReportDbFixture.ErrorLog);
            // One ERROR line per failed instance: three, the older term's instance count.
            Assert.Equal(3, log.Split('\n').Count(r => r.Contains("ERROR\t[×:")));
        }

        [Fact]
        public void WizardPropertyParsesTheArguments()
        {
            ReportDbFixture.Licence(0);
            var prop = new WizardProperty();
            Assert.True(prop.ParseArgument(new[] { "-s", "-l:TRY", "-hid:3", "-iid:7", "-iid:5", "-frx:Sample.frx", "-out:/tmp/x",
                "-m:excelx", "-rsn:srv", "-rsdn:Report", "-rsdup:user", "-rsdpp:secret" }));
            // -iid may repeat, and the ids keep their argument order.
            Assert.Equal(new[] { 7, 5 }, prop.InstanceSetupIds.Keys.ToArray());
            Assert.Equal(Common.Property.OUTPUTMODE.EXCELX, prop.Mode);
            // -rsdup and -rsdpp give the login in plain text, and a given login enables the
            // connection.
            Assert.Equal("user", prop.RDB.UserPlain);
            Assert.Equal("secret", prop.RDB.PassPlain);
            Assert.True(prop.RDB.IsEnable);

            // -1 selects every instance; an unknown format and a missing design are errors when silent.
            prop = new WizardProperty();
            // -iid:-1 after a specific id switches to all instances and empties the list. The
            // missing design and the unknown format doc each leave an error keyed by the option
            // name.
            Assert.False(prop.ParseArgument(new[] { "-s", "-l:TRY", "-hid:3", "-iid:4", "-iid:-1", "-frx:None.frx", "-out:/tmp/x", "-m:doc" }));
            Assert.True(prop.InstanceAll);
            Assert.Empty(prop.InstanceSetupIds);
            Assert.Equal(new[] { "frx", "m" }, prop.ErrorMessages.Keys.OrderBy(r => r).ToArray());

            // A value with a hyphen after a space stays with its option; a bare folder name is the working folder's.
            prop = new WizardProperty();
            // "my" and "rep-x" are joined with one space, because "rep-x" does not start an
            // option; the result is the relative path "my rep-x".
            Assert.True(prop.ParseArgument(new[] { "-s", "-l:TRY", "-hid:3", "-iid:7", "-frx:Sample.frx", "-out:my", "rep-x" }));
            Assert.Equal("my rep-x", prop.OutPath);

            // An id that is no number (its messages dropped by the wizard) and two missing designs.
            prop = new WizardProperty();
            // -iid:x leaves no message key, and both missing designs are reported under frx, one
            // per line.
            Assert.False(prop.ParseArgument(new[] { "-s", "-l:TRY", "-hid:3", "-iid:x", "-frx:None.frx", "-frx:None2.frx", "-out:/tmp/x" }));
            Assert.Equal("frx", prop.ErrorMessages.Keys.Single());
            Assert.Equal(2, prop.ErrorMessages["frx"].Split('\n').Length);

            // Without -s the wizard starts whatever the arguments say.
            Assert.True(new WizardProperty().ParseArgument(new[] { "-m:doc" }));
        }

        [Fact]
        public void FileNameComparerNumbersOnceAndMatchesByPrefix()
        {
            var eq = new FileNameComparer();
            // SetNo replaces an existing number rather than adding a second one: (20) becomes
            // (21).
            Assert.Equal("rep_020525(21)", eq.SetNo("rep_020525(20)", 21));
            Assert.Equal("rep_020525(2)", eq.SetNo("rep_020525", 2));
            var names = new List<string> { "rep_020525_Sample.pdf" };
            // A new name matches an existing one that starts with its stem and has the same
            // extension: rep_020525.pdf matches rep_020525_Sample.pdf, but a numbered stem or
            // another extension does not.
            Assert.Contains("rep_020525.pdf", names, eq);
            Assert.DoesNotContain("rep_020525(2).pdf", names, eq);
            Assert.DoesNotContain("rep_020525.xlsx", names, eq);
        }

        [Fact]
        public void WizardScreensLeadFromLicenceToPrintedReports()
        {
            // No configuration exists, so the licence screen's empty key must activate the
            // evaluation licence.
            ReportDbFixture.Licence(null);
            string outDir = ReportDbFixture.NewOutDir();
            ReportDbFixture.Taken(outDir);
            var seen = new List<string>();
            var sorted = new List<string>();
            string terms = null, done = null, version = null;
            int result = int.MinValue;
            Exception error = null;

            // The forms need their own STA thread with a message loop; the test thread only waits
            // on it.
            var ui = new Thread(() =>
            {
                try
                {
                    var prop = new WizardProperty();
                    // No arguments, so the interactive wizard is used rather than the silent run.
                    prop.ParseArgument(new string[0]);
                    // The design chosen on an earlier start (a tree check by hand cannot be driven).
                    prop.FrxPaths.Add(Path.Combine(prop.DesignDir, "Sample.frx"));
                    // false is passed to the constructor, and Prop carries the parsed settings.
                    using (var main = new FormMain(false) { Prop = prop })
                    {
                        Form acted = null;
                        int instanceVisits = 0;
                        // A Windows Forms timer ticks on the UI thread, so each tick can read and
                        // drive the visible form.
                        var timer = new System.Windows.Forms.Timer { Interval = 300 };
                        timer.Tick += (s, e) =>
                        {
                            // Waits while the form handled last is still shown, so each visit is
                            // handled once. The execute form is polled until printing ends.
                            if (acted != null && acted.Visible && !(acted is FormOutputExecute)) return;
                            // The last visible open form other than the main window is the current
                            // step.
                            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(r => r.Visible && !(r is FormMain));
                            if (f == null) return;
                            // Records each new screen in the order it appears.
                            if (f != acted) seen.Add(f.GetType().Name);
                            acted = f;
                            Func<string, Control> c = name => f.Controls.Find(name, true).Single();
                            if (f is FormSelectReportDB)
                            {
                                // The version and expiry labels, as the licence step left them.
                                version = c("labelVersion").Text + " " + c("labelExpirationDate").Text;
                                c("textBoxServer").Text = db.Server;
                                c("textBoxDBName").Text = "Report";
                                c("textBoxUser").Text = "sa";
                                c("textBoxPassword").Text = "x";
                            }
                            else if (f is FormSelectReportOutputInfo)
                            {
                                // Joins the term years, then appends the count of start choices
                                // for the selected year: "2026|2" means one year with two starts.
                                terms = string.Join(",", ((ComboBox)c("comboBoxTermYears")).Items.Cast<object>()) + "|" + ((ComboBox)c("comboBoxTermStart")).Items.Count;
                                c("textBoxOutputFolder").Text = outDir;
                            }
                            else if (f is FormSelectReportInstance && ++instanceVisits == 1)
                            {
                                ((Button)c("buttonPrev")).PerformClick();
                                // Returns without Next. On its first visit the instance screen
                                // goes back with Prev, so the period and instance screens each
                                // appear twice.
                                return;
                            }
                            else if (f is FormSelectReportInstance)
                            {
                                var list = (ListView)c("listViewSelectInstance");
                                MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                                // OnColumnClick is protected, so reflection raises a click on the
                                // host column header: the first sorts ascending.
                                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                                // The second click on the same header sorts descending.
                                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                                sorted.AddRange(list.Items.Cast<ListViewItem>().Select(r => r.SubItems[1].Text));
                                foreach (ListViewItem item in list.Items) item.Checked = true;
                            }
                            else if (f is FormOutputExecute)
                            {
                                var bar = (ProgressBar)c("progressBarProgress");
                                // Waits until the end button is enabled and the progress bar is
                                // full.
                                if (!c("buttonEnd").Enabled || bar.Value < bar.Maximum) return;
                                // Records the final progress, then clears the option to open a
                                // folder window and ends the wizard.
                                done = bar.Value + "/" + bar.Maximum + " " + c("labelProgress").Text;
                                ((CheckBox)c("checkBoxProgressOpenExplorer")).Checked = false;
                                ((Button)c("buttonEnd")).PerformClick();
                                return;
                            }
                            ((Button)c("buttonNext")).PerformClick();
                        };
                        timer.Start();
                        // Runs the message loop until the main form closes; main.Result then holds
                        // the wizard's exit code.
                        Application.Run(main);
                        timer.Stop();
                        result = main.Result;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // On timeout the failure message lists the screens seen so far.
            Assert.True(ui.Join(TimeSpan.FromMinutes(3)), string.Join(" > ", seen));
            Assert.Null(error);
            Assert.Equal(0, result);
            Assert.Equal(new[] { "FormWelcome", "FormChkLicense", "FormSelectReportDB", "FormSelectReportOutputInfo", "FormSelectReportInstance",
                "FormSelectReportOutputInfo", "FormSelectReportInstance", "FormSelectReportSheets", "FormSelectDesignDataSource",
                "FormOutputInfoConfirm", "FormOutputExecute" }, seen);
            Assert.Equal("2026|2", terms);
            // Loaded as HOST, HOST2, WEB; the second click on the header sorts descending.
            Assert.Equal(new[] { "WEB", "HOST2", "HOST" }, sorted);
            // Three of three instances were printed; the label holds the completion message.
            Assert.Equal("3/3 3 帳票の出力が完了しました。", done);
            // The empty licence key activated the evaluation licence.
            Assert.EndsWith("評価版 有効期限:" + DateTime.Today.AddDays(30).ToString("yyyy/MM/dd"), version);
            // The numbering kept the names already in the folder.
            ReportDbFixture.CheckTaken(outDir);

            // A second start begins with the choices saved on the confirmation screen.
            var again = new WizardProperty();
            // A new WizardProperty reads the choices saved on the confirmation screen: folder,
            // design, all instances and server.
            Assert.Equal(outDir, again.OutPath);
            Assert.Equal("Sample.frx", Path.GetFileName(again.FrxPaths.Single()));
            Assert.True(again.InstanceAll);
            Assert.Equal(db.Server, again.RDB.Server);
        }




        [Fact]
        public void PrintThreadRunsAgainInTheSameProcess()
        {
            ReportDbFixture.Licence(0);
            var prop = new WizardProperty { HistoryId = db.OldTerm, OutPath = ReportDbFixture.NewOutDir() };
            // Only instance 13, with its output name stem.
            prop.InstanceSetupIds.Add(13, "WEB01_202601");
            prop.FrxPaths.Add(Path.Combine(prop.DesignDir, "Sample.frx"));
            var codes = new List<int>();
            // Runs twice on one background thread in the same process.
            var t = new Thread(() => { for (int i = 0; i < 2; i++) codes.Add(new Threading.PrintThread(prop).Run()); }) { IsBackground = true };
            t.Start();
            Assert.True(t.Join(TimeSpan.FromMinutes(1)));
            Assert.Equal(new[] { 0, 0 }, codes);
            // Both runs return 0, and the folder ends with just the plain name: the second run
            // adds no numbered copy.
            Assert.Equal(new[] { "WEB01_202601_Sample.pdf" }, ReportDbFixture.Files(prop.OutPath));
        }

        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Reads a private instance field by name.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Private).GetValue(o);
        /// <summary>
        /// Calls a non-public On… method whose single parameter has exactly the event argument's
        /// type, as the control would when raising the event.
        /// </summary>
        static void Raise(object c, string on, EventArgs e) => c.GetType().GetMethod(on, Private, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        // Runs a step on an STA thread as MainUI does, once per script (acting on the shown form before Next).
        static WizardProperty RunStep(Func<UISequence> create, Action<WizardProperty> init, params Action<Form>[] scripts)
        {
            // Runs the step once per script. Each Run shows the form; on Shown the script acts and
            // Next is clicked, or Prev if the script threw, so the step ends either way and the
            // error surfaces after the join.
            ReportDbFixture.Licence(0);
            var prop = new WizardProperty();
            init(prop);
            Exception error = null;
            var t = new Thread(() =>
            {
                UISequence ui = create();
                int i = 0;
                // BeginInvoke defers the script until the form has finished showing.
                ui.Fm.Shown += (s, e) => ui.Fm.BeginInvoke((Action)(() =>
                {
                    try { scripts[i++](ui.Fm); } catch (Exception x) { error = x; }
                    Field<Button>(ui.Fm, error == null ? "buttonNext" : "buttonPrev").PerformClick();
                }));
                foreach (var script in scripts)
                {
                    // The same WizardProperty goes in each time, so a later run sees what the
                    // earlier one handed on.
                    ui.SetProperty(prop, System.Drawing.Point.Empty, true);
                    ui.Run();
                }
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(TimeSpan.FromMinutes(1)));
            Assert.Null(error);
            return prop;
        }

        [Fact]
        public void PeriodScreenOffersTermsByYearAndStartDateAndHandsOnTheChosenTerm()
        {
            // Term ids run 4 to 7. The last term starts at 06:00 and ends one second before the
            // first day of the next month.
            var terms = new[] { new DateTime(2025, 12, 1), new DateTime(2026, 1, 1), new DateTime(2026, 2, 1), new DateTime(2025, 11, 1, 6, 0, 0) }
                .Select((d, i) => new TermDATA { TermId = i + 4, StartDate = d, EndDate = d.Date.AddMonths(1).AddSeconds(-1) }).ToList();
            var shown = new List<string>();
            // Selects an index, or nothing with -1, and raises the commit event as a user would.
            // It then records the years, the selected year, the starts as MMdd, the selected start
            // and the end label.
            Action<Form, string, int> choose = (f, combo, index) =>
            {
                ComboBox c = Field<ComboBox>(f, "comboBoxTerm" + combo), years = Field<ComboBox>(f, "comboBoxTermYears"), starts = Field<ComboBox>(f, "comboBoxTermStart");
                if (index >= 0) { c.SelectedIndex = index; Raise(c, "OnSelectionChangeCommitted", EventArgs.Empty); }
                shown.Add(string.Join(",", years.Items.Cast<object>()) + " " + years.SelectedItem + " " + string.Join(",", starts.Items.Cast<DateTime>()
                    .Select(r => r.ToString("MMdd"))) + " " + starts.SelectedIndex + " " + Field<Label>(f, "labelTermEnd").Text);
            };
            var prop = RunStep(() =>
            {
                var ui = new SelectReportOutputInfoUI(null);
                // The callback fills the term list. The second Run no longer offers the removed
                // term.
                ui.SetTermList((ref List<TermDATA> r) => { r.AddRange(terms); return true; });
                return ui;
            }, p => p.HistoryId = 6, f =>
            {
                // The earlier term is preselected; the user picks 2025, then its second start (6 o'clock).
                choose(f, "Years", -1);
                // Choosing 2025 lists its two starts and selects the first.
                choose(f, "Years", 0);
                // The second start is the 06:00 term; the end label shows its month's last day.
                choose(f, "Start", 1);
                // Removes that term before the screen is shown again.
                terms.RemoveAt(3);
            }, f =>
            {
                // Back on the screen with that term gone: the first one is preselected.
                choose(f, "Years", -1);
            });
            // Records the term id and the period the step handed on: term 4, the first 2025 term.
            shown.Add(prop.HistoryId + " " + prop.OutputTermS.ToString("yyMMdd HH") + " " + prop.OutputTermE.ToString("yyMMdd HH"));
            Assert.Equal(new[] { "2025,2026 2026 0101,0201 1 2026/02/28", "2025,2026 2025 1201,1101 0 2025/12/31", "2025,2026 2025 1201,1101 1 2025/11/30",
                "2025,2026 2025 1201 0 2025/12/31", "4 251201 00 251231 00" }, shown);
        }

        [Fact]
        public void DesignScreenHandsOnTheListOrderAndTheAggregateFlag()
        {
            string dir = Path.Combine(ReportDbFixture.ConfRoot, "Designer", "Order");
            Directory.CreateDirectory(dir);
            // Three empty designs named a, b and c in their own folder under Designer.
            var frx = "abc".Select(n => Path.Combine(dir, n + ".frx")).ToList();
            frx.ForEach(r => File.WriteAllText(r, ""));
            var rows = new List<string>();
            // The earlier choice is c then a, with aggregation on.
            var prop = RunStep(() => new SelectReportSheetsUI(null), p => { p.FrxPaths.AddRange(new[] { frx[2], frx[0] }); p.IsAggregateDesign = true; }, f =>
            {
                var tree = Field<TreeView>(f, "treeViewFeature");
                var list = Field<ListView>(f, "listViewDesigns");
                var aggregate = Field<CheckBox>(f, "checkBoxAggregateDesign");
                Action<string, bool> check = (name, on) =>
                {
                    // Find with an empty key returns every node below; the node is picked by its
                    // text.
                    var node = tree.Nodes[0].Nodes.Find("", true).Single(r => r.Text == name);
                    node.Checked = on;
                    // Raising AfterCheck as a mouse action makes the screen update its list.
                    Raise(tree, "OnAfterCheck", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
                };
                Action<int> up = i =>
                {
                    foreach (ListViewItem r in list.Items) r.Selected = r.Index == i;
                    Field<Button>(f, "buttonDesignUp").PerformClick();
                    // Records the aggregate flag, then each row's text followed by the character
                    // at index 7 of its second column.
                    rows.Add(aggregate.Checked + " " + string.Join(",", list.Items.Cast<ListViewItem>().Select(r => r.Text + r.SubItems[1].Text[7])));
                };
                // The earlier choice comes back in its order, a new one goes last, Up moves it, not without aggregation.
                up(-1);
                // Checking b adds it last; up(2) then moves it above a.
                check("b", true);
                up(2);
                check("c", false);
                up(-1);
                aggregate.Checked = false;
                up(1);
                // Unchecking the folder removes its two rows at once: the row after them moves up by two.
                check("Sample", true);
                // After Sample is checked, unchecking the Order folder removes a and b together,
                // and Sample's row moves from index 2 to 0.
                check("Order", false);
                up(-1);
                check("b", true);
                check("a", true);
                check("Sample", false);
                up(-1);
            });
            Directory.Delete(dir, true);
            Assert.Equal(new[] { "True 0c,1a", "True 0c,1b,2a", "True 0b,1a", "False 0b,1a", "False 0.", "False 0b,1a" }, rows);
            // The step hands on b then a, with aggregation off.
            Assert.Equal(new[] { frx[1], frx[0] }, prop.FrxPaths);
            Assert.False(prop.IsAggregateDesign);
        }

        [Fact]
        public void InstanceScreenFiltersByEveryColumnAndKeepsHiddenChoices()
        {
            // The filter box's default text counts as no filter; it clears the type filter below.
            string placeholder = new System.Resources.ResourceManager("ReportPrintWizard.Properties.Resources", typeof(FormMain).Assembly).GetString("VALUE_DetaultTextFilter");
            var all = new[] { new BomInstanceDATA(11, @"HOST\SQL 01", "HOST", "SQL"), new BomInstanceDATA(12, @"HOST\SQL 02", "HOST2", "SQL"),
                new BomInstanceDATA(13, "WEB01", "WEB", "IIS"), new BomInstanceDATA(14, "WEB02", "HOST", "IIS") };
            var rows = new List<string>();
            var prop = RunStep(() =>
            {
                var ui = new SelectReportInstanceUI(null);
                // The callbacks supply the four instances and an empty, successful system list.
                ui.SetInstanceList((int tid, ref List<BomInstanceDATA> r) => { r.AddRange(all); return true; });
                ui.SetSystemBasicList((string d, ref List<SystemBasicInfo> r, bool n) => true);
                return ui;
            }, p => { p.OutPath = ReportDbFixture.NewOutDir(); p.InstanceSetupIds.Add(13, ""); }, f =>
            {
                // The header menu: its text box's filter applies when it closes, its items (un)check the rows shown.
                var menu = Field<ContextMenuStrip>(f, "contextMenuStripListViewHeader");
                Action<string, string> filter = (column, text) =>
                {
                    if (text != null)
                    {
                        // _selectedColumnHeader tells the menu which column its filter applies to.
                        f.GetType().GetField("_selectedColumnHeader", Private).SetValue(f, Field<ColumnHeader>(f, "columnHeader" + column));
                        Field<ToolStripTextBox>(f, "toolStripTextBoxFilter").Text = text;
                        // Closing the menu applies the text box's filter.
                        Raise(menu, "OnClosing", new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.Keyboard));
                    }
                    else Raise(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(Field<ToolStripItem>(f, "toolStripMenuItemSelect" + column)));
                    rows.Add(string.Join(",", Field<ListView>(f, "listViewSelectInstance").Items.Cast<ListViewItem>()
                        .Select(r => ((BomInstanceDATA)r.Tag).InstanceId + (r.Checked ? "*" : ""))));
                };
                // An empty filter shows all four rows, with 13 checked from the earlier choice.
                filter("ComputerName", "");
                // The filter matches by containment: HOST keeps HOST and HOST2 (11, 12, 14) and
                // hides WEB.
                filter("ComputerName", "HOST");
                filter("InstanceType", "SQL");
                // Select-all checks only the rows shown, 11 and 12.
                filter("All", null);
                filter("InstanceType", placeholder);
                // Clearing the computer filter shows 13 again, still checked while it was hidden.
                filter("ComputerName", "");
                filter("InstanceName", "WEB");
                // Clear unchecks only the shown rows, 13 and 14; the hidden 11 and 12 stay
                // checked.
                filter("Clear", null);
                filter("InstanceName", "");
            });
            Assert.Equal(new[] { "11,12,13*,14", "11,12,14", "11,12", "11*,12*", "11*,12*,14", "11*,12*,13*,14", "13*,14", "13,14", "11*,12*,13,14" }, rows);
            // Only the checked ids 11 and 12 are handed on, in list order.
            Assert.Equal(new[] { 11, 12 }, prop.InstanceSetupIds.Keys.ToArray());
        }
    }
}

// ReportSetting (004): the wizard driven through its real forms against the SQL Server stand-in, and what
// ConfigureProperty stores into ReportETL.xml and reads back. The configuration lives under tests/bin/BFD.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ReportETLConfigure;
using ReportETLConfigure.ETL;
using ReportSetting.Configure;
using ReportSuite.Tests;
using Xunit;

namespace ReportSetting.Tests
{
    /// <summary>
    /// Parallel runs are switched off so that tests sharing the one configuration file never
    /// overlap; every class in this collection runs one at a time.
    /// </summary>
    [CollectionDefinition("config", DisableParallelization = true)]
    public class ConfigCollection { }

    [Collection("config")]
    public class ReportSettingTests : IDisposable
    {
        /// <summary>
        /// This path comes from a fresh BomETLConfigure and is the file both tests write and read
        /// back, so it is removed around each test.
        /// </summary>
        readonly string confPath = new BomETLConfigure().ConfPath;

        public ReportSettingTests()
        {
            // Deleting before each test makes the wizard and ConfigureProperty start with no
            // stored configuration. File.Delete does nothing when the file is absent.
            File.Delete(confPath);
        }

        public void Dispose()
        {
            // Deleting again afterwards keeps one test's file from reaching the next.
            File.Delete(confPath);
        }

        /// <summary>The stand-in on a free loopback port with an archive holding three monitor items.</summary>
        sealed class StandIn : IDisposable
        {
            readonly StandInProcess standIn = new StandInProcess();

            public StandIn()
            {
                // StandInProcess returns only after the server prints its listening line, so the
                // connection can be opened at once.
                using (var con = new SqlConnection("Data Source=127.0.0.1," + Port + ";Initial Catalog=Archive;User ID=sa;Password=pw"))
                {
                    con.Open();
                    // There are four rows but three distinct names. CPU appears under two
                    // instances and System has is_eventlog set, and the wizard test expects the
                    // list CPU, Memory, System.
                    new SqlCommand("CREATE TABLE MonitorItems (item_id INT, instance_id INT, item_name NVARCHAR(100), is_eventlog INT);" +
                        "INSERT INTO MonitorItems VALUES (1, 1, 'CPU', 0), (2, 1, 'Memory', 0), (3, 2, 'CPU', 0), (4, 2, 'System', 1);", con).ExecuteNonQuery();
                }
            }

            public int Port { get { return standIn.Port; } }

            public void Dispose()
            {
                // Pooled connections to this port are dropped before the server process is killed.
                SqlConnection.ClearAllPools();
                standIn.Dispose();
            }
        }

        static T Find<T>(Form f, string name) where T : Control
        {
            // Searches the form's whole control tree. Single throws if the name is missing or
            // occurs twice, and the cast throws if the control has another type.
            return (T)f.Controls.Find(name, true).Single();
        }

        static void Fill(Form f, string server, string db)
        {
            // Only the server and database vary; the user and password fields always get the same
            // pair.
            Find<TextBox>(f, "textBoxServer").Text = server;
            Find<TextBox>(f, "textBoxDBName").Text = db;
            Find<TextBox>(f, "textBoxUser").Text = "sa";
            Find<TextBox>(f, "textBoxPassword").Text = "pw";
        }

        static string MessageText(Form box)
        {
            // Reads the text through the private instance field msgbox_text. If the field is
            // absent, GetField returns null and the call throws.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        [Fact]
        public void Wizard_FromNoConfiguration_LeavesSettingsReportETLLoads()
        {
            using (var server = new StandIn())
            {
                string addr = "127.0.0.1," + server.Port;
                var messages = new List<string>();
                var items = new List<string>();
                // Each step waits for its window, acts on it and presses a button; message boxes are read and closed.
                var steps = new Queue<KeyValuePair<string, Action<Form>>>(new[]
                {
                    Step("FormWelcome", f => { }),
                    Step("FormChkLicense", f => { }),
                    Step("FormSelectArchiveDB", f => Fill(f, "", "Archive")),
                    Step("MessageBoxForm", f => messages.Add(MessageText(f))),
                    Step("FormSelectArchiveDB", f =>
                    {
                        // The empty server in the step before raised the first message box. This
                        // second visit to the same form gives the reachable address and a base
                        // date.
                        Fill(f, addr, "Archive");
                        Find<DateTimePicker>(f, "dateTimePickerBaseDate").Value = new DateTime(2026, 1, 1);
                    }),
                    Step("FormShowArchiveItems", f =>
                    {
                        var list = Find<CheckedListBox>(f, "checkedListBoxItems");
                        items.AddRange(list.Items.Cast<string>());
                        // Only the first two entries are checked, and the assertions below expect
                        // them to be CPU and Memory, so these become the target items.
                        list.SetItemChecked(0, true);
                        list.SetItemChecked(1, true);
                        Find<NumericUpDown>(f, "numericUpDownInterval").Value = 15;
                    }),
                    Step("FormSelectReportDB", f => Fill(f, "127.0.0.1,1", "Report")),
                    Step("MessageBoxForm", f => messages.Add(MessageText(f))),
                    Step("FormSelectReportDB", f =>
                    {
                        // The previous visit named loopback port 1 and raised the second message.
                        // This visit gives the real address.
                        Fill(f, addr, "Report");
                        Find<NumericUpDown>(f, "numericUpDownSaveUnit").Value = 3;
                    }),
                    Step("FormFinished", f => { }),
                });
                // Blocks until Main returns, or throws after two minutes.
                int exit = RunProgram(steps);

                Assert.Equal(0, exit);
                // An empty queue shows that every listed window appeared in order and was acted
                // on.
                Assert.Empty(steps);
                Assert.Equal(new[] { "CPU", "Memory", "System" }, items);
                Assert.Equal("設定データベースサーバー名を入力してください。", messages[0]);
                // Only the first message is compared word for word; the second must just be
                // non-empty.
                Assert.False(string.IsNullOrEmpty(messages[1]));

                // What ReportETL reads: the licence and the three parts under ParamRoot.
                var conf = new BomETLConfigure();
                conf.Load();
                Assert.True(conf.GetActiveLicense().IsEvaluationVersion());
                // Single requires exactly one element among the ETL parameters.
                XElement param = conf.GetETLParam().OfType<XElement>().Single();
                var et = new Extraction(param.Element(BomETLConfigure.PExtraction));
                // The transformation part is attached before TargetItems are read, whose TrsItem
                // names are checked below.
                et.SetParam(new Transformation(param.Element(BomETLConfigure.PTransformation)));
                Assert.Equal(addr, et.ConnectInfo().Server);
                Assert.Equal("pw", et.ConnectInfo().PassPlain);
                Assert.Equal(new DateTime(2026, 1, 1), et.BaseDate);
                Assert.Equal(new[] { "CPU", "Memory" }, et.TargetItems.Select(r => r.TrsItem.Name));
                Assert.Equal(15, et.Interval);
                Loading ld;
                // TryGetLoading must succeed here, giving the loading part the wizard stored.
                Assert.True(conf.TryGetLoading(out ld));
                Assert.Equal(3, ld.SaveUnit);
                Assert.True(new DbConnectInfo(ld).IsEnable);
                Assert.Equal("Report", ld.ConnectInfo().Name);
            }
        }

        [Fact]
        public void ConfigureProperty_StoresEachPartIntoTheFileAndReloadsIt()
        {
            var prop = new ConfigureProperty();
            // A key of this shape is refused while TRY is accepted, and TRY is the key the reload
            // expects to find active.
            Assert.False(prop.ActivateLicenseKey("ABCDE12345"));
            Assert.True(prop.ActivateLicenseKey("TRY"));

            prop.ADB.Server = "arch";
            prop.ADB.Name = "Archive";
            prop.ADB.UserPlain = "sa";
            prop.ADB.PassPlain = "secret";
            prop.Et.BD.TermOfMonths = 3;
            prop.Et.TargetItems.Add(new TargetItem("CPU"));
            prop.Et.TargetItems.Add(new TargetItem("Disk"));
            // A stored unit is kept; an item no longer chosen is dropped.
            prop.Trs.Items.Add(new TransformationItem("CPU", "%"));
            // Old is not a target item, so the reload is expected to drop it. CPU keeps its unit
            // and Disk comes back with an empty one.
            prop.Trs.Items.Add(new TransformationItem("Old", "x"));
            prop.Trs.Interval.Value = 15;
            prop.Ld.SaveUnit = 5;
            prop.RDB.Server = "rep";
            prop.RDB.Name = "Report";
            prop.RDB.UserPlain = "sa";
            prop.RDB.IsEnable = true;
            // The Try methods take each part by ref, so the parts are copied into locals first;
            // each call must return true.
            Extraction et = prop.Et;
            Transformation trs = prop.Trs;
            Loading ld = prop.Ld;
            Assert.True(prop.TrySetExtraction(ref et, prop.ADB));
            Assert.True(prop.TrySetTransformation(ref trs));
            Assert.True(prop.TrySetLoading(ref ld, prop.RDB));
            // The archive password must not appear verbatim in the file text, yet the reload below
            // still yields it as PassPlain.
            Assert.DoesNotContain("secret", File.ReadAllText(confPath));

            // A second ConfigureProperty is built and its parts are compared with what the first
            // one stored.
            var again = new ConfigureProperty();
            Assert.Equal("TRY", again.EnableLicenceInfo.LicenseKey);
            Assert.Equal(new[] { "arch", "Archive", "sa", "secret" }, new[] { again.ADB.Server, again.ADB.Name, again.ADB.UserPlain, again.ADB.PassPlain });
            Assert.Equal(3, again.Et.BD.TermOfMonths);
            Assert.Equal(new[] { "CPU", "Disk" }, again.Et.TargetItems.Select(r => r.Name));
            Assert.Equal(new[] { "CPU:%", "Disk:" }, again.Trs.Items.Select(r => r.Name + ":" + r.Unit));
            Assert.Equal(15, again.Trs.Interval.Value);
            Assert.Equal(5, again.Ld.SaveUnit);
            Assert.Equal("rep", again.RDB.Server);
            Assert.True(again.RDB.IsEnable);
        }

        /// <summary>
        /// Pairs a form's type name with the action to run once that form is in front.
        /// </summary>
        static KeyValuePair<string, Action<Form>> Step(string form, Action<Form> act)
        {
            return new KeyValuePair<string, Action<Form>>(form, act);
        }

        /// <summary>
        /// Runs Program.Main on a UI thread; a timer finds the window in front, and when it is the next step's, fills it
        /// and presses its Next (a message box: its first button). Returns the exit code.
        /// </summary>
        static int RunProgram(Queue<KeyValuePair<string, Action<Form>>> steps)
        {
            // Keeps int.MinValue unless Main returns a value.
            int exit = int.MinValue;
            var thread = new Thread(() =>
            {
                // A Windows Forms timer ticks on this same thread, inside the message loop Main
                // runs, so the handler can touch the forms directly.
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                Form acted = null;
                timer.Tick += (s, e) =>
                {
                    // The last visible open form other than FormMain is taken as the one in front.
                    Form front = Application.OpenForms.Cast<Form>().LastOrDefault(r => r.Visible && r.Name != "FormMain");
                    // Nothing is done when no window is shown, the queue is empty, the front
                    // window is not the next step's type, or it was already handled.
                    if (front == null || steps.Count == 0 || front.GetType().Name != steps.Peek().Key || front == acted)
                    {
                        // While an already handled window stays in front it is skipped, so one
                        // click is not sent twice. When another window comes to the front, acted
                        // is cleared so a form seen before can be handled again once it returns.
                        acted = front == acted ? acted : null;
                        return;
                    }
                    acted = front;
                    steps.Dequeue().Value(front);
                    // Message boxes have no buttonNext, so their first button is pressed.
                    Button next = front.GetType().Name == "MessageBoxForm" ? front.Controls.OfType<Button>().First() : Find<Button>(front, "buttonNext");
                    // The click is posted and runs after this tick handler has returned.
                    front.BeginInvoke((Action)next.PerformClick);
                };
                timer.Start();
                // Calls the entry point of the assembly holding FormMain with an empty argument
                // array; the cast needs Main to return int.
                exit = (int)typeof(ReportSetting.UI.FormMain).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                timer.Stop();
            });
            // Windows Forms needs a single-threaded apartment for its UI thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
            {
                // The message lists the steps still waiting, which shows where the wizard stopped.
                throw new TimeoutException(string.Join(",", steps.Select(r => r.Key)));
            }
            return exit;
        }
    }
}

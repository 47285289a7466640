/*
 * Tests the report printer by invoking its assembly entry point through reflection with
 * command-line style arguments, capturing the console text and the integer exit code. Each test
 * instance creates its own temporary folder in the constructor and deletes it with everything
 * inside in Dispose. ReadText turns exported PDF, XLSX and MHT files back into text, so assertions
 * can look for the values filled into the design. Other tests cover output naming, rejected
 * arguments with exit codes 1 or 2, and how report-server arguments reach the design's SQL
 * connection after DesignPrepare.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport;
using FastReport.Data;
using ReportPrinter.Arguments;
using Xunit;

// Main writes to the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportPrinter.Tests
{
    public class ReportPrinterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so the GUID gives each test its own
        /// folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "rp-tests-" + Guid.NewGuid().ToString("N"));

        public ReportPrinterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders, such as OUT and the "my rep-1" folder
            // created from -out paths.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Used as the -out value. Expected file names are built from it, e.g.
        /// HOST_202611_Sample.pdf per design, or HOST_202611.pdf when designs are aggregated.
        /// </summary>
        private string Out { get { return Path.Combine(dir, "OUT", "HOST_202611"); } }

        /// <summary>Runs ReportPrinter's own Main and gives its exit code and console output.</summary>
        private static int Run(out string output, params string[] args)
        {
            // The console writer is process-wide, so the original is kept and put back in finally
            // even when Main throws.
            var console = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                MethodInfo main = typeof(PrinterProperty).Assembly.EntryPoint;
                // Main takes the argument array as its single parameter and returns the exit code.
                // An exception thrown inside Main surfaces here as TargetInvocationException.
                int rc = (int)main.Invoke(null, new object[] { args });
                output = sw.ToString();
                return rc;
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>The text an exported file shows: pdftotext when installed, else the PDF's own strings.</summary>
        private static string ReadText(string file)
        {
            switch (Path.GetExtension(file))
            {
                case ".pdf":
                    try
                    {
                        // The trailing "-" makes pdftotext write to standard output. That output
                        // is read to the end before waiting, so a full pipe cannot stall the child
                        // process.
                        var psi = new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
                        using (var p = Process.Start(psi))
                        {
                            string text = p.StandardOutput.ReadToEnd();
                            p.WaitForExit();
                            return text;
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // Win32Exception means pdftotext could not be started. As a fallback, each
                        // "(...) Tj" text-show operator in the raw file contributes its
                        // parenthesised string as one line.
                        return string.Join("\n", Regex.Matches(File.ReadAllText(file), @"\((.*)\) Tj").Cast<Match>().Select(m => m.Groups[1].Value));
                    }
                case ".xlsx":
                    using (ZipArchive zip = ZipFile.OpenRead(file))
                    using (var r = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
                    {
                        // Only the first worksheet is read. Every element whose local name is t
                        // adds one line, and matching on LocalName ignores the sheet namespace.
                        return string.Join("\n", XDocument.Parse(r.ReadToEnd()).Descendants().Where(e => e.Name.LocalName == "t").Select(e => e.Value));
                    }
                default:
                    // MHT and any other extension are read as plain text.
                    return File.ReadAllText(file);
            }
        }

        /// <summary>
        /// Writes a minimal FRX design into dir with the given parameter declarations and one text
        /// object in a data band, then returns its path. The text is inserted unescaped, so it must
        /// not contain quotes or angle brackets.
        /// </summary>
        private string WriteDesign(string name, string parameters, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<Report><Dictionary>" + parameters + "</Dictionary><ReportPage Name=\"Page1\"><DataBand Name=\"Data1\"><TextObject Name=\"Text1\" Text=\"" + text + "\"/></DataBand></ReportPage></Report>");
            return path;
        }

        /// <summary>
        /// Parameter declarations given to the extra design built by WriteDesign.
        /// </summary>
        private const string AllParameters = "<Parameter Name=\"instance_setup_id\"/><Parameter Name=\"history_id\"/><Parameter Name=\"evaluation_license\"/><Parameter Name=\"history_shortdate\"/>";

        [Theory]
        [InlineData("pdf", ".pdf")]
        [InlineData("excelx", ".xlsx")]
        [InlineData("mhtml", ".mht")]
        public void PrintsTheSampleDesignWithTheValues(string mode, string ext)
        {
            string output;
            // The expected values match -iid:1, -hid:3 and the 202611 ending of the -out name.
            int rc = Run(out output, "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-m:" + mode, "-out:" + Out);

            Assert.True(rc == 0, output);
            // Without -ad, each design gets its own file: the -out path, an underscore, the design
            // name without extension, and the mode's extension.
            string text = ReadText(Out + "_Sample" + ext);
            foreach (string value in new[] { "Instance: 1", "History: 3", "Evaluation: True", "Month: 202611" })
            {
                Assert.Contains(value, text);
            }
        }

        [Fact]
        public void AggregateDesignsGoIntoOneFileNamedFromOut()
        {
            string other = WriteDesign("Other.frx", AllParameters, "Other design [history_id]");
            string output;
            int rc = Run(out output, "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-frx:" + other, "-ad", "-out:" + Out);

            Assert.True(rc == 0, output);
            // With -ad, both designs end up in one file named from -out alone, and it must be the
            // only file in the output folder.
            Assert.Equal(new[] { "HOST_202611.pdf" }, Directory.GetFiles(Path.GetDirectoryName(Out)).Select(Path.GetFileName));
            string pdf = File.ReadAllText(Out + ".pdf");
            // Counts page objects in the raw PDF. Two pages show that both designs were printed
            // into the one file.
            Assert.Equal(2, Regex.Matches(pdf, @"/Type /Page /").Count);
            string text = ReadText(Out + ".pdf");
            Assert.Contains("Instance: 1", text);
            Assert.Contains("Other design 3", text);
        }

        [Fact]
        public void OutTakesAHyphenatedPartAfterASpaceAndABareName()
        {
            // An unquoted "-out:<dir>/my rep-1/HOST_202611" arrives as two arguments.
            string output;
            // The two arguments are joined back with a space, so the folder "my rep-1" is expected
            // under dir.
            int rc = Run(out output, "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-out:" + Path.Combine(dir, "my"), "rep-1/HOST_202611");
            Assert.True(rc == 0, output);
            Assert.True(File.Exists(Path.Combine(dir, "my rep-1", "HOST_202611_Sample.pdf")));

            // A name without a folder is written into the working folder.
            string cwd = Environment.CurrentDirectory;
            // The working folder is process-wide as well, so it is restored in finally before any
            // assertion can fail.
            Environment.CurrentDirectory = dir;
            try
            {
                rc = Run(out output, "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-out:HOST_202612");
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            Assert.True(rc == 0, output);
            Assert.True(File.Exists(Path.Combine(dir, "HOST_202612_Sample.pdf")));
        }

        [Theory]
        [InlineData(1, "-l:XYZ", "l:ライセンスキーが不正です。")]
        [InlineData(1, "-frx:Missing.frx", "Missing.frx")]
        [InlineData(1, "-iid:2", "iid:実行パラメータ iid は")]
        [InlineData(1, "-m:doc", "m:実行パラメータ m の形式が認められません。(doc)")]
        [InlineData(2, "-out:BAD", "OutPath Format Error")]
        [InlineData(2, "-esn:EXT", "ExtraUserDB")]
        public void RefusesWrongArgumentsAndDesigns(int code, string arg, string message)
        {
            // These baseline arguments succeed on their own, and each case changes one of them.
            // Index 0 holds -l and index 3 holds -frx.
            var args = new[] { "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-out:" + Out }.ToList();
            if (arg == "-out:BAD")
            {
                // An -out name ending in HOST_2026 instead of HOST_202611 is expected to give exit
                // code 2 with "OutPath Format Error".
                args[4] = "-out:" + Path.Combine(dir, "HOST_2026");
            }
            else if (arg.StartsWith("-l:") || arg.StartsWith("-frx:"))
            {
                // License and design arguments replace the baseline ones, because adding a second
                // -frx would add another design instead.
                args[arg.StartsWith("-l:") ? 0 : 3] = arg;
            }
            else
            {
                args.Add(arg);
                if (arg == "-esn:EXT")
                {
                    // -esn is passed together with -esdn, and this pair is expected to give exit
                    // code 2 with ExtraUserDB in the output.
                    args.Add("-esdn:EXTDB");
                }
            }
            string output;
            int rc = Run(out output, args.ToArray());

            // The captured output serves as the failure message, so a wrong exit code shows what
            // the printer wrote.
            Assert.True(rc == code, output);
            Assert.Contains(message, output);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReportServerSettingGoesIntoTheDesignConnection(bool authWindows)
        {
            var prop = new PrinterProperty();
            var args = new[] { "-l:TRY", "-iid:1", "-hid:3", "-frx:Sample.frx", "-out:" + Out, "-rsn:SERVER", "-rsdn:DB", "-rsdup:USER", "-rsdpp:PASS" }.ToList();
            if (authWindows)
            {
                args.Add("-rsaw");
            }
            // Only ParseArgument runs here, so nothing is printed. FrxPaths[0] is the path it
            // resolved for Sample.frx.
            Assert.True(prop.ParseArgument(args.ToArray()));
            var rpt = new Report();
            rpt.Load(prop.FrxPaths[0]);

            // Program.DesignPrepare is what the print run calls before Prepare.
            MethodInfo designPrepare = typeof(PrinterProperty).Assembly.GetType("ReportPrinter.Program").GetMethod("DesignPrepare", BindingFlags.NonPublic | BindingFlags.Static);
            var callArgs = new object[] { rpt, prop };
            Assert.True((bool)designPrepare.Invoke(null, callArgs));

            // Bom6Report is the connection object in Sample.frx. Parsing its string with
            // SqlConnectionStringBuilder compares each setting regardless of key order.
            var csb = new SqlConnectionStringBuilder(((MsSqlDataConnection)rpt.FindObject("Bom6Report")).ConnectionString);
            Assert.Equal("SERVER", csb.DataSource);
            Assert.Equal("DB", csb.InitialCatalog);
            Assert.Equal(authWindows, csb.IntegratedSecurity);
            Assert.Equal(30, csb.ConnectTimeout);
            if (!authWindows)
            {
                // User and password are checked only for SQL authentication. With -rsaw,
                // integrated security is expected to be on instead.
                Assert.Equal("USER", csb.UserID);
                Assert.Equal("PASS", csb.Password);
            }
        }
    }
}

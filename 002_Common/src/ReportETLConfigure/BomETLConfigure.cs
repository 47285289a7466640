/*
 * Finds a product's configuration folder under the application base directory at BFD/product/PR or
 * SR, creating it and its Designer, Wizard and Printer subfolders on construction. The folder
 * holds ReportETL.xml. Load reads that file into conf, which GetETLParam and TryGetLoading then
 * query; GetETLParam needs Load or a save first, since conf is null until then. SetETLParam and
 * ActivateLicenseKey instead re-read the file from disk, change the tree and save it, and Save
 * makes the saved tree the new conf. Licences are License elements under Licenses, with Key,
 * Activated (yyyy-MM-dd) and Active attributes.
 */
using ReportETLConfigure.ETL;
using ReportETLConfigure.LIB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ReportETLConfigure
{
    /// <summary>
    /// The installation folders and the configuration file ReportETL.xml of one product. The
    /// file holds the stored licences and one ParamRoot element with the ETL settings.
    /// </summary>
    public class BomETLConfigure
    {
        public static XNamespace ns { get { return XNamespace.None; } }
        public static string Encode { get { return "utf-8"; } }
        /// <summary>
        /// Save writes this declaration ahead of root.ToString(), because XElement.ToString leaves
        /// the declaration out. It declares utf-8, which is the encoding Save writes with.
        /// </summary>
        public static string XmlDEC { get { return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"; } }

        public static XName ParamRoot { get { return ns + "ParamRoot"; } }
        public static XName PExtraction { get { return ns + "Extraction"; } }
        public static XName PTransformation { get { return ns + "Transformation"; } }
        public static XName PLoading { get { return ns + "Loading"; } }

        private static readonly XName Root = ns + "ReportETL";
        private static readonly XName PLicenses = ns + "Licenses";
        private static readonly XName PLicense = ns + "License";
        private const string DateFormat = "yyyy-MM-dd";

        private XElement conf;

        /// <summary>
        /// Construction creates the directories on disk. A null product falls back to
        /// Product.GetVersion().
        /// </summary>
        public BomETLConfigure(string product = null, bool isPR = true)
        {
            // TrimEnd drops the trailing separator that BaseDirectory carries.
            InstLocation = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            BFDConfRoot = ConfRoot(product, isPR);
            DesignerRoot = CreateDir(Path.Combine(BFDConfRoot, "Designer"));
            WizardRoot = CreateDir(Path.Combine(BFDConfRoot, "Wizard"));
            PrinterRoot = CreateDir(Path.Combine(BFDConfRoot, "Printer"));
            ConfPath = Path.Combine(BFDConfRoot, "ReportETL.xml");
        }

        public string InstLocation { get; private set; }
        public string BFDConfRoot { get; private set; }
        public string DesignerRoot { get; private set; }
        public string WizardRoot { get; private set; }
        public string PrinterRoot { get; private set; }
        public string ConfPath { get; private set; }

        public static string GetBFDLogsDir(string product = null, bool isPR = true)
        {
            return CreateDir(Path.Combine(ConfRoot(product, isPR), "Logs"));
        }

        private static string ConfRoot(string product, bool isPR)
        {
            // A null product uses Product.GetVersion(). isPR chooses the last folder: PR when
            // true, SR when false.
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BFD", product ?? Product.GetVersion(), isPR ? "PR" : "SR");
            return CreateDir(root);
        }

        private static string CreateDir(string dir)
        {
            // Directory.CreateDirectory does nothing when the folder already exists, so repeated
            // construction is harmless.
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Reads the configuration file. A missing file or a missing ParamRoot throws
        /// KeyNotFoundException.
        /// </summary>
        public bool Load()
        {
            if (!File.Exists(ConfPath))
            {
                throw new KeyNotFoundException(ConfPath);
            }
            // A malformed file makes XElement.Load throw; Load passes that exception on.
            conf = XElement.Load(ConfPath);
            if (conf.Element(ParamRoot) == null)
            {
                throw new KeyNotFoundException(ParamRoot.ToString());
            }
            return true;
        }

        public IEnumerable<XNode> GetETLParam()
        {
            return conf.Elements(ParamRoot);
        }

        public bool TryGetLoading(out Loading loading)
        {
            // Takes the first Loading element under any ParamRoot. The result is false both before
            // anything is loaded and when no Loading element exists.
            XElement element = conf == null ? null : conf.Elements(ParamRoot).Elements(PLoading).FirstOrDefault();
            loading = element == null ? null : new Loading(element);
            return loading != null;
        }

        /// <summary>
        /// Replaces the ETL setting of the element's name under ParamRoot and saves the file.
        /// </summary>
        public bool SetETLParam(XElement part)
        {
            XElement root = ReadFile();
            XElement param = root.Element(ParamRoot);
            if (param == null)
            {
                param = new XElement(ParamRoot);
                root.Add(param);
            }
            // Every earlier element with the same name is removed, so after the save each setting
            // name appears once. Settings with other names are kept.
            param.Elements(part.Name).Remove();
            param.Add(part);
            Save(root);
            return true;
        }

        public List<LicenseInfo> GetLicenseList()
        {
            return ReadFile().Elements(PLicenses).Elements(PLicense).Select(ToLicense).ToList();
        }

        /// <summary>
        /// The active licence while it has not expired, else null.
        /// </summary>
        public LicenseInfo GetActiveLicense()
        {
            // The (bool?) cast yields null for a License without an Active attribute, so such
            // entries never match. Only the first active entry is taken.
            XElement active = ReadFile().Elements(PLicenses).Elements(PLicense)
                .FirstOrDefault(r => (bool?)r.Attribute("Active") == true);
            LicenseInfo li = active == null ? null : ToLicense(active);
            // A stored active licence that is disabled or past its expiration date gives null.
            return (li != null && li.Enable && DateTime.Now < li.GetExpirationDate()) ? li : null;
        }

        /// <summary>
        /// Stores a valid key as the active licence. A key stored before keeps its activation date.
        /// </summary>
        public bool ActivateLicenseKey(string key)
        {
            // The key is checked before the file is read, so an invalid key returns false and
            // nothing is written.
            if (!new LicenseInfo(key).Enable)
            {
                return false;
            }
            XElement root = ReadFile();
            XElement list = root.Element(PLicenses);
            if (list == null)
            {
                list = new XElement(PLicenses);
                // AddFirst puts Licenses ahead of ParamRoot in a file that has none yet.
                root.AddFirst(list);
            }
            foreach (XElement li in list.Elements(PLicense))
            {
                // Every stored licence is set inactive first, so exactly one is active after the
                // save.
                li.SetAttributeValue("Active", false);
            }
            // Keys match by exact string comparison. A key found here keeps its original Activated
            // date, and ToLicense hands that date to LicenseInfo.
            XElement stored = list.Elements(PLicense).FirstOrDefault(r => (string)r.Attribute("Key") == key);
            if (stored == null)
            {
                stored = new XElement(PLicense, new XAttribute("Key", key),
                    new XAttribute("Activated", DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture)));
                list.Add(stored);
            }
            stored.SetAttributeValue("Active", true);
            Save(root);
            return true;
        }

        private static LicenseInfo ToLicense(XElement element)
        {
            // A missing Activated attribute or one in another format makes ParseExact throw.
            // GetLicenseList and GetActiveLicense do not catch that exception.
            return new LicenseInfo((string)element.Attribute("Key"),
                DateTime.ParseExact((string)element.Attribute("Activated"), DateFormat, CultureInfo.InvariantCulture));
        }

        private XElement ReadFile()
        {
            // A missing file gives an empty ReportETL root, so the first save creates the file.
            return File.Exists(ConfPath) ? XElement.Load(ConfPath) : new XElement(Root);
        }

        private void Save(XElement root)
        {
            // The whole file is overwritten and written as UTF-8 without a byte-order mark.
            File.WriteAllText(ConfPath, XmlDEC + Environment.NewLine + root.ToString(), new UTF8Encoding(false));
            conf = root;
        }
    }
}

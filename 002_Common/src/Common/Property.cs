/*
 * Holds the options for a report print run and keeps them in step across three sources: defaults
 * from the constructor, the product configuration read by LoadConf, and switches read by
 * ParseArgument. The expected order is construct, then LoadConf, then ParseArgument, because
 * parsing resolves frx paths against DesignDir, which LoadConf fills. ToPrinterCommandLine turns
 * the options back into a switch list of the same form that ParseArgument reads, with one instance
 * id per list. Problems are reported through the bool results and collected as text in
 * ErrorMessages, keyed by switch name.
 */
namespace Common
{
    using ReportETLConfigure;
    using ReportETLConfigure.ETL;
    using ReportETLConfigure.LIB;
    using ReportPrinter.Arguments;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class Property
    {
        /// <summary>
        /// Mode.ToString() is written as the m switch value, and Extensions.TryParse matches these
        /// member names, so renaming a member changes the accepted switch value. INVALID (-1) is
        /// only the parse-failure result.
        /// </summary>
        public enum OUTPUTMODE
        {
            INVALID = -1,
            MHTML,
            EXCELX,
            PDF
        }

        #region constant string
        /// <summary>
        /// These switch names are shared by ParseArgument and ToPrinterCommandLine, so changing one
        /// changes both the accepted input and the generated command line.
        /// </summary>
        public const string PARAM_SERVICERELEASE = "sr";
        public const string PARAM_LICENSE_KEY = "l";
        public const string PARAM_IS_SILENT = "s";
        public const string PARAM_IS_AGGREGATEDESIGN = "ad";
        public const string PARAM_OUTPUTMODE = "m";
        public const string PARAM_INSTANCE_SETUP_ID = "iid";
        public const string PARAM_HISTORY_ID = "hid";
        public const string PARAM_FRX_PATH = "frx";
        public const string PARAM_OUT_PATH = "out";

        /// <summary>
        /// The "rs" switches fill RDB and the "es" switches fill EXTDB. A plain variant is read
        /// only when its non-plain switch is absent, and ToPrinterCommandLine writes only the
        /// non-plain forms.
        /// </summary>
        protected const string PARAM_REPORT_SERVER = "rsn";
        protected const string PARAM_REPORT_SERVER_DB_NAME = "rsdn";
        protected const string PARAM_REPORT_SERVER_DB_USER = "rsdu";
        protected const string PARAM_REPORT_SERVER_DB_USERPLAIN = "rsdup";
        protected const string PARAM_REPORT_SERVER_DB_PASS = "rsdp";
        protected const string PARAM_REPORT_SERVER_DB_PASSPLAIN = "rsdpp";
        protected const string PARAM_REPORT_DATASOURCE = "rds";
        protected const string PARAM_REPORT_SERVER_AUTHWIN = "rsaw";

        protected const string PARAM_EXT_SERVER = "esn";
        protected const string PARAM_EXT_SERVER_DB_NAME = "esdn";
        protected const string PARAM_EXT_SERVER_DB_USER = "esdu";
        protected const string PARAM_EXT_SERVER_DB_USERPLAIN = "esdup";
        protected const string PARAM_EXT_SERVER_DB_PASS = "esdp";
        protected const string PARAM_EXT_SERVER_DB_PASS_PLAIN = "esdpp";
        protected const string PARAM_EXT_DATASOURCE = "eds";
        protected const string PARAM_EXT_SERVER_AUTHWIN = "esaw";

        /// <summary>
        /// Set once by the constructor and passed to BomETLConfigure in LoadConf and
        /// ActivateLicense. IsBOM6 and IsBOM7 compare it exactly, so case matters.
        /// </summary>
        private string product { get; set; }
        public bool IsBOM6 { get { return product.Equals("BOMW6"); } }
        public bool IsBOM7 { get { return product.Equals("BOMW7"); } }
        #endregion constant string



        // インストールパス。
        public string InstallPath { get; protected set; }
        /// <summary>
        /// Filled only from the configuration by LoadConf and null until then; ParseArgument needs
        /// DesignDir and ToPrinterCommandLine strips it from frx paths.
        /// </summary>
        public string BFDRootPath { get; protected set; }
        public string WizardDir { get; protected set; }
        public string DesignDir { get; protected set; }
        public string PrinterDir { get; protected set; }


        #region Required parameter

        /// <summary>
        /// True unless the sr switch is present. LoadConf and ActivateLicense pass it to
        /// BomETLConfigure, so it affects them only if it is set before they run.
        /// </summary>
        public bool IsPR { get; set; }

        /// <summary>
        /// Format strings that receive the switch name as argument 0 and, for the invalid format,
        /// the rejected value as argument 1.
        /// </summary>
        protected string InvalidMsgFormat { get; set; }
        protected string NotSpecifiedMsgFormat { get; set; }
        /// <summary>
        /// Keyed by switch name, or by "LoadConf:" and "LoadConf" for configuration errors.
        /// AddMessage joins repeated messages for one key with newlines.
        /// </summary>
        public Dictionary<string, string> ErrorMessages { get; protected set; }

        /// <summary>
        /// LicenceKeys and EnableLicenceInfo come from the configuration, while LicenceKey is the
        /// raw l switch value. ToPrinterCommandLine writes EnableLicenceInfo.LicenseKey, not
        /// LicenceKey.
        /// </summary>
        public List<LicenseInfo> LicenceKeys { get; set; }
        public string LicenceKey { get; set; }
        public LicenseInfo EnableLicenceInfo { get; set; }

        public bool IsSilent { get; set; }

        // 集約設計かどうか
        public bool IsAggregateDesign { get; set; }

        public OUTPUTMODE Mode { get; set; }
        //一括か
        public bool InstanceAll { get; set; }
        // インスタンスID
        public int InstanceSetupId { get; set; }
        /// <summary>
        /// Keys are the requested instance ids, and ParseArgument stores an empty string as each
        /// value. ToPrinterCommandLine combines that value with OutPath, so an empty value leaves
        /// OutPath as it is.
        /// </summary>
        public Dictionary<int, string> InstanceSetupIds { get; set; }
        // 履歴ID
        public int HistoryId { get; set; }
        // フォルダパスを含んだ帳票パスのリスト
        public List<string> FrxPaths { get; set; }
        // 一時帳票ドリブン抽出ファイルパス名
        public string OutPath { get; set; }
        #endregion Required parameter

        #region Optional parameter
        // DB Design Server Name
        public DbConnectInfo RDB { get; set; }

        public DbConnectInfo EXTDB { get; set; }
        #endregion Optional parameter

        #region op constructor

        /// <summary>
        /// InstanceSetupId = int.MinValue marks that no single instance has been chosen. HistoryId
        /// 0 means not given, which ParseArgument rejects. product must not be null, since Equals
        /// is called on it below.
        /// </summary>
        public Property(string product, string invalid, string notSpecified)
        {
            this.product = product;
            InvalidMsgFormat = invalid;
            NotSpecifiedMsgFormat = notSpecified;

            IsSilent = false;
            IsAggregateDesign = false;
            LicenceKeys = new List<LicenseInfo>();
            ErrorMessages = new Dictionary<string, string>();

            InstanceAll = false;
            InstanceSetupId = int.MinValue;
            InstanceSetupIds = new Dictionary<int, string>();
            HistoryId = 0;
            FrxPaths = new List<string>();
            OutPath = string.Empty;
            Mode = OUTPUTMODE.PDF;
            // Other products start from an empty Loading's connection, as LoadConf gives them when
            // the configuration holds none. ParseArgument and ToPrinterCommandLine dereference RDB
            // unconditionally.
            if (product.Equals("BOMW6"))
            {
                RDB = new DbConnectInfo("Bom6Report");
            }
            else
            {
                RDB = new DbConnectInfo(new Loading());
            }

            // EXTDB is switched on only by ParseArgument, when the esn switch carries a value.
            EXTDB = new DbConnectInfo("ExtraUserDB");
            IsPR = true;
        }
        #endregion op constructor

        /// <summary>
        /// Builds the switches through the CommandLine overload and renders them with
        /// CreateCommandLine. That overload returns true, so cmd is always replaced, and problems
        /// such as an empty instance list surface as exceptions.
        /// </summary>
        public bool ToPrinterCommandLine(ref string cmd, int index = 0)
        {
            var ret = true;
            CommandLine command = new CommandLine();
            if (ToPrinterCommandLine(ref command, index))
            {
                cmd = command.CreateCommandLine();
            }
            return ret;
        }

        /// <summary>
        /// Writes the switches in a fixed order: s, m, hid, ad, l, iid, out, each frx, then the
        /// report and extra database groups. index chooses which key of InstanceSetupIds goes into
        /// this list.
        /// </summary>
        public bool ToPrinterCommandLine(ref CommandLine cmd, int index = 0)
        {
            var ret = true;
            int iid = 0;
            CommandLine command = new CommandLine();
            if (IsSilent)
            {
                command.AddParam(Property.PARAM_IS_SILENT);
            }

            command.AddParam(Property.PARAM_OUTPUTMODE, Mode.ToString());
            command.AddParam(Property.PARAM_HISTORY_ID, HistoryId.ToString());

            // An index of 0 or less picks the first key in the dictionary's enumeration order, and
            // keys {3, 5} with index 1 give 5. An empty dictionary, or an index past the last key,
            // throws ArgumentOutOfRangeException from the list indexer.
            if (index <= 0)
            {
                iid = InstanceSetupIds.Keys.ToList()[0];
            }
            else
            {
                iid = InstanceSetupIds.Keys.ToList()[index];
            }

            if (IsAggregateDesign)
            {
                command.AddParam(Property.PARAM_IS_AGGREGATEDESIGN);
            }

            if (EnableLicenceInfo != null)
            {
                command.AddParam(Property.PARAM_LICENSE_KEY, EnableLicenceInfo.LicenseKey);
            }
            command.AddParam(Property.PARAM_INSTANCE_SETUP_ID, iid.ToString());
            string dpath = Path.Combine(this.OutPath, InstanceSetupIds[iid]);
            command.AddParam(Property.PARAM_OUT_PATH, dpath);
            // Turns the absolute paths built by ParseArgument back into paths relative to
            // DesignDir. With DesignDir D:\Design, D:\Design\sub\a.frx becomes sub\a.frx. Replace
            // removes every occurrence of the prefix, not only a leading one.
            var frxs = FrxPaths.Select(r => r.Replace(DesignDir + "\\", ""));
            foreach (var frx in frxs)
            {
                command.AddParam(Property.PARAM_FRX_PATH, frx);
            }

            // A database group is written only when enabled. Windows authentication writes the
            // bare rsaw or esaw flag instead of user and password, and the data source is written
            // in both cases.
            if (RDB.IsEnable)
            {
                command.AddParam(Property.PARAM_REPORT_SERVER, RDB.Server);
                command.AddParam(Property.PARAM_REPORT_SERVER_DB_NAME, RDB.Name);
                if (RDB.AuthWindows)
                {
                    command.AddParam(Property.PARAM_REPORT_SERVER_AUTHWIN);
                }
                else
                {
                    command.AddParam(Property.PARAM_REPORT_SERVER_DB_USER, RDB.User);
                    command.AddParam(Property.PARAM_REPORT_SERVER_DB_PASS, RDB.Pass);
                }
                command.AddParam(Property.PARAM_REPORT_DATASOURCE, RDB.DesignDataSource);

            }

            if (EXTDB.IsEnable)
            {
                command.AddParam(Property.PARAM_EXT_SERVER, EXTDB.Server);
                command.AddParam(Property.PARAM_EXT_SERVER_DB_NAME, EXTDB.Name);
                if (EXTDB.AuthWindows)
                {
                    command.AddParam(Property.PARAM_EXT_SERVER_AUTHWIN);
                }
                else
                {
                    command.AddParam(Property.PARAM_EXT_SERVER_DB_USER, EXTDB.User);
                    command.AddParam(Property.PARAM_EXT_SERVER_DB_PASS, EXTDB.Pass);
                }
                command.AddParam(Property.PARAM_EXT_DATASOURCE, EXTDB.DesignDataSource);

            }
            cmd = command;
            return ret;
        }


        #region parse args

        /// <summary>
        /// Each switch is read even after an earlier error, so ErrorMessages gathers every problem
        /// found, and the result is false if any check failed. The history, frx and out "not
        /// specified" checks run only while the result is still true, so an earlier failure hides
        /// them. FrxPaths and InstanceSetupIds are appended to, not cleared, so a second call adds
        /// to the first.
        /// </summary>
        public virtual bool ParseArgument(string[] args)
        {
            CommandLine command = new CommandLine(args);
            bool ret = true;

            IsPR = !command.HasParam(PARAM_SERVICERELEASE);

            // A missing l switch makes the result false in every case. The "not specified" message
            // is added only when no active licence was loaded from the configuration.
            if (command.HasParam(Property.PARAM_LICENSE_KEY))
            {
                LicenceKey = command.GetValue(Property.PARAM_LICENSE_KEY);
            }
            else
            {
                ret = false;
            }
            if (!ret && EnableLicenceInfo == null)
            {
                SetNotSpecified(Property.PARAM_LICENSE_KEY);
                ret = false;
            }

            if (command.HasParam(Property.PARAM_IS_SILENT))
            {
                IsSilent = true;
            }
            if (command.HasParam(Property.PARAM_IS_AGGREGATEDESIGN))
            {
                IsAggregateDesign = true;
            }

            if (command.HasParam(Property.PARAM_OUTPUTMODE))
            {
                // Without m, the constructor's PDF stays. For example, "Excelx" gives EXCELX,
                // while "xlsx" or "invalid" is reported as invalid.
                OUTPUTMODE agmode = OUTPUTMODE.INVALID;
                string arg = command.GetValue(Property.PARAM_OUTPUTMODE);
                if (arg.TryParse(out agmode))
                {
                    Mode = agmode;
                }
                else
                {
                    SetInvalid(Property.PARAM_OUTPUTMODE, arg);
                    ret = false;
                }
            }

            if (command.HasParam(Property.PARAM_INSTANCE_SETUP_ID))
            {
                // Values are handled in order: duplicates are skipped, non-numbers are reported
                // and skipped, and -1 selects all instances, clears the ids gathered so far and
                // ignores later values. For example, 3, 5, 3 gives keys 3 and 5, and 3, -1, 7
                // gives InstanceAll with no keys.
                var idstrs = command.GetValueList(Property.PARAM_INSTANCE_SETUP_ID);
                foreach (var idstr in idstrs)
                {
                    int id = int.MinValue;
                    if (int.TryParse(idstr, out id))
                    {
                        if (id.Equals(-1))
                        {
                            InstanceAll = true;
                            this.InstanceSetupIds.Clear();
                            break;
                        }
                        else
                        {
                            if (!InstanceSetupIds.ContainsKey(id))
                            {
                                InstanceSetupIds.Add(id, "");
                            }
                        }
                    }
                    else
                    {
                        SetInvalid(Property.PARAM_INSTANCE_SETUP_ID, idstr);
                        ret = false;
                    }
                }
            }
            // Unless -1 was given, at least one valid id is required.
            if (!InstanceAll)
            {
                var nInstSetupId = InstanceSetupIds.Count;
                if (nInstSetupId.Equals(0))
                {
                    SetNotSpecified(Property.PARAM_INSTANCE_SETUP_ID);
                    ret = false;
                }
            }

            if (command.HasParam(Property.PARAM_HISTORY_ID))
            {
                var id = int.MinValue;
                var idstr = command.GetValue(Property.PARAM_HISTORY_ID);
                if (int.TryParse(idstr, out id))
                {
                    HistoryId = id;
                }
                else
                {
                    SetInvalid(Property.PARAM_HISTORY_ID, idstr);
                    ret = false;
                }
            }
            // A HistoryId of 0, whether the default or an explicit 0, counts as not given, but
            // only while no earlier check has failed.
            if (ret)
            {
                if (HistoryId.Equals(0))
                {
                    SetNotSpecified(Property.PARAM_HISTORY_ID);
                    ret = false;
                }
            }

            if (command.HasParam(Property.PARAM_FRX_PATH))
            {
                var frxs = command.GetValueList(Property.PARAM_FRX_PATH);
                // Values are taken relative to DesignDir. Path.Combine returns a rooted value
                // unchanged and throws ArgumentNullException while DesignDir is null. Each missing
                // file is reported with its full path and is left out of FrxPaths.
                var paths = frxs.Select(r => Path.Combine(DesignDir, r)).ToList();
                foreach (var path in paths)
                {
                    if (!File.Exists(path))
                    {
                        SetInvalid(Property.PARAM_FRX_PATH, path);
                        ret = false;
                    }
                    else
                    {
                        this.FrxPaths.Add(path);
                    }
                }
            }
            if (ret)
            {
                if (FrxPaths.Count.Equals(0))
                {
                    SetNotSpecified(Property.PARAM_FRX_PATH);
                    ret = false;
                }
            }

            // 内部パラメータ
            if (command.HasParam(Property.PARAM_OUT_PATH))
            {
                this.OutPath = command.GetValue(Property.PARAM_OUT_PATH);
                // Resolved first, so a bare file name gives the working folder. GetDirectoryName
                // returns null for a root path and throws on invalid characters, and neither case
                // is caught here.
                string tpath = Path.GetDirectoryName(Path.GetFullPath(OutPath));
                // A missing parent folder is created. A failure records the exception message
                // under "out", and parsing continues.
                if (!Directory.Exists(tpath))
                {
                    try
                    {
                        Directory.CreateDirectory(tpath);
                    }
                    catch (Exception ex)
                    {
                        SetException(Property.PARAM_OUT_PATH, string.Format("CreateDirectory{0}[{1}]", Property.PARAM_OUT_PATH, ex.Message));
                        ret = false;
                    }
                }
                // An existing file at OutPath is deleted before the run, and a failure is recorded
                // the same way.
                if (File.Exists(OutPath))
                {
                    try
                    {
                        File.Delete(OutPath);
                    }
                    catch (Exception ex)
                    {
                        SetException(Property.PARAM_OUT_PATH, string.Format("FileDelete{0}[{1}]", Property.PARAM_OUT_PATH, ex.Message));
                        ret = false;
                    }
                }
            }
            if (ret)
            {
                // OutPath starts empty, so omitting out is reported, again only while no earlier
                // check has failed.
                if (string.IsNullOrEmpty(OutPath))
                {
                    SetNotSpecified(Property.PARAM_OUT_PATH);
                    ret = false;
                }
            }

            // RDB keeps its values from the constructor or LoadConf unless a switch overrides
            // them. IsEnable is turned on when the server is non-empty after this step, whichever
            // source it came from, and it is never turned off here.
            if (command.HasParam(Property.PARAM_REPORT_SERVER)) { RDB.Server = command.GetValue(Property.PARAM_REPORT_SERVER); }
            if (!string.IsNullOrEmpty(RDB.Server))
            {
                RDB.IsEnable = true;
            }
            if (command.HasParam(Property.PARAM_REPORT_SERVER_DB_NAME)) { RDB.Name = command.GetValue(Property.PARAM_REPORT_SERVER_DB_NAME); }
            // When both forms are given, the non-plain user and password switches take precedence.
            if (command.HasParam(Property.PARAM_REPORT_SERVER_DB_USER)) { RDB.User = command.GetValue(Property.PARAM_REPORT_SERVER_DB_USER); }
            else if (command.HasParam(Property.PARAM_REPORT_SERVER_DB_USERPLAIN)) { RDB.UserPlain = command.GetValue(Property.PARAM_REPORT_SERVER_DB_USERPLAIN); }

            if (command.HasParam(Property.PARAM_REPORT_SERVER_DB_PASS)) { RDB.Pass = command.GetValue(Property.PARAM_REPORT_SERVER_DB_PASS); }
            else if (command.HasParam(Property.PARAM_REPORT_SERVER_DB_PASSPLAIN)) { RDB.PassPlain = command.GetValue(Property.PARAM_REPORT_SERVER_DB_PASSPLAIN); }
            if (command.HasParam(Property.PARAM_REPORT_SERVER_AUTHWIN)) { RDB.AuthWindows = true; }
            if (command.HasParam(Property.PARAM_REPORT_DATASOURCE)) { RDB.DesignDataSource = command.GetValue(Property.PARAM_REPORT_DATASOURCE); }
            // A report data source is required even when RDB is not enabled, and this check runs
            // regardless of earlier failures.
            if (string.IsNullOrEmpty(RDB.DesignDataSource))
            {
                SetNotSpecified(Property.PARAM_REPORT_DATASOURCE);
                ret = false;
            }

            // The extra database is configured only when esn has a non-empty value. It then
            // requires a database name and a data source.
            if (
                command.HasParam(Property.PARAM_EXT_SERVER)
                && !string.IsNullOrEmpty(command.GetValue(Property.PARAM_EXT_SERVER))
                )
            {
                EXTDB.IsEnable = true;
                EXTDB.Server = command.GetValue(Property.PARAM_EXT_SERVER);

                if (command.HasParam(Property.PARAM_EXT_SERVER_DB_NAME)
                    && !string.IsNullOrEmpty(command.GetValue(Property.PARAM_EXT_SERVER_DB_NAME))
                    )
                {
                    EXTDB.Name = command.GetValue(Property.PARAM_EXT_SERVER_DB_NAME);
                }
                else
                {
                    SetNotSpecified(Property.PARAM_EXT_SERVER_DB_NAME);
                    ret = false;
                }
                // With esaw, any extra-database user and password switches are ignored.
                if (command.HasParam(Property.PARAM_EXT_SERVER_AUTHWIN))
                {
                    EXTDB.AuthWindows = true;
                }
                else
                {
                    if (command.HasParam(Property.PARAM_EXT_SERVER_DB_USER))
                    {
                        EXTDB.User = command.GetValue(Property.PARAM_EXT_SERVER_DB_USER);
                    }
                    else if (command.HasParam(Property.PARAM_EXT_SERVER_DB_USERPLAIN))
                    {
                        EXTDB.UserPlain = command.GetValue(Property.PARAM_EXT_SERVER_DB_USERPLAIN);
                    }

                    if (command.HasParam(Property.PARAM_EXT_SERVER_DB_PASS))
                    {
                        EXTDB.Pass = command.GetValue(Property.PARAM_EXT_SERVER_DB_PASS);
                    }
                    else if (command.HasParam(Property.PARAM_EXT_SERVER_DB_PASS_PLAIN))
                    {
                        EXTDB.PassPlain = command.GetValue(Property.PARAM_EXT_SERVER_DB_PASS_PLAIN);
                    }
                }
                if (command.HasParam(Property.PARAM_EXT_DATASOURCE) && !string.IsNullOrEmpty(command.GetValue(Property.PARAM_EXT_DATASOURCE)))
                {
                    EXTDB.DesignDataSource = command.GetValue(Property.PARAM_EXT_DATASOURCE);
                }
                if (string.IsNullOrEmpty(EXTDB.DesignDataSource))
                {
                    SetNotSpecified(Property.PARAM_EXT_DATASOURCE);
                    ret = false;
                }
            }
            return ret;
        }
        #endregion parse args


        /// <summary>
        /// On a successful Load, RDB is rebuilt from the configuration's loading section, or from
        /// an empty Loading when there is none. A KeyNotFoundException counts as success when not
        /// silent and as a recorded failure when silent. Licences and folder paths are copied
        /// whenever the configuration object was created, even if Load failed or threw. If its
        /// constructor threw, they stay unchanged.
        /// </summary>
        public virtual bool LoadConf()
        {
            bool ret = false;

            BomETLConfigure conf = null;
            try
            {
                conf = new BomETLConfigure(product, IsPR);

                if (conf.Load())
                {
                    Loading l;
                    if (conf.TryGetLoading(out l))
                    {
                        this.RDB = new ReportETLConfigure.ETL.DbConnectInfo(l);
                    }
                    else
                    {
                        this.RDB = new ReportETLConfigure.ETL.DbConnectInfo(new Loading());
                    }
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            catch (KeyNotFoundException ke)
            {
                // ret starts as false, so in silent mode this path returns false with the message
                // under "LoadConf:".
                if (!IsSilent)
                {
                    ret = true;
                }
                else
                {
                    SetException("LoadConf:", ke.Message);
                }
            }
            catch (Exception ex)
            {
                SetException("LoadConf:", ex.Message);
                ret = false;
            }
            if (conf != null)
            {
                this.LicenceKeys = conf.GetLicenseList();
                this.EnableLicenceInfo = conf.GetActiveLicense();

                this.InstallPath = conf.InstLocation;
                this.BFDRootPath = conf.BFDConfRoot;
                this.DesignDir = conf.DesignerRoot;
                this.WizardDir = conf.WizardRoot;
                this.PrinterDir = conf.PrinterRoot;
            }


            return ret;
        }

        /// <summary>
        /// Activates key in the configuration and, on success, refreshes EnableLicenceInfo. If Load
        /// throws KeyNotFoundException, activation is still tried on the created configuration. Any
        /// other exception records a message under "LoadConf" and returns false.
        /// </summary>
        public virtual bool ActivateLicense(string key)
        {
            bool ret = false;

            BomETLConfigure conf = null;
            try
            {
                conf = new BomETLConfigure(product, IsPR);
                if (conf.Load())
                {
                    ret = conf.ActivateLicenseKey(key);
                    if (ret)
                    {
                        EnableLicenceInfo = conf.GetActiveLicense();
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (KeyNotFoundException)
            {
                if (conf != null)
                {
                    ret = conf.ActivateLicenseKey(key);
                    if (ret)
                    {
                        EnableLicenceInfo = conf.GetActiveLicense();
                    }
                }
            }
            catch (Exception ex)
            {
                SetException("LoadConf", ex.Message);
                ret = false;
            }

            return ret;
        }

        #region Message
        /// <summary>
        /// Stores the invalid-format message under the switch name, with the rejected value filled
        /// in.
        /// </summary>
        protected void SetInvalid(string key, string value)
        {
            string msg = string.Format(InvalidMsgFormat, key, value);
            AddMessage(key, msg);
        }

        protected void SetNotSpecified(string key)
        {
            string msg = string.Format(NotSpecifiedMsgFormat, key);
            AddMessage(key, msg);
        }
        protected void SetException(string key, string msg)
        {
            AddMessage(key, msg);
        }

        /// <summary>
        /// A second message for the same key is appended after a newline, so two bad frx paths both
        /// appear under "frx".
        /// </summary>
        private void AddMessage(string key, string msg)
        {
            string current;
            if (ErrorMessages.TryGetValue(key, out current))
            {
                ErrorMessages[key] = current + Environment.NewLine + msg;
            }
            else
            {
                ErrorMessages.Add(key, msg);
            }
        }
        #endregion Message

    }
}

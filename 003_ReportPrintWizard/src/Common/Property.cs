/*
 * Holds the settings of a report print run and fills them from two sources: LoadConf reads the
 * stored configuration (licences, folders, report database), and ParseArgument reads dash options
 * through CommandLine, recording each problem in ErrorMessages under the option name.
 * ParseArgument reads DesignDir and EnableLicenceInfo, which LoadConf sets, so it expects LoadConf
 * to have run first. ToPrinterCommandLine then turns the parsed settings back into options for one
 * setup id at a time, with design file paths made relative again. The Extensions class supplies
 * the text-to-output-mode conversion that ParseArgument uses.
 */
using Common;
using Weltato.Common.Collections;
using ReportETLConfigure;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;

namespace Common
{
    public static class Extensions
    {
        /// <summary>
        /// Case-insensitive match against the names of PDF, EXCELX and MHTML only, so "Pdf" gives
        /// PDF while "invalid" fails; on failure omode is INVALID and the result is false.
        /// </summary>
        public static bool TryParse(this string strmode, out Property.OUTPUTMODE omode)
        {
            bool ret = false;
            List<Property.OUTPUTMODE> lom = new List<Property.OUTPUTMODE> { Property.OUTPUTMODE.PDF, Property.OUTPUTMODE.EXCELX, Property.OUTPUTMODE.MHTML };

            var sMode = strmode.ToLower();
            omode = Property.OUTPUTMODE.INVALID;
            foreach (var om in lom)
            {
                string sa = om.ToString().ToLower();
                if (sa.Equals(sMode))
                {
                    omode = om;
                    ret = true;
                }
            }

            return ret;
        }
    }

    public class Property
    {
        /// <summary>
        /// INVALID only marks a failed parse; ParseArgument assigns Mode only after a successful
        /// one.
        /// </summary>
        public enum OUTPUTMODE
        {
            INVALID = -1,
            MHTML = 0,
            EXCELX = 1,
            PDF = 2
        }

        public string BFDRootPath { get; protected set; }

        public string WizardDir { get; protected set; }
        public string DesignDir { get; protected set; }
        public string PrinterDir { get; protected set; }

        /// <summary>
        /// Option names as written after the dash, shared by ParseArgument when reading and
        /// ToPrinterCommandLine when writing.
        /// </summary>
        public const string PARAM_SERVICERELEASE = "sr";
        public const string PARAM_LICENSE_KEY = "l";
        public const string PARAM_IS_SILENT = "s";
        public const string PARAM_IS_AGGREGATEDESIGN = "ad"; // For Agg Design.
        public const string PARAM_OUTPUTMODE = "m";
        public const string PARAM_INSTANCE_SETUP_ID = "iid";
        public const string PARAM_HISTORY_ID = "hid";
        public const string PARAM_FRX_PATH = "frx";
        public const string PARAM_OUT_PATH = "out";

        // DB Info
        protected const string PARAM_REPORT_SERVER = "rsn";
        protected const string PARAM_REPORT_SERVER_DB_NAME = "rsdn";
        protected const string PARAM_REPORT_SERVER_DB_USER = "rsdu";
        protected const string PARAM_REPORT_SERVER_DB_USERPLAIN = "rsdup";
        protected const string PARAM_REPORT_SERVER_DB_PASS = "rsdp";
        protected const string PARAM_REPORT_SERVER_DB_PASSPLAIN = "rsdpp";
        protected const string PARAM_REPORT_DATASOURCE = "rds";
        protected const string PARAM_REPORT_SERVER_AUTHWIN = "rsaw";

        // DB Info
        protected const string PARAM_EXT_SERVER = "esn";
        protected const string PARAM_EXT_SERVER_DB_NAME = "esdn";
        protected const string PARAM_EXT_SERVER_DB_USER = "esdu";
        protected const string PARAM_EXT_SERVER_DB_USERPLAIN = "esdup";
        protected const string PARAM_EXT_SERVER_DB_PASS = "esdp";
        protected const string PARAM_EXT_SERVER_DB_PASS_PLAIN = "esdpp";
        protected const string PARAM_EXT_DATASOURCE = "eds";
        protected const string PARAM_EXT_SERVER_AUTHWIN = "esaw";

        /// <summary>
        /// Format strings from the constructor: the invalid one receives {0} option name and {1}
        /// value, the not-specified one only {0}.
        /// </summary>
        protected string InvalidMsgFormat { get; set;}
        protected string NotSpecifiedMsgFormat { get; set; }
        public Dictionary<string, string> ErrorMessages { get; protected set; } 

        public List<LicenseInfo> LicenceKeys { get; set; }

        public string LicenceKey { get; set; }
        public LicenseInfo EnableLicenceInfo { get; set; }

        public bool IsSilent { get; set; }
        public bool IsAggregateDesign { get; set; }
        public OUTPUTMODE Mode { get; set; }

        public bool InstanceAll { get; set; }
        public int InstanceSetupId { get; set; } 
        /// <summary>
        /// Maps a setup id to a name that ToPrinterCommandLine appends to OutPath as a folder;
        /// ParseArgument adds ids with empty names.
        /// </summary>
        public Dictionary<int, string> InstanceSetupIds { get; set; }
        /// <summary>
        /// 0 is treated by ParseArgument as not given.
        /// </summary>
        public int HistoryId { get; set; }

        public List<string> FrxPaths { get; set; }

        public string OutPath { get; set; }

        public DbConnectInfo RDB { get; set; }

        public DbConnectInfo EXTDB { get; set; }

        /// <summary>
        /// Starts from defaults that ParseArgument treats as unset: HistoryId 0, empty FrxPaths and
        /// OutPath, and no setup ids. Mode stays PDF when -m is absent.
        /// </summary>
        public Property(string invalid, string notSpecified)
        {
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

            OutPath = String.Empty;
            Mode = OUTPUTMODE.PDF;

            RDB = new DbConnectInfo("Bom6Report");
            EXTDB = new DbConnectInfo("ExtraUserDB");
        }

        /// <summary>
        /// Always returns true; cmd is left unchanged only if the inner call fails, which it never
        /// does.
        /// </summary>
        public bool ToPrinterCommandLine(ref string cmd,  int index = 0)
        {
            bool ret = true;

            CommandLine cms = new CommandLine();
            if (ToPrinterCommandLine(ref cms, index))
            {
                cmd = cms.CreateCommandLine();
            }

            return ret;
        }

        /// <summary>
        /// 複数帳票をフォルダ分割して出力させるため、index からSetupIDを取得するように修正。
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool ToPrinterCommandLine(ref CommandLine cmd, int index = 0)
        {
            bool ret = true;
            int setupID = 0;

            CommandLine prm = new CommandLine();

            // Flags are added with a null value so CreateCommandLine writes them as -s or -ad with
            // no colon.
            if (IsSilent) { prm.AddParam(PARAM_IS_SILENT, null); }
			prm.AddParam (PARAM_OUTPUTMODE, Mode.ToString ());
            prm.AddParam(PARAM_HISTORY_ID, HistoryId.ToString());
			if (index <= 0) {
				setupID = InstanceSetupIds.Keys.ToList () [0];
			} else {
				setupID = InstanceSetupIds.Keys.ToList () [index];
			}

            if (IsAggregateDesign) { prm.AddParam(PARAM_IS_AGGREGATEDESIGN, null); }
            if(EnableLicenceInfo != null) { prm.AddParam(PARAM_LICENSE_KEY, EnableLicenceInfo.LicenseKey); }
            prm.AddParam(PARAM_INSTANCE_SETUP_ID, setupID.ToString());
            string outpath = Path.Combine(OutPath, InstanceSetupIds[setupID]);
            prm.AddParam(PARAM_OUT_PATH, outpath);

            // Strips DesignDir plus a backslash to undo the Path.Combine done in ParseArgument,
            // e.g. D:\d\sub\a.frx becomes sub\a.frx.
            var relPaths = FrxPaths.Select(r => r.Replace(DesignDir + "\\", ""));
            foreach (var rpath in relPaths)
            {
                prm.AddParam(PARAM_FRX_PATH, rpath);
            }

            // Database options are written only when enabled; User and Pass are sent rather than
            // the plain variants, and Windows authentication replaces both with a bare flag.
            if (RDB.IsEnable)
            {
                prm.AddParam(PARAM_REPORT_SERVER, RDB.Server);
                prm.AddParam(PARAM_REPORT_SERVER_DB_NAME, RDB.Name);
                if (RDB.AuthWindows)
                {
                    prm.AddParam(PARAM_REPORT_SERVER_AUTHWIN, null);
                }
                else
                {
                    prm.AddParam(PARAM_REPORT_SERVER_DB_USER, RDB.User);
                    prm.AddParam(PARAM_REPORT_SERVER_DB_PASS, RDB.Pass);
                }
                prm.AddParam(PARAM_REPORT_DATASOURCE, RDB.DesignDataSource);
            }

            if (EXTDB.IsEnable)
            {
                prm.AddParam(PARAM_EXT_SERVER, EXTDB.Server);
                prm.AddParam(PARAM_EXT_SERVER_DB_NAME, EXTDB.Name);
                if (EXTDB.AuthWindows)
                {
                    prm.AddParam(PARAM_EXT_SERVER_AUTHWIN, null);
                }
                else
                {
                    prm.AddParam(PARAM_EXT_SERVER_DB_USER, EXTDB.User);
                    prm.AddParam(PARAM_EXT_SERVER_DB_PASS, EXTDB.Pass);
                }
                prm.AddParam(PARAM_EXT_DATASOURCE, EXTDB.DesignDataSource);
            }
            cmd = prm;
            return ret;
        }

        /// <summary>
        /// Reads every supported option, validating each and recording problems through SetInvalid,
        /// SetNotSpecified or SetException. It keeps going after a failure, so one call can collect
        /// several messages, and returns false if any check failed.
        /// </summary>
        public virtual bool ParseArgument(string[] args)
        {
            CommandLine cms = new CommandLine(args);

            bool ret = true;

            if (cms.HasParam(PARAM_LICENSE_KEY))
            {
                LicenceKey = cms.GetValue(PARAM_LICENSE_KEY);
            }
            else 
            {
                ret = false;
            }
            // The not-specified message for -l is recorded only when LoadConf found no active
            // licence.
            if (!ret && EnableLicenceInfo == null)
            {
                SetNotSpecified(PARAM_LICENSE_KEY);
                ret = false;
            }

            if (cms.HasParam(PARAM_IS_SILENT)) { IsSilent = true;}

            if (cms.HasParam(PARAM_IS_AGGREGATEDESIGN)) { IsAggregateDesign = true; }

            if (cms.HasParam(PARAM_OUTPUTMODE))
            {
                OUTPUTMODE tmp = OUTPUTMODE.INVALID;
                string sval = cms.GetValue(PARAM_OUTPUTMODE);
                // Several -m values are joined with spaces by GetValue and then match no mode.
                if (sval.TryParse(out tmp))
                {
                    Mode = tmp;
                } else
                {
                    SetInvalid(PARAM_OUTPUTMODE, sval);
                    ret = false;
                }
            }

            // Each value is a separate id, including plain arguments following -iid, e.g.
            // "-iid:5", "7", "-iid:5" give ids 5 and 7 with the duplicate skipped. A -1 selects
            // all: it sets InstanceAll, drops ids already read and ignores the rest. A non-numeric
            // value is reported as invalid while valid ones are kept.
            if(cms.HasParam(PARAM_INSTANCE_SETUP_ID))
            {
                List<string> valuelist = cms.GetValueList(PARAM_INSTANCE_SETUP_ID);
                foreach(var value in valuelist)
                {
                    int iid = int.MinValue;
                    if (Int32.TryParse(value, out iid))
                    {
						if(iid.Equals(-1))
						{
							InstanceAll = true;
							InstanceSetupIds.Clear();
							break;
						} else
                        {
                            if (!InstanceSetupIds.ContainsKey(iid))
                            {
                                InstanceSetupIds.Add(iid, "");
                            }
						}
                    }
                    else
                    {
                        SetInvalid(PARAM_INSTANCE_SETUP_ID, value);
                        ret = false;
                    }
                }
            }
            // Fails when neither -1 nor any valid id was given.
            if (!InstanceAll && InstanceSetupIds.Count.Equals(0))
            {
                SetNotSpecified(PARAM_INSTANCE_SETUP_ID);
                ret = false;
            }

            if (cms.HasParam(PARAM_HISTORY_ID))
            {
                int hid = int.MinValue;
                // Values are joined with spaces, so two -hid options such as 3 and 4 give "3 4",
                // which fails to parse and is reported invalid.
                string sval = cms.GetValue(PARAM_HISTORY_ID);
                if (Int32.TryParse(sval, out hid))
                {
                    HistoryId = hid;
                }
                else
                {
                    SetInvalid(PARAM_HISTORY_ID, sval);
                    ret = false;
                }
            }
            // Checked only while ret is still true, so an earlier failure suppresses this message;
            // the FrxPaths and OutPath checks below behave the same way.
            if (ret && HistoryId.Equals(0))
            {
                SetNotSpecified(PARAM_HISTORY_ID);
                ret = false;
            }

            if(cms.HasParam(PARAM_FRX_PATH))
            {
                List<string> prmpaths = cms.GetValueList(PARAM_FRX_PATH);
                // Each path is taken relative to DesignDir; files that exist are kept even when
                // others are reported invalid.
                List<string> frxpaths = prmpaths.Select(r => Path.Combine(DesignDir, r)).ToList();
                foreach(var frx in frxpaths)
                {
                    if(File.Exists(frx))
                    {
                        FrxPaths.Add(frx);
                    }
                    else
                    {
                        SetInvalid(PARAM_FRX_PATH, frx);
                        ret = false;
                    }
                }
            }
            if(ret && FrxPaths.Count.Equals(0))
            {
                SetNotSpecified(PARAM_FRX_PATH);
                ret = false;
            }

            if(cms.HasParam(PARAM_OUT_PATH))
            {
                OutPath = cms.GetValue(PARAM_OUT_PATH);
                // OutPath is treated as a file: its parent directory (the working folder for a
                // bare name) is created and an existing file of that name is deleted.
                var dir = Path.GetDirectoryName(Path.GetFullPath(OutPath));
                if(!Directory.Exists(dir))
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    } catch (Exception ex)
                    {
                        SetException(PARAM_OUT_PATH, String.Format("CreateDirectory{0}[{1}]", PARAM_OUT_PATH, ex.Message));
                        ret = false;
                    }
                }
                if(File.Exists(OutPath))
                {
                    try
                    {
                        File.Delete(OutPath);
                    } catch (Exception ex)
                    {
                        SetException(PARAM_OUT_PATH, String.Format("FileDelete{0}[{1}]", PARAM_OUT_PATH, ex.Message));
                        ret = false;
                    }
                }
			}

            if(ret && String.IsNullOrEmpty(OutPath))
            {
                SetNotSpecified(PARAM_OUT_PATH);
                ret = false;
            }

            // Report Server
            if (cms.HasParam(PARAM_REPORT_SERVER))
            {
                RDB.Server = cms.GetValue(PARAM_REPORT_SERVER);
            }
            // Enables the report database whenever a server name is present, whether it came from
            // -rsn or from the configuration LoadConf loaded.
            if (!String.IsNullOrEmpty(RDB.Server))
            {
                RDB.IsEnable = true;
            }
            if (cms.HasParam(PARAM_REPORT_SERVER_DB_NAME))
            {
                RDB.Name = cms.GetValue(PARAM_REPORT_SERVER_DB_NAME);
            }
            // -rsdu wins over -rsdup when both are given; the password options behave the same
            // way.
            if (cms.HasParam(PARAM_REPORT_SERVER_DB_USER))
            {
                RDB.User = cms.GetValue(PARAM_REPORT_SERVER_DB_USER);
            }
            else if (cms.HasParam(PARAM_REPORT_SERVER_DB_USERPLAIN))
            {
                RDB.UserPlain = cms.GetValue(PARAM_REPORT_SERVER_DB_USERPLAIN);
            }
            if (cms.HasParam(PARAM_REPORT_SERVER_DB_PASS))
            {
                RDB.Pass = cms.GetValue(PARAM_REPORT_SERVER_DB_PASS);
            }
            else if (cms.HasParam(PARAM_REPORT_SERVER_DB_PASSPLAIN))
            {
                RDB.PassPlain = cms.GetValue(PARAM_REPORT_SERVER_DB_PASSPLAIN);
            }
            if (cms.HasParam(PARAM_REPORT_SERVER_AUTHWIN))
            {
                RDB.AuthWindows = true;
            }
            if (cms.HasParam(PARAM_REPORT_DATASOURCE))
            {
                RDB.DesignDataSource = cms.GetValue(PARAM_REPORT_DATASOURCE);
            }

            // A data source is required even when the report database is not enabled, so it must
            // come from -rds or from the loaded configuration.
            if (String.IsNullOrEmpty(RDB.DesignDataSource))
            {
                SetNotSpecified(PARAM_REPORT_DATASOURCE);
                ret = false;
            }

            // Extra DB
            if (cms.HasParam(PARAM_EXT_SERVER) && !String.IsNullOrEmpty(cms.GetValue(PARAM_EXT_SERVER)))
            {
                EXTDB.IsEnable = true;
                EXTDB.Server = cms.GetValue(PARAM_EXT_SERVER);
                if (cms.HasParam(PARAM_EXT_SERVER_DB_NAME) && !String.IsNullOrEmpty(cms.GetValue(PARAM_EXT_SERVER_DB_NAME)))
                {
                    EXTDB.Name = cms.GetValue(PARAM_EXT_SERVER_DB_NAME);
                }
                else
                {
                    SetNotSpecified(PARAM_EXT_SERVER_DB_NAME);
                    ret = false;
                }
                if (cms.HasParam(PARAM_EXT_SERVER_AUTHWIN))
                {
                    EXTDB.AuthWindows = true;
                }
                else
                {
                    if (cms.HasParam(PARAM_EXT_SERVER_DB_USER))
                    {
                        EXTDB.User = cms.GetValue(PARAM_EXT_SERVER_DB_USER);
                    }
                    else if (cms.HasParam(PARAM_EXT_SERVER_DB_USERPLAIN))
                    {
                        EXTDB.UserPlain = cms.GetValue(PARAM_EXT_SERVER_DB_USERPLAIN);
                    }
                    if (cms.HasParam(PARAM_EXT_SERVER_DB_PASS))
                    {
                        EXTDB.Pass = cms.GetValue(PARAM_EXT_SERVER_DB_PASS);
                    }
                    else if (cms.HasParam(PARAM_EXT_SERVER_DB_PASS_PLAIN))
                    {
                        EXTDB.PassPlain = cms.GetValue(PARAM_EXT_SERVER_DB_PASS_PLAIN);
                    }
                }
                if (cms.HasParam(PARAM_EXT_DATASOURCE) && !String.IsNullOrEmpty(cms.GetValue(PARAM_EXT_DATASOURCE)))
                {
                    EXTDB.DesignDataSource = cms.GetValue(PARAM_EXT_DATASOURCE);
                }
                if (String.IsNullOrEmpty(EXTDB.DesignDataSource))
                {
                    SetNotSpecified(PARAM_EXT_DATASOURCE);
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// On a successful load, replaces the RDB made by the constructor with one built from the
        /// configuration's loading settings, or from a default Loading when none is found. A
        /// KeyNotFoundException counts as success unless IsSilent is set, in which case its message
        /// is recorded and the result stays false; any other exception is recorded and gives false.
        /// </summary>
        public virtual bool LoadConf()
        {
            bool ret = false;
            BomETLConfigure conf = null;

            try
            {
                conf = new BomETLConfigure();
                if (conf.Load())
                {
                    Loading loadRD;
                    if (conf.TryGetLoading(out loadRD))
                    {
                        RDB = new DbConnectInfo(loadRD);
                    }
                    else {
                        RDB = new DbConnectInfo(new Loading());
                    }

                    ret = true;
                }
                else {
                    ret = false;
                }
            }
            catch (KeyNotFoundException knf)
            {
                if (!IsSilent)
                {
                    ret = true; // do nothing
                }
                else {
                    SetException("LoadConf:", knf.Message);
                }
            }
            catch (Exception e)
            {
                SetException("LoadConf:", e.Message);
                ret = false;
            }

            // Runs after any outcome as long as the configuration object was created, so licences
            // and folders are copied even when Load failed; if the constructor threw, they keep
            // their previous values.
            if (conf != null)
            {
                LicenceKeys = conf.GetLicenseList();
                EnableLicenceInfo = conf.GetActiveLicense();
                BFDRootPath = conf.BFDConfRoot;
                DesignDir = conf.DesignerRoot;
                WizardDir = conf.WizardRoot;
                PrinterDir = conf.PrinterRoot;
            }
            return ret;
        }

        /// <summary>
        /// Loads the configuration and activates the given key, refreshing EnableLicenceInfo on
        /// success.
        /// </summary>
        public virtual bool ActivateLicense(string key)
        {
            bool ret = false;
            BomETLConfigure conf = null;

            try
            {
                conf = new BomETLConfigure();
                if (conf.Load())
                {
                    ret = conf.ActivateLicenseKey(key);
                    if (ret) { EnableLicenceInfo = conf.GetActiveLicense(); }
                }
                else {
                    ret = false;
                }
            }
            catch (KeyNotFoundException)
            {
                // A KeyNotFoundException from Load still allows activation on the same object; if
                // the constructor threw, conf is null and the result stays false.
                if (conf != null)
                {
                    ret = conf.ActivateLicenseKey(key);
                    if (ret) { EnableLicenceInfo = conf.GetActiveLicense(); }
                }
            }
            catch (Exception e)
            {
                // Filed under "LoadConf" without a colon, so it forms a separate ErrorMessages
                // entry from the one LoadConf uses.
                SetException("LoadConf", e.Message);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Needs the format strings given to the constructor; a null format makes String.Format
        /// throw.
        /// </summary>
        protected void SetInvalid(string key, string value)
        {
            string msg = String.Format(InvalidMsgFormat, key, value);
            AddMessage(key, msg);
        }

        protected void SetNotSpecified(string key)
        {
            string msg = String.Format(NotSpecifiedMsgFormat, key);
            AddMessage(key, msg);
        }

        protected void SetException(string key, string msg)
        {
            AddMessage(key, msg);
        }

        /// <summary>
        /// A second message for the same option is appended on a new line.
        /// </summary>
        private void AddMessage(string key, string msg)
        {
            string current;
            ErrorMessages[key] = ErrorMessages.TryGetValue(key, out current) ? current + Environment.NewLine + msg : msg;
        }
    }
}

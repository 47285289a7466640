/*
 * Extends the shared argument property with a wizard XML settings file, kept in WizardDir and
 * named after the assembly title. The constructor runs LoadConf, which loads the base
 * configuration and then LoadWizConf. If either step fails, the constructor throws with the
 * collected error messages. LoadWizConf fills Mode, OutPath, the design file list, the instance
 * ids and the two database accounts from that file. SaveWizConf writes the same elements back to
 * the path LoadWizConf set during construction. ParseArgument relaxes the base parsing so that a
 * missing instance id, or any error in non-silent mode, does not count as a failure.
 */
namespace ReportPrintWizard.Arguments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Xml.Linq;
    using ReportETLConfigure.ETL;
    using Common;

    /// <summary>
    /// ウィザード引数プロパティクラス
    /// </summary>
    public class WizardProperty : Common.Property
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WizardProperty()
            : base (Properties.Resources.PARAMETER_INVALID, Properties.Resources.PARAMETER_NOT_SPECIFIED)
        {
            //コンフィグファイルの読込
            if (!LoadConf())
            {
                string msg = string.Empty;
                // Every collected message is appended with no separator, so the exception text is
                // all the errors run together in dictionary order.
                foreach (string m in ErrorMessages.Values)
                {
                    msg += m;
                }
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// 引数解化と格納
        /// </summary>
        /// <returns></returns>
        public override bool ParseArgument(string[] args)
        {

            // The base class parses first; its error list is then filtered, and the result is
            // decided again from what remains.
            bool ret = base.ParseArgument(args);
            if (!ret)
            {
                // The instance setup id error is dropped, so a command line without an id can
                // still succeed; the ids can instead come from the wizard XML read in the
                // constructor.
                if (ErrorMessages.ContainsKey(Common.Property.PARAM_INSTANCE_SETUP_ID))
                {
                    ErrorMessages.Remove(Common.Property.PARAM_INSTANCE_SETUP_ID);
                }
                // In non-silent mode every remaining error is cleared, so parsing then always
                // reports success; only silent runs can still fail here.
                if (!this.IsSilent)
                {
                    ErrorMessages.Clear();
                }
            }
            //クローンとしては少々不完全だが、コンパチが取れていることを前提としているので
            if (ErrorMessages.Count.Equals(0))
            {
                // Success is forced whenever no errors remain, even after the base returned false.
                // For example, if the base fails only on the instance id, that key is removed, the
                // count drops to zero and true is returned.
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// ウィザード独自の引数読込 (オーバーライド）
        /// </summary>
        /// <returns></returns>
        public override bool LoadConf()
        {
            // The wizard XML is read only after the base configuration has loaded; a failure in
            // either step makes the result false.
            bool ret = base.LoadConf();
            if(ret)
            {
                if (!LoadWizConf())
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// ウィザード独自の引数を”プロセス生成専用フォーム”に送り付けるのに必要なコマンドラインを作成
        /// フレーム作成とログ出力用栞条件Idの作成で必要となるため最終系の複数出力には使われない。
        /// </summary>
        /// <returns></returns>
        public string ToWizardCommand()
        {
            string ret = string.Empty;
            // Builds the switch s with no value, l with the license key, and the history id set to
            // -1, then returns the text from CreateCommandLine.
            CommandLine cl = new CommandLine();
            cl.AddParam("s", null);
            cl.AddParam("l", EnableLicenceInfo.LicenseKey);
            cl.AddParam(PARAM_HISTORY_ID, -1);

            return cl.CreateCommandLine();
        }


        #region Config File
        #region XML Element 定義
        /// ノード定義
        private static XNamespace ns = ReportETLConfigure.BomETLConfigure.ns;
        /// <summary>
        /// These element names must match between LoadWizConf and SaveWizConf, or saved settings will
        /// not load back.
        /// </summary>
        private static XName Root = ns + "Root";
        private static XName PReport = ns + "Report";
        private static XName PExtra = ns + "Extra";
        private static XName POut = ns + "Out";
        private static XName PMode = ns + "Mode";
        private static XName PFrx = ns + "Frx";
        private static XName PADesign = ns + "AggregateDesign";
        private static XName PTargets = ns + "Targets";
        private static XName PTarget = ns + "Target";
        private static XName PInsID = ns + "InstanceId";

        /// <summary>
        /// Full path of the wizard XML. It is set by LoadWizConf on every call and reused by
        /// SaveWizConf for the delete and rewrite.
        /// </summary>
        private string WizConfPath { get; set; }

        /// <summary>
        /// 出力対象年月
        /// </summary>
        public DateTime OutputTermS { get; set; }

        /// <summary>
        /// 出力対象年月
        /// </summary>
        public DateTime OutputTermE { get; set; }

        /// <summary>
        /// ウィザード独自のＸＭＬコンフィグの読込
        /// </summary>
        /// <returns></returns>
        private bool LoadWizConf()
        {
            bool ret = true;
            System.Reflection.AssemblyTitleAttribute title = (System.Reflection.AssemblyTitleAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Reflection.AssemblyTitleAttribute));

            // A missing directory is created. If that fails, the error is recorded and ret becomes
            // false, but the method still goes on to build the path and try to read the file.
            if (!Directory.Exists(WizardDir))
            {
                try
                {
                    Directory.CreateDirectory(WizardDir);
                }
                catch (Exception ex)
                {
                    ErrorMessages.Add("CreateDirectory:" + WizardDir, ex.Message);
                    ret = false;
                }
            }
            string cPath = Path.Combine(WizardDir, title.Title);
            // The assembly title becomes the file name with an .xml extension; for example, a
            // title T gives WizardDir\T.xml.
            this.WizConfPath = Path.ChangeExtension(cPath, ".xml");
            // A missing file is not an error: every property keeps its current value, and the
            // result depends only on the directory step.
            if (File.Exists(this.WizConfPath))
            {
                string conftxt = string.Empty;
                try
                {
                    // The text is decoded with the same encoding that SaveWizConf writes with.
                    using (FileStream fs = File.OpenRead(this.WizConfPath))
                    using (StreamReader tr = new StreamReader(fs, Encoding.GetEncoding(ReportETLConfigure.BomETLConfigure.Encode)))
                    {
                        conftxt = tr.ReadToEnd();
                    }
                    // An empty file is treated like a missing one, and nothing is changed.
                    if (!string.IsNullOrEmpty(conftxt))
                    {
                        // Malformed XML makes Parse throw; the catch below records the error and
                        // returns false.
                        XElement xTop = XElement.Parse(conftxt);

                        // Every section is optional. Only the first matching element of each name
                        // is read, and an absent section leaves its property unchanged.
                        XElement node = xTop.Elements(PMode).FirstOrDefault();
                        if (node != null)
                        {
                            OUTPUTMODE m = OUTPUTMODE.INVALID;
                            // Text that does not parse as a mode leaves Mode at its previous
                            // value.
                            if (node.Value.TryParse(out m))
                            {
                                this.Mode = m;
                            }
                        }
                        node = xTop.Elements(POut).FirstOrDefault();
                        if (node != null)
                        {
                            OutPath = node.Value;
                        }

                        node = xTop.Elements(PFrx).FirstOrDefault();
                        if (node != null)
                        {
                            XElement nodeIn = node.Elements(PADesign).FirstOrDefault();
                            if (nodeIn != null)
                            {
                                bool bflg = false;
                                // Only the exact text "True" (bool.TrueString, case-sensitive)
                                // sets the flag; "true" or any other text sets it false. This
                                // matches the bool.ToString output that SaveWizConf writes.
                                if (nodeIn.Value.Equals(bool.TrueString))
                                {
                                    bflg = true;
                                }
                                IsAggregateDesign = bflg;
                            }
                            //Frxデザインファイルタグ
                            nodeIn = node.Elements(PTargets).FirstOrDefault();
                            if (nodeIn != null)
                            {
                                if (nodeIn.HasElements)
                                {
                                    foreach (XElement n in nodeIn.Elements(PTarget))
                                    {
                                        // Stored names are relative to DesignDir and are made
                                        // absolute here. Each entry is appended to FrxPaths, which
                                        // is not cleared first.
                                        FrxPaths.Add(Path.Combine(DesignDir, n.Value));
                                    }
                                }
                            }
                        }
                        node = xTop.Elements(PInsID).FirstOrDefault();
                        if (node != null)
                        {
                            XElement targets = node.Elements(PTargets).FirstOrDefault();
                            if (targets != null)
                            {
                                if (targets.HasElements)
                                {
                                    foreach (XElement n in targets.Elements(PTarget))
                                    {
                                        // int.Parse throws on non-numeric text, which aborts the
                                        // whole load through the catch below.
                                        int iid = int.Parse(n.Value);
                                        // The value -1 means all instances: ids read so far are
                                        // cleared and the rest of the list is skipped. For
                                        // example, targets 3, -1, 5 give InstanceAll true and an
                                        // empty id set.
                                        if (iid.Equals(-1))
                                        {
                                            this.InstanceAll = true;
                                            this.InstanceSetupIds.Clear();
                                            break;
                                        }
                                        else
                                        {
                                            // Ids are dictionary keys, so an id listed twice, or
                                            // one already present, makes Add throw and fails the
                                            // load.
                                            this.InstanceSetupIds.Add(iid, "");
                                        }
                                    }
                                }
                            }
                        }
                        //Reportデータベースのアカウント情報
                        node = xTop.Elements(PReport).FirstOrDefault();
                        if (node != null)
                        {
                            this.RDB = new DbConnectInfo(node);
                        }
                        //extraデータベースアカウント情報
                        node = xTop.Elements(PExtra).FirstOrDefault();
                        if (node != null)
                        {
                            // EXTDB is replaced only when an Extra element exists. A file saved
                            // with that account disabled leaves EXTDB as it was before the load.
                            this.EXTDB = new DbConnectInfo(node);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any read or parse failure is passed to SetException and returns false at
                    // once, so LoadConf fails and the constructor throws.
                    base.SetException("WizConf Create", ex.Message);
                    return false;
                }
            }
            return ret;
        }

        /// <summary>
        /// ウィザード独自のＸＭＬコンフィグの保存
        /// </summary>
        /// <returns></returns>
        public void SaveWizConf()
        {
            // Builds the same layout LoadWizConf reads: Mode, Out, Frx holding AggregateDesign and
            // Targets, InstanceId holding Targets, Report, and Extra only when that account is
            // enabled.
            XElement xDoc = new XElement(Root);

            xDoc.Add(new XElement(PMode, this.Mode.ToString()));
            xDoc.Add(new XElement(POut, this.OutPath));

            //落とした帳票の一次保存（設定保存用）
            XElement frTargets = new XElement(PTargets);
            // Each path loses every occurrence of DesignDir plus a backslash, so the file holds
            // names relative to DesignDir. For example, DesignDir\a.frx is stored as a.frx, while
            // a path outside DesignDir is kept whole.
            IEnumerable<string> relPaths = this.FrxPaths.Select(r => r.Replace(DesignDir + "\\", ""));
            foreach (string f in relPaths)
            {
                frTargets.Add(new XElement(PTarget, f));
            }

            XElement xFrx = new XElement(PFrx);
            // bool.ToString gives "True" or "False", which the exact comparison in LoadWizConf
            // reads back.
            xFrx.Add(new XElement(PADesign, this.IsAggregateDesign.ToString()));
            xFrx.Add(frTargets);

            xDoc.Add(xFrx);

            XElement recTargets = new XElement(PTargets);
            if (this.InstanceAll)
            {
                // -1 is the marker that LoadWizConf reads back as InstanceAll.
                recTargets.Add(new XElement(PTarget, (-1).ToString()));
            }
            else
            {
                // Ids are written in the dictionary's key enumeration order, each as its decimal
                // text.
                foreach (int id in this.InstanceSetupIds.Keys)
                {
                    recTargets.Add(new XElement(PTarget, id.ToString()));
                }
            }

            XElement xIid = new XElement(PInsID);
            xIid.Add(recTargets);

            xDoc.Add(xIid);

            XElement xRep = new XElement(PReport);
            // Serialize receives the element by ref and fills in the account's children.
            this.RDB.Serialize(ref xRep);

            xDoc.Add(xRep);
            if (this.EXTDB.IsEnable)
            {
                XElement xExt = new XElement(PExtra);
                this.EXTDB.Serialize(ref xExt);
                xDoc.Add(xExt);
            }

            // The old file is removed because File.OpenWrite does not truncate, and a shorter new
            // text would otherwise leave the tail of the old one. File.Delete does nothing when
            // the file is absent.
            File.Delete(this.WizConfPath);
            using (FileStream fs = File.OpenWrite(this.WizConfPath))
            {
                fs.Flush();
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(ReportETLConfigure.BomETLConfigure.Encode)))
                {
                    // The declaration is written by hand because XElement's text omits it. The
                    // encoding matches the one LoadWizConf reads with.
                    sw.WriteLine(ReportETLConfigure.BomETLConfigure.XmlDEC);
                    // WriteLine on an XElement writes its ToString form, which is indented XML
                    // without a declaration.
                    sw.WriteLine(xDoc);
                }
            }
        }
        #endregion //Config File
        #endregion
    }
}

/*
 * Drives the wizard as a linked chain of steps and holds helpers those steps share. Each Sequence
 * carries Prev/Next links and Try* flags. Main.Execute walks the chain from itself: it gives each
 * step the shared WizardProperty and, for each flag that is set, a delegate bound to one
 * RDBConnection. It then takes the step returned by Run and disconnects when asked, stopping at a
 * Terminate. Building Main links ChkLicense and then SelectReportDB. WizardSeqAction holds the
 * license, database-setting and cancel checks, and FileNameComparer numbers and compares output
 * file names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Windows.Forms;

using ReportETLConfigure;
using ReportETLConfigure.ETL;
using Log = ReportETLConfigure.Log;

namespace ReportPrintWizard
{
    namespace WizardSequence
    {

        /// <summary>
        /// ファイル名の末尾"_[0-9]{6}(*)" の部分は1回だけインクリメントする
        /// 例）
        /// source = "*_020525(20)" 、 no = 21 の場合出力value = "*_020525(21)"
        /// source = "*_020525(22)" 、 no = 23 の場合出力value = "*_020525(23)"
        /// </summary>
        public class FileNameComparer : IEqualityComparer<string>
        {
            /// <summary>
            /// Replaces or adds the trailing (n) counter after an underscore and six digits. With
            /// "rep_123456(20)" and 21, the name group is "rep_123456" and the result is
            /// "rep_123456(21)"; "rep_123456" with 21 gives the same result. The pattern must reach
            /// the end of the string, so a name still ending in an extension, or one without the
            /// underscore and six digits, does not match and just gets "(21)" appended.
            /// </summary>
            public string SetNo(string source, int no)
            {
                string result = String.Empty;
                //末尾の日時パターンを取得
                string pattern = @"(?<name>.*_\d{6})\(*\d*\)*$";
                Match m = Regex.Match(source, pattern);

                if(m.Success)
                {
                    string forno = m.Groups["name"].Value;
                    if(!string.IsNullOrEmpty(forno))
                    {
                        source = forno;
                    }
                }
                return source + "(" + no.ToString() + ")";
            }

            /// <summary>
            /// Treats x as matching y when both have the same extension, compared case-sensitively,
            /// and x begins with y's name without its extension. "rep(2).pdf" matches "rep.pdf",
            /// but not the other way round, since "rep" does not start with "rep(2)".
            /// </summary>
            bool IEqualityComparer<string>.Equals(string x, string y)
            {
                string extX = System.IO.Path.GetExtension(x);
                string extY = System.IO.Path.GetExtension(y);
                string fileName = System.IO.Path.GetFileNameWithoutExtension(y);
                return extX.Equals(extY) && x.StartsWith(fileName);
            }
            int IEqualityComparer<string>.GetHashCode(string obj)
            {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// システム管理を取得するためのワークデータ
        /// </summary>
        public class SystemBasicInfo
        {
            /// <summary>
            /// Raw text; InstanceSetupId converts it on each access.
            /// </summary>
            public string instance_setup_id { get; set; }
            /// <summary>
            /// ＤＢデータ型に合わせて自動変換して退避する
            /// </summary>
            public int InstanceSetupId
            {
                get
                {
                    // Null or empty gives Int32.MinValue; any other non-numeric text makes
                    // Int32.Parse throw.
                    return string.IsNullOrEmpty(instance_setup_id)? Int32.MinValue :Int32.Parse(instance_setup_id);
                }
            }
            /// <summary>
            /// ＤＢデータ型に合わせ接続情報を退避する
            /// 取得しないときをnull値にする
            /// </summary>
            public string archive_time { get; set; }
            /// <summary>
            /// ＤＢデータ型に合わせて自動変換して退避する
            /// </summary>
            public DateTime Time
            {
                get
                {
                    // Null or empty gives DateTime.MinValue; other text is parsed with
                    // current-culture rules and throws when unreadable.
                    return string.IsNullOrEmpty(archive_time) ? DateTime.MinValue : DateTime.Parse(archive_time);
                }
            }
            /// <summary>
            /// The remaining fields are kept as plain strings with no conversion.
            /// </summary>
            public string instance_name { get; set; }
            public string product_code { get; set; }
            public string instance_type { get; set; }
            public string machine_name { get; set; }
            public string os_name { get; set; }
            public string sp_name { get; set; }
            public string InstallDate { get; set; }
            public string SerialNumber { get; set; }
            public string Manufacturer { get; set; }
            public string Model { get; set; }
            public string SystemType { get; set; }
            public string IdentifyingNumber { get; set; }
            public string CpuName { get; set; }
            public string Organization { get; set; }
            public string RegisteredUser { get; set; }
            public string VisibleMemorySize { get; set; }
            public string VirtualMemorySize { get; set; }
        }

        /// <summary>
        /// 共通の処理を記述
        /// </summary>
        public static class WizardSeqAction
        {
            /// <summary>
            /// Checks, in order, that the key is enabled, is a report license, and is either absent
            /// from lis or still unexpired there. The first failed check sets errMsg, which is left
            /// untouched on success. A new evaluation key is refused while lis already holds any
            /// evaluation key.
            /// </summary>
            public static bool IsEnableLicense(List<LicenseInfo> lis, LicenseInfo li, ref string errMsg)
            {
                bool result = false;

                if (li.Enable)
                {
                    if (li.IsReportLicense)
                    {
                        // Membership uses LicenseInfo's own equality, while the else branch looks
                        // the entry up by LicenseKey.
                        if (!lis.Contains(li))
                        {
                            if (li.IsEvaluationVersion())
                            {
                                if (lis.Where(r => r.IsEvaluationVersion()).Count().Equals(0))
                                {
                                    result = true;
                                }
                                else
                                {
                                    errMsg = Properties.Resources.MsgErrLicenseKeyUsedEvaluation;
                                }
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            // すでに使用済みだが、有効期限が残っていれば問題なし
                            var findLi = lis.Where(r => r.LicenseKey.Equals(li.LicenseKey)).First();
                            // The expiry is read from the stored entry rather than from li; a key
                            // past that date is reported as already used.
                            if (DateTime.Now < findLi.GetExpirationDate())
                            {
                                result = true;
                            }
                            else
                            {
                                errMsg = Properties.Resources.MsgErrLicenseKeyUsed;
                            }
                        }
                    }
                    else
                    {
                        errMsg = Properties.Resources.MsgErrLicenseKeyNotReport;
                    }
                }
                else
                {
                    errMsg = Properties.Resources.MsgErrLicenseKeyInvalid;
                }

                return result;
            }

            /// <summary>
            /// Checks server, database name and design data source in that order, then a user name
            /// only for SQL authentication. The first empty field picks the message; for example,
            /// an empty Server reports the server-name message even when every other field is empty
            /// too.
            /// </summary>
            public static bool IsEnableDbInfo(DbConnectInfo info, ref string errMsg)
            {
                bool result = false;

                if (!string.IsNullOrEmpty(info.Server))
                {
                    if (!string.IsNullOrEmpty(info.Name))
                    {
                        if (!string.IsNullOrEmpty(info.DesignDataSource))
                        {
                            if (!info.AuthWindows)
                            {
                                if (!string.IsNullOrEmpty(info.UserPlain))
                                {
                                    result = true;
                                }
                                else
                                {
                                    errMsg = Properties.Resources.MsgErrDBUserEmpty;
                                }
                            }
                            else
                            {
                                result = true;
                            }

                        }
                        else
                        {
                            errMsg = Properties.Resources.MsgErrDesignSourceEmpty;
                        }
                    }
                    else
                    {
                        errMsg = Properties.Resources.MsgErrDBNameEmpty;
                    }
                }
                else
                {
                    errMsg = Properties.Resources.MsgErrDBServerNameEmpty;
                }

                return result;
            }

            /// <summary>
            /// OK yields DialogResult.Cancel and anything else yields DialogResult.None, which as a
            /// form's DialogResult keeps the form open.
            /// </summary>
            public static DialogResult CancelButtonClick(IWin32Window owner)
            {
                var result = DialogResult.Cancel;
                var msResult = MessageBox.Show(owner, Properties.Resources.MsgWarnCancel, Properties.Resources.Type_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (msResult != DialogResult.OK)
                {
                    result = DialogResult.None;
                }

                return result;
            }
        }

        /// <summary>
        /// Uiベースのシーケンスの基底クラス
        /// </summary>
        public class Sequence
        {
            // Wizardシーケンス状態
            public bool TryCon { get; protected set; }
            /// <summary>
            /// Only subclasses set these flags, and each starts false. Main.Execute reads them
            /// before every Run to choose which database delegates to hand over and whether to
            /// disconnect afterwards.
            /// </summary>
            public bool TryGetTerm { get; protected set; }
            public bool TryGetInstance { get; protected set; }
            public bool TryGetSystemBasic { get; protected set; }
            public bool TryDiscon { get; protected set; }

            //演算処理
            protected readonly string FileRuleInstance = "<instance>";
            /// <summary>
            /// File-name rule placeholders; "&lt;instance&gt;" is also the default of the
            /// FileNameRule setting.
            /// </summary>
            protected readonly string FileRuleMachine = "<machine>";

            /// <summary>
            /// Builds "Version ", then the file version with its last dotted part dropped (four
            /// parts become three), then a product label. SetProperty must have run first, or this
            /// throws.
            /// </summary>
            protected string ModuleVersion
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    if (Prop == null)
                    {
                        throw new InvalidOperationException("Must Call SetProperty Before");
                    }

                    sb.Append("Version ");
                    string ver = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
                    // A file version with no dot makes LastIndexOf return -1, and Substring then
                    // throws.
                    ver = ver.Substring(0, ver.LastIndexOf('.'));
                    sb.Append(ver);
                    sb.Append(" ");
                    // An enabled non-evaluation license is labelled regular and an enabled
                    // evaluation one evaluation. With no enabled license, stored keys still give
                    // the evaluation label, and no keys give unregistered.
                    if (Prop.EnableLicenceInfo != null)
                    {
                        if (!Prop.EnableLicenceInfo.IsEvaluationVersion())
                        {
                            sb.Append(Properties.Resources.PRODUCT_REGULAR);
                        }
                        else
                        {
                            sb.Append(Properties.Resources.PRODUCT_EVALUATION);
                        }
                    }
                    else
                    {
                        if (Prop.LicenceKeys.Count.Equals(0))
                        {
                            sb.Append(Properties.Resources.PRODUCT_UNREGISTERED);
                        }
                        else
                        {
                            sb.Append(Properties.Resources.PRODUCT_EVALUATION);
                        }
                    }

                    return sb.ToString();
                }
            }

            /// <summary>
            /// Empty for a regular license and when no keys exist; otherwise gives the expiry label
            /// with the date, or the expired text.
            /// </summary>
            protected string ExpireDate
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    if (Prop == null)
                    {
                        throw new InvalidOperationException("Must Call SetProperty Before");
                    }

                    if (Prop.EnableLicenceInfo != null)
                    {
                        if (!Prop.EnableLicenceInfo.IsEvaluationVersion())
                        {
                            //製品版はなし
                        }
                        else
                        {
                            var expirationDate = Prop.EnableLicenceInfo.GetExpirationDate();
                            // Compared with midnight today, so an evaluation key expiring today
                            // still shows its date.
                            if (expirationDate >= DateTime.Now.Date)
                            {
                                sb.Append(Properties.Resources.STRING_EXPIRATIONDATE);
                                sb.Append(expirationDate.ToString("yyyy/MM/dd"));
                            }
                            else
                            {
                                sb.Append(Properties.Resources.STRING_EXPIRATIONDATE_EXPIRED);
                            }
                        }
                    }
                    else
                    {
                        // Keys that are present but not enabled show as expired.
                        if (!Prop.LicenceKeys.Count.Equals(0))
                        {
                            sb.Append(Properties.Resources.STRING_EXPIRATIONDATE_EXPIRED);
                        }
                    }

                    return sb.ToString();
                }
            }

            public Sequence Prev { get; set; }
            public Sequence Next { get; set; }
            /// <summary>
            /// The first step of a chain has no Prev, so DecisionBack throws there.
            /// </summary>
            public bool CanReturn { get { return Prev != null; } }
            private Arguments.WizardProperty _prop;
            /// <summary>
            /// Shared wizard state; Main.Execute assigns it before each step runs and reads it back
            /// afterwards.
            /// </summary>
            public Arguments.WizardProperty Prop { get=>_prop; set=>_prop=value; }
            protected bool IsDbCon { get; set; }


            /// <summary>
            /// 基底クラス
            /// </summary>
            /// <param name="prev"></param>
            /// <param name="next"></param>
            public Sequence(Sequence prev = null, Sequence next = null)
            {
                Prev = prev;
                Next = next;

                TryCon = false;
                TryGetTerm = false;
                TryGetInstance = false;
                TryGetSystemBasic = false;
                TryDiscon = false;
            }


            /// <summary>
            /// WizardPropを設定する
            /// </summary>
            public virtual void SetProperty(Arguments.WizardProperty prop)
            {
                Prop = prop;
            }
            /// <summary>
            /// オペレーションを実行する
            /// </summary>
            public virtual int Execute()
            {
                // Among the types here only Main overrides this; calling it on any other step
                // throws.
                Log.Logger.Instance.Trace(string.Empty);
                throw new InvalidOperationException("Use Override");
            }
            /// <summary>
            /// オペレーションの実行前チェック
            /// </summary>
            public virtual bool Validation()
            {
                return true;
            }
            /// <summary>
            /// シーケンスをさかのぼる
            /// </summary>
            public virtual Sequence DecisionBack()
            {
                // Returns Prev, or throws with the step's type name when there is none.
                Sequence result = new Sequence(null, null);
                if (CanReturn)
                {
                    result = Prev;
                }
                else
                {
                    Log.Logger.Instance.Trace(string.Empty);
                    throw new InvalidOperationException(ToString());
                }
                return result;
            }

            /// <summary>
            /// These setters throw unless overridden, so a step that turns on a Try* flag must
            /// override the matching setter. Otherwise Main.Execute catches the exception and ends
            /// with error code 2.
            /// </summary>
            public virtual void SetTryCon(Open method)
            {
                throw new InvalidOperationException("Use Override");
            }
            public virtual void SetTryDiscon(Close method)
            {
                throw new InvalidOperationException("Use Override");
            }
            public virtual void SetTermList(GetTermList method)
            {
                throw new InvalidOperationException("Use Override");
            }
            public virtual void SetInstanceList(GetInstanceList method)
            {
                throw new InvalidOperationException("Use Override");
            }
            public virtual void SetSystemBasicList(GetInstanceSystemInfoList method)
            {
                throw new InvalidOperationException("Use Override");
            }
        }

        public class NoneUISequence : Sequence
        {
            /// <summary>
            /// True for Terminate and any type derived from it; this is what stops Main.Execute's
            /// loop.
            /// </summary>
            public bool IsTerminate { get { return this is Terminate; } }


            public static NoneUISequence CreateMain()
            {
                return new Main();
            }

            public NoneUISequence(NoneUISequence prev = null, NoneUISequence next = null) : base(prev, next)
            {
            }

            /// <summary>
            /// A false Validation becomes an exception, which Main.Execute turns into error code 2.
            /// If Next is not a NoneUISequence, the cast yields null and the loop's next
            /// IsTerminate check throws, which ends the same way.
            /// </summary>
            public virtual NoneUISequence Run()
            {
                if (!Validation())
                {
                    throw new Exception("Validation Failed");
                }
                return Next as NoneUISequence;
            }
        }

        public class Terminate : NoneUISequence
        {
            /// <summary>
            /// Has no links; reaching it ends Main.Execute's loop with the current return code.
            /// </summary>
            public Terminate() : base(null, null)
            {
                Log.Logger.Instance.Debug(string.Empty);
            }
        }

        public class Main : NoneUISequence
        {

            /// <summary>
            /// One connection serves every step's delegates, so a connection opened by one step
            /// stays in use by later steps until a step with TryDiscon runs or Execute ends.
            /// </summary>
            private Wizard.Connection.PrintWizard.RDBConnection rdb;

            /// <summary>
            /// The next argument is ignored: Main always links a new ChkLicense, whose constructor
            /// links SelectReportDB, so these links exist as soon as Main is built.
            /// </summary>
            public Main(NoneUISequence prev = null, NoneUISequence next = null) : base(prev, new ChkLicense())
            {
                Log.Logger.Instance.Debug(string.Empty);
                rdb = new Wizard.Connection.PrintWizard.RDBConnection();
            }

            /// <summary>
            /// アプリケーションロジック。
            /// このプログラムが役割を終了するまで、開放しない。
            /// </summary>
            /// <returns>Success = 0, Error = 2 </returns>
            public override int Execute()
            {
                Log.Logger.Instance.Trace(string.Empty);

                int ret = Program.EXE_RETURN_SUCCESS;

                try
                {
                    // The loop starts with Main itself, whose Run skips Validation and returns
                    // ChkLicense.
                    NoneUISequence seq = this;
                    while (!seq.IsTerminate)
                    {
                        Log.Logger.Instance.Trace(string.Empty);

                        seq.SetProperty(Prop);

                        // Delegates are injected before Run so the step can use the shared
                        // connection while it runs.
                        if (seq.TryCon)
                        {
                            seq.SetTryCon(new Open(rdb.DbConnect));
                        }

                        if (seq.TryGetTerm)
                        {
                            seq.SetTermList(new GetTermList(rdb.DbGetTermList));
                        }

                        if (seq.TryGetInstance)
                        {
                            seq.SetInstanceList(new GetInstanceList(rdb.DbGetInstanceList));
                        }

                        if (seq.TryGetSystemBasic)
                        {
                            seq.SetSystemBasicList(new GetInstanceSystemInfoList(rdb.DbGetInstanceSystemBasicList));
                        }

                        NoneUISequence next = seq.Run();
                        // Read back so that a step which replaces the WizardProperty passes the
                        // new one to the next step.
                        Prop = seq.Prop;

                        if (seq.TryDiscon)
                        {
                            rdb.DbDisconnect();
                        }

                        seq = next;
                    }
                } 
                catch (Exception e)
                {
                    // Any exception from any step, including a failed Validation, stops the chain
                    // here with error code 2.
                    Log.Logger.Instance.Exception(e.Message);
                    ret = Program.EXE_RETURN_ERROR_OTHER;
                }
                finally
                {
                    // 個々の画面で遷移の「万が一」が有ったときDBインタフェースの解放を行う
                    rdb.DbDisconnect();
                }

                // Stays 0 when the chain reaches a Terminate.
                return ret;
            }

            public override NoneUISequence Run()
            {
                Log.Logger.Instance.Trace(string.Empty);
                return Next as NoneUISequence;
            }
        }

        public class ChkLicense : NoneUISequence
        {
            public ChkLicense(NoneUISequence prev = null) : base(prev, null)
            {
                Log.Logger.Instance.Debug(string.Empty);
                // Links forward to SelectReportDB with this step as its Prev, so going back from
                // that step returns here.
                Next = new SelectReportDB(this);
            }

            public override NoneUISequence Run()
            {
                Log.Logger.Instance.Trace(string.Empty);

                return base.Run();
            }

            /// <summary>
            /// Passes only when an enabled license exists at the end. A key from the command line
            /// is checked against the stored keys, and a key not yet stored is activated;
            /// activation must then produce EnableLicenceInfo, or an InvalidOperationException is
            /// thrown. With no key given, an already enabled license is enough.
            /// </summary>
            public override bool Validation()
            {
                bool result = false;

                string ret = string.Empty;

                // コマンドライン引数で指定されていればそちらを採用する
                if(!string.IsNullOrEmpty(Prop.LicenceKey))
                {
                    ret = Prop.LicenceKey;
                }

                if (!string.IsNullOrEmpty(ret))
                {
                    LicenseInfo licinfo = new LicenseInfo(ret);
                    Log.Logger.Instance.Debug(licinfo.ToString());

                    // すでに他ユーザー・端末で有効化されていないか、または自身で有効化されているかチェック
                    string errMsg = string.Empty;
                    if (WizardSeqAction.IsEnableLicense(Prop.LicenceKeys, licinfo, ref errMsg))
                    {
                        if (!Prop.LicenceKeys.Contains(licinfo))
                        {
                            // 自端末でまだ試用版(未登録ライセンスキー)の帳票試用状態であれば、有効化アクティベートを行う
                            if (Prop.ActivateLicense(ret))
                            {
                                result = Prop.EnableLicenceInfo != null;
                                // 自端末で帳票試用版を有効化した場合の、登録されたら取り出して確認する
                                if (!result)
                                {
                                    throw new InvalidOperationException("Check License Activate Program");
                                }
                            }
                            else
                            {
                                // Activation failed, so the last recorded error message is logged
                                // and the step fails.
                                Log.Logger.Instance.Error(Prop.ErrorMessages.Last().Value);
                            }
                        }
                        else
                        {
                            result = Prop.EnableLicenceInfo != null;
                        }
                    }
                    else
                    {
                        Log.Logger.Instance.Error(errMsg);
                    }
                }
                else
                {
                    result = Prop.EnableLicenceInfo != null;
                }

                if (result)
                {
                    // Every path that sets result to true has checked that EnableLicenceInfo is
                    // not null, so it can be dereferenced here. Later steps see the active key
                    // even when none was passed.
                    Prop.LicenceKey = Prop.EnableLicenceInfo.LicenseKey;
                }

                return result;
            }
        }
    }
}

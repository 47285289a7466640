/*
 * Runs a setup wizard as a doubly linked chain of steps. Each step's constructor builds its
 * successor and passes itself as that step's Prev, so constructing MainUI builds the whole chain
 * at once: WelcomeUI, ChkLicenseUI, SelectArchiveDBUI, SelectMonitorItemsUI, SelectReportDBUI,
 * Finished and TerminateUI. MainUI.Execute loops over the current step. It hands the step the
 * shared configuration, the window location and the archive DB state, and passes in database
 * delegates according to the step's Try flags. It then runs the step and carries the step's Prop
 * and Location on to whichever step it returns. Steps copy form input back into the shared
 * ConfigureProperty in their Validation and DecisionBack overrides, and the license state decides
 * whether the license-entry step is shown or skipped in either direction.
 */
namespace ReportSetting.WizardSequence
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using ReportETLConfigure;
    using ReportETLConfigure.ETL;
    using ReportETLConfigure.Log;

    /// <summary>
    /// ウィザードシーケンスを定義したクラスです。
    /// </summary>
    public class Sequence
    {
        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定・取得します。
        /// </summary>
        public ReportSetting.Configure.ConfigureProperty Prop { get; protected set; }

        /// <summary>
        /// 接続の可否を設定または取得します
        /// </summary>
        public bool TryCon { get; protected set; }

        /// <summary>
        /// アーカイブ監視項目の取得の可否を設定または取得します
        /// </summary>
        public bool TryGetMonItem { get; protected set; }

        /// <summary>
        /// アーカイブDB切断の可否を設定または取得します
        /// </summary>
        public bool TryDiscon { get; protected set; }

        /// <summary>
        /// レポートDBの接続可否を設定または取得します
        /// </summary>
        public bool TryRDBCon { get; protected set; }

        /// <summary>
        /// レポートDBの切断可否を設定または取得します
        /// </summary>
        public bool TryRDBDisCon { get; protected set; }

        /// <summary>
        /// バージョン情報を取得します
        /// </summary>
        protected string ModuleVersion
        {
            get
            {
                StringBuilder ret = new StringBuilder();
                
                if (null == Prop)
                {
                    throw new System.InvalidOperationException("Must Call SetProperty Before");
                }

                ret.Append("Version ");
                // LastIndexOf('.') finds the dot before the fourth field, so the Substring on the
                // following line keeps only the first three fields; the string must contain at
                // least one dot for that cut to work.
                string ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

                // 第4フィールドの削除(MajorVer.MinVer.Rev)
                ver = ver.Substring(0, ver.LastIndexOf('.'));

                ret.Append(ver);

                ret.Append(" ");

                // An active license decides between the regular and evaluation labels; without
                // one, the label depends only on whether any licenses are registered.
                if (Prop.EnableLicenceInfo != null)
                {
                    if (!Prop.EnableLicenceInfo.IsEvaluationVersion())
                    {
                        // 正規のライセンスが使われている場合
                        ret.Append(Properties.Resources.PRODUCT_REGULAR);
                    }
                    else
                    {
                        // 製品評価用ライセンスが使われている場合
                        ret.Append(Properties.Resources.PRODUCT_EVALUATION);
                    }
                }
                else
                {
                    if (Prop.Licenses.Count.Equals(0))
                    {
                        ret.Append(Properties.Resources.PRODUCT_UNREGISTERED);
                    }
                    else
                    {
                        // 製品評価用ライセンスが使われている場合
                        ret.Append(Properties.Resources.PRODUCT_EVALUATION);
                    }
                }

                return ret.ToString();
            }
        }

        /// <summary>
        /// 有効期限を取得します
        /// </summary>
        protected string ExpireDate
        {
            // Returns an empty string for an active regular license and for no licenses at all.
            // For an active evaluation license it returns the expiration label and date, or the
            // expired label once the date has passed. When licenses exist but none is active, it
            // returns the expired label.
            get
            {
                StringBuilder ret = new StringBuilder();

                if (null == Prop)
                {
                    throw new System.InvalidOperationException("Must Call SetProperty Before");
                }

                if (Prop.EnableLicenceInfo != null)
                {
                    if (!Prop.EnableLicenceInfo.IsEvaluationVersion())
                    {
                        // 正規のライセンスが使われている場合
                    }
                    else
                    {
                        // 製品評価用ライセンスが使われている場合
                        DateTime expDate = Prop.EnableLicenceInfo.GetExpirationDate();
                        // Comparing with today's date at midnight, using >=, keeps a license that
                        // expires today shown with its date rather than as expired.
                        if (expDate >= System.DateTime.Now.Date)
                        {
                            ret.Append(Properties.Resources.STRING_EXPIRATIONDATE);
                            ret.Append(expDate.ToString("yyyy/MM/dd"));
                        }
                        else
                        {
                            ret.Append(Properties.Resources.STRING_EXPIRATIONDATE_EXPIRED);
                        }
                    }
                }
                else
                {
                    // Registered licenses with no active one are reported as expired.
                    if (!Prop.Licenses.Count.Equals(0))
                    {
                        ret.Append(Properties.Resources.STRING_EXPIRATIONDATE_EXPIRED);
                    }
                }

                return ret.ToString();
            }
        }

        /// <summary>
        /// 前に実行するシーケンスを設定または取得します
        /// </summary>
        public Sequence Prev { get; set; }

        /// <summary>
        /// 次に実行するシーケンスを設定または取得します
        /// </summary>
        public Sequence Next { get; set; }

        /// <summary>
        /// 戻ることが出来るかを取得します
        /// </summary>
        public bool CanReturn
        {
            // A step can go back only when it has a predecessor; MainUI and TerminateUI are built
            // with no Prev.
            get
            {
                return !(null == this.Prev);
            }
        }

        /// <summary>
        /// アーカイブDBと接続しているかを設定または取得します
        /// </summary>
        protected bool IsDbCon { get; set; }

        /// <summary>
        /// Sequenceクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="prev">前のシーケンス</param>
        /// <param name="next">次のシーケンス</param>
        public Sequence(Sequence prev = null, Sequence next = null)
        {
            // All Try flags start false; a derived step sets the ones it needs, and MainUI.Execute
            // hands that step the matching database delegate only when the flag is true.
            this.Prev = prev;
            this.Next = next;
            this.TryCon = false;
            this.TryGetMonItem = false;
            this.TryDiscon = false;
            this.TryRDBCon = false;
            this.TryRDBDisCon = false;
        }

        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定します。
        /// </summary>
        /// <param name="prop">ツールの設定項目をまとめたクラス</param>
        public virtual void SetProperty(ReportSetting.Configure.ConfigureProperty prop)
        {
            Prop = prop;
        }
        
        /// <summary>
        /// 動作シーケンスを実行します
        /// </summary>
        /// <returns>実行結果</returns>
        public virtual int Execute()
        {
            // The base class has no behaviour of its own, so a step that is executed directly must
            // override Execute.
            Logger.Instance.Trace(string.Empty);
            throw new System.InvalidOperationException("Use Override");
        }

        /// <summary>
        /// 妥当性チェックを行います
        /// </summary>
        /// <returns>無条件処理ならば、true 特定の条件下のみならばfalse</returns>
        public virtual bool Validation()
        {
            return true;
        }
            
        /// <summary>
        /// Nextに設定する処理を返します
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public virtual Sequence DecisionBack()
        {
            // Returns Prev when there is one and throws otherwise, so callers should check
            // CanReturn first.
            Sequence ret = new Sequence();

            if (CanReturn)
            {
                ret = this.Prev;
            }
            else
            {
                Logger.Instance.Trace(string.Empty);
                throw new System.InvalidOperationException(this.ToString());
            }

            return ret;
        }

        /// <summary>
        /// アーカイブDB接続を設定します
        /// </summary>
        /// <param name="method">DB接続クラスのメソッド</param>
        public virtual void SetTryCon(Open method)
        {
            // Reached only if a step sets TryCon without overriding this method, because
            // MainUI.Execute calls it only when TryCon is true; the other Set methods below follow
            // the same rule for their flags.
            throw new System.InvalidOperationException("Use Override");
        }

        /// <summary>
        /// アーカイブDB切断を設定します
        /// </summary>
        /// <param name="method">DB切断クラスのメソッド</param>
        public virtual void SetTryDisCon(Close method)
        {
            throw new System.InvalidOperationException("Use Override");
        }

        /// <summary>
        /// アーカイブ監視項目リストの取得を設定します
        /// </summary>
        /// <param name="method">DB接続クラスのメソッド</param>
        public virtual void SetMonitorItemList(GetMonitorItemList method)
        {
            throw new System.InvalidOperationException("Use Override");
        }
        
        /// <summary>
        /// レポートDBの接続可否を処理を設定する
        /// </summary>
        /// <param name="method">使用するメソッド</param>
        public virtual void SetTryRDBCon(Open method)
        {
            throw new System.InvalidOperationException("Use Override");
        }

        /// <summary>
        /// レポートDBの切断可否を処理を設定する
        /// </summary>
        /// <param name="method">使用するメソッド</param>
        public virtual void SetTryRDBDisCon(Close method)
        {
            throw new System.InvalidOperationException("Use Override");
        }
    }

    /// <summary>
    /// ウィザードの終了処理を行います
    /// </summary>
    public class TerminateUI : UISequence
    {
        /// <summary>
        /// TerminateUIクラスの新しいインスタンスを初期化します
        /// </summary>
        public TerminateUI() : base(null, null)
        {
            Logger.Instance.Debug(string.Empty);
        }
    }

    /// <summary>
    /// ウィザードのメイン処理を行います
    /// </summary>
    public class MainUI : UISequence
    {
        /// <summary>
        /// アーカイブDBとの接続を管理します
        /// </summary>
        private Wizard.Connection.ArchiveDBConnection adb = null;

        /// <summary>
        /// レポートDBとの接続を管理します
        /// </summary>
        private Wizard.Connection.ReportDBConnection rdb = null;

        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormMain Form 
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormMain;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// MainUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="fm">ReportSettingのメインフォーム</param>
        public MainUI(ReportSetting.UI.FormMain fm = null) : base(null, new WelcomeUI())
        {
            // The base call creates WelcomeUI with no Prev, and WelcomeUI in turn builds every
            // later step.
            Logger.Instance.Debug(string.Empty);

            this.Form = fm;
            // Links WelcomeUI back to MainUI, which the base call could not do while this instance
            // was still being constructed.
            this.Next.Prev = this;
            // Both connection holders live as long as MainUI, so an archive connection opened in
            // one step stays open for later steps until Execute's finally block closes it.
            this.adb = new Wizard.Connection.ArchiveDBConnection();
            this.rdb = new Wizard.Connection.ReportDBConnection();
        }

        /// <summary>
        /// 動作シーケンスを実行します。
        /// </summary>
        /// <returns>0:正常終了　-1:異常終了</returns>
        public override int Execute()
        {
            // Returns 0 when the loop reaches TerminateUI and -1 when any exception escapes a
            // step; both database connections are closed either way.
            int ret = 0;

            try
            {
                // Form is null when MainUI is built without a form, and the resulting exception is
                // caught below, so Execute returns -1.
                System.Drawing.Point location = this.Form.GetInitPosition();

                UISequence current = this;

                // The loop ends only when a step returns a sequence with IsTerminate set, which
                // only TerminateUI has.
                while (false == current.IsTerminate)
                {
                    Logger.Instance.Trace(string.Empty);
                    // The archive DB state is read again on every pass, so each step sees whether
                    // an earlier step left the connection open.
                    current.SetProperty(this.Prop, location, this.adb.IsOpen);

                    // Delegates are handed in before Run on every pass, including when a step is
                    // revisited after going back.
                    if (current.TryCon)
                    {
                        current.SetTryCon(this.adb.DbConnect);
                    }

                    if (current.TryDiscon)
                    {
                        current.SetTryDisCon(this.adb.DbDisconnect);
                    }

                    if (current.TryGetMonItem)
                    {
                        current.SetMonitorItemList(this.adb.DbGetMonitorItemList);
                    }

                    if (current.TryRDBCon)
                    {
                        current.SetTryRDBCon(this.rdb.DbTryConnect);
                    }

                    // The step decides the next one: its Next, its Prev, or whatever its own Run
                    // logic chooses.
                    UISequence next = current.Run();
                    // Keeps the driver's Prop and window position in step with the step that just
                    // ran, so the next step receives them on the following pass.
                    this.Prop = current.Prop;
                    location = current.Location;
                    current = next;
                }

            }
            catch (System.Exception e)
            {
                // Only the message is logged; the exception is not rethrown.
                Logger.Instance.Exception(e.Message);
                ret = -1;
            }
            finally
            {
                // Runs after both normal completion and failure, so neither connection outlives
                // the wizard.
                this.adb.DbDisconnect();
                this.rdb.DbDisconnect();
            }

            return ret;
        }
        
        /// <summary>
        /// 動作シーケンスを実行します。
        /// </summary>
        /// <returns>実行したシーケンスのポインタ</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);
            // MainUI has no page of its own; its first pass only moves control to WelcomeUI.
            return base.Next as UISequence;
        }
    }

    /// <summary>
    /// ウィザードのユーザ認証処理を行います
    /// </summary>
    public class WelcomeUI : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormWelcome Form 
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormWelcome;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// WelcomeUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public WelcomeUI(Sequence prev = null) : base(prev, null)
        {
            // Builds ChkLicenseUI eagerly. Validation may later swap Next for a new
            // SelectArchiveDBUI, leaving that ChkLicenseUI unused.
            this.Form = new UI.FormWelcome();
            this.Next = new ChkLicenseUI(this);
        }
        
        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// 妥当性チェックを行い、次の処理を返します
        /// </summary>
        /// <returns>妥当性チェックの結果</returns>
        public override bool Validation()
        {
            // With an active regular license, the license-entry page is skipped. The replacement
            // step has WelcomeUI as its Prev, so going back from it returns here directly.
            if ((Prop.EnableLicenceInfo != null) && !(Prop.EnableLicenceInfo.IsEvaluationVersion()))
            {
                this.Next = new SelectArchiveDBUI(this);
            }
            
            return true;
        }
        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);
            SetVersionInfo();
            return base.Run();
        }
    }

    /// <summary>
    /// ウィザードのライセンスキー入力を行います
    /// </summary>
    public class ChkLicenseUI : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormChkLicense Form
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormChkLicense;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// ChkLicenseUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public ChkLicenseUI(Sequence prev) : base(prev, null)
        {
            Logger.Instance.Debug(string.Empty);
            this.Form = new ReportSetting.UI.FormChkLicense();
            this.Next = new SelectArchiveDBUI(this);
        }
        
        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定します。
        /// </summary>
        /// <param name="prop">ツールの設定項目をまとめたクラス</param>
        /// <param name="isDbCon">アーカイブDBの接続有無</param>
        public override void SetProperty(ReportSetting.Configure.ConfigureProperty prop, System.Drawing.Point location, bool isDbCon)
        {
            Form.SetProperty(prop.Licenses);
            base.SetProperty(prop, location, isDbCon);
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);

            SetVersionInfo();

            UISequence ret = null;
            // Shows the license form only when there is no active license or it is an evaluation
            // license. With an active regular license, control passes straight to Next without
            // showing the form.
            if ((Prop.EnableLicenceInfo == null) || (Prop.EnableLicenceInfo.IsEvaluationVersion()))
            {
                ret = base.Run();
            }
            else
            {
                ret = this.Next as UISequence;
            }
            
            return ret;
        }

        /// <summary>
        /// 妥当性チェックを行います
        /// </summary>
        /// <returns>妥当性チェックの結果</returns>
        public override bool Validation()
        {
            // ライセンスキーを追加し、遷移する
            string license = this.Form.LicenseKey;
            // Wraps the typed key so it can be compared with the registered licenses.
            LicenseInfo li = new LicenseInfo(license);

            Logger.Instance.Debug(li.ToString());

            // Contains relies on LicenseInfo's equality, so a key already registered is not
            // activated again.
            if(!(Prop.Licenses.Contains(li)))
            {
                Prop.ActivateLicenseKey(license);
            }

            return true;
        }
    }

    /// <summary>
    /// ウィザードのアーカイブDB設定入力を行います
    /// </summary>
    public class SelectArchiveDBUI : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormSelectArchiveDB Form
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormSelectArchiveDB;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// 動作名変数です
        /// </summary>
        private Close method = null;

        /// <summary>
        /// SelectArchiveDBUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public SelectArchiveDBUI(Sequence prev) : base(prev, null)
        {
            Logger.Instance.Debug(string.Empty);
            this.Form = new ReportSetting.UI.FormSelectArchiveDB();
            this.Next = new SelectMonitorItemsUI(this);
            // These flags make MainUI hand this step the archive connect and disconnect delegates
            // before each run.
            this.TryCon = true;
            this.TryDiscon = true;
        }
        
        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定します。
        /// </summary>
        /// <param name="prop">ツールの設定項目をまとめたクラス</param>
        /// <param name="isDbCon">アーカイブDBの接続有無</param>
        public override void SetProperty(ReportSetting.Configure.ConfigureProperty prop, System.Drawing.Point location, bool isDbCon)
        {
            Form.DbInfo = prop.ADB;
            Form.BaseDate = prop.Et.BaseDate;
            Form.CollectUnit = prop.Et.BD.TermOfMonths;

            base.SetProperty(prop, location, isDbCon);
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);

            // SetTryDisCon runs before Run on every pass, so the archive disconnect delegate is
            // called each time this page is shown, including when the user returns to it.
            if (!(null == method))
            {
                this.method();
            }

            SetVersionInfo();
            return base.Run();
        }
        
        /// <summary>
        /// 妥当性チェックを行います
        /// </summary>
        /// <returns>妥当性チェックの結果</returns>
        public override bool Validation()
        {
            // Copies the base date, collection term and the archive server, password and save
            // option from the form into the shared configuration.
            Prop.Et.BD.Date = Form.BaseDate;
            Prop.Et.BD.TermOfMonths = Form.CollectUnit;
            Prop.ADB.Server = Form.DbInfo.Server;
            Prop.ADB.PassPlain = Form.DbInfo.PassPlain;
            Prop.ADB.IsSavePlain = Form.DbInfo.IsSavePlain;

            return true;
        }

        /// <summary>
        /// Nextに設定する処理を返します
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override Sequence DecisionBack()
        {
            Sequence ret = null;
            // Going back normally returns to Prev. When Prev is ChkLicenseUI and a regular license
            // is active, ChkLicenseUI.Run would forward straight back here, so the step before it
            // is returned instead.
            if (this.Prev is ChkLicenseUI)
            {
                if ((Prop.EnableLicenceInfo == null) || (Prop.EnableLicenceInfo.IsEvaluationVersion()))
                {
                    ret = this.Prev;
                }
                else
                {
                    ret = this.Prev.Prev;
                }
            }
            else
            {
                ret = this.Prev;
            }
            return ret;
        }

        /// <summary>
        /// アーカイブDB接続を設定します
        /// </summary>
        /// <param name="method">DB接続クラスのメソッド</param>
        public override void SetTryCon(Open method)
        {
            Form.SetTryCon(method);
        }

        /// <summary>
        /// アーカイブDB切断を設定します
        /// </summary>
        /// <param name="method">DB切断クラスのメソッド</param>
        public override void SetTryDisCon(Close method)
        {
            // Stored rather than called, so Run can invoke it when the page is shown.
            this.method = method;
        }
    }

    /// <summary>
    /// ウィザードのアーカイブ監視項目選択を行います
    /// </summary>
    public class SelectMonitorItemsUI : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormShowArchiveItems Form
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormShowArchiveItems;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// SelectMonitorItemsUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public SelectMonitorItemsUI(Sequence prev) : base(prev, null)
        {
            Logger.Instance.Debug(string.Empty);
            this.Form = new ReportSetting.UI.FormShowArchiveItems();
            this.Next = new SelectReportDBUI(this);
            // Makes MainUI pass the archive monitor-item fetch delegate to this step's form.
            this.TryGetMonItem = true;
        }
        
        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定します。
        /// </summary>
        /// <param name="prop">ツールの設定項目をまとめたクラス</param>
        /// <param name="isDbCon">アーカイブDBの接続有無</param>
        public override void SetProperty(ReportSetting.Configure.ConfigureProperty prop, System.Drawing.Point location, bool isDbCon)
        {
            // The form's extraction settings are cleared and then reloaded from the shared
            // configuration, along with the sampling interval.
            this.Form.Et = null;
            this.Form.Et = prop.Et;
            this.Form.SamplingInterval = prop.Trs.Interval.Value;

            base.SetProperty(prop, location, isDbCon);
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);
            SetVersionInfo();
            return base.Run();
        }

        /// <summary>
        /// アーカイブ監視項目リストの取得を設定します
        /// </summary>
        /// <param name="method">DB接続クラスのメソッド</param>
        public override void SetMonitorItemList(GetMonitorItemList method)
        {
            Form.SetTryGet(method);
        }

        /// <summary>
        /// 妥当性チェックを行います
        /// </summary>
        /// <returns>妥当性チェックの結果</returns>
        public override bool Validation()
        {
            // Passes the form's extraction settings and the archive connection info to
            // TrySetExtraction, then stores the form's settings in Prop.
            Extraction ex = Form.Et;
            Prop.TrySetExtraction(ref ex, Prop.ADB);
            Prop.Et = this.Form.Et;

            // Writes the form's sampling interval into the shared transformation settings before
            // TrySetTransformation runs on them.
            Prop.Trs.Interval.Value = Form.SamplingInterval;
            Transformation ts = Prop.Trs;
            Prop.TrySetTransformation(ref ts);
            return true;
        }

        /// <summary>
        /// Nextに設定する処理を返します
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override Sequence DecisionBack()
        {
            // Saves the selected items when going back, so they survive the return to the archive
            // DB page.
            Prop.Et = Form.Et;
            return this.Prev;
        }
    }

    /// <summary>
    /// ウィザードのレポートDB設定入力を行います
    /// </summary>
    public class SelectReportDBUI : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormSelectReportDB Form
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormSelectReportDB;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// SelectReportDBUIクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public SelectReportDBUI(Sequence prev) : base(prev, null)
        {
            Logger.Instance.Debug(string.Empty);
            // Finished is built before this step's form, and Finished in turn builds TerminateUI,
            // which ends the loop in MainUI.Execute.
            this.Next = new Finished(this);
            this.Form = new ReportSetting.UI.FormSelectReportDB();

            // Makes MainUI pass the report DB test-connect delegate to this step's form.
            this.TryRDBCon = true;
        }

        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// レポートDBの接続可否を処理を設定する
        /// </summary>
        /// <param name="method">使用するメソッド</param>
        public override void SetTryRDBCon(Open method)
        {
            this.Form.SetTryRDBCon(method);
        }

        /// <summary>
        /// ツールの設定項目をまとめたクラスを設定します。
        /// </summary>
        /// <param name="prop">ツールの設定項目をまとめたクラス</param>
        /// <param name="isDbCon">アーカイブDBの接続有無</param>
        public override void SetProperty(ReportSetting.Configure.ConfigureProperty prop, System.Drawing.Point location, bool isDbCon)
        {
            this.Form.CollectUnit = prop.Et.BD.TermOfMonths;
            this.Form.SaveUnit = prop.Ld.SaveUnit;

            this.Form.DbInfo = prop.RDB;
            base.SetProperty(prop, location, isDbCon);
        }
        
        /// <summary>
        /// 妥当性チェックを行います
        /// </summary>
        /// <returns>妥当性チェックの結果</returns>
        public override bool Validation()
        {
            // Stores the save unit, then hands the loading settings and the form's report DB info
            // to TrySetLoading before copying the report server, password and save option.
            Prop.Ld.SaveUnit = Form.SaveUnit;
            Loading ld = Prop.Ld;
            DbConnectInfo info = Form.DbInfo;
            Prop.TrySetLoading(ref ld, info);

            Prop.RDB.Server = Form.DbInfo.Server;
            Prop.RDB.PassPlain = Form.DbInfo.PassPlain;
            Prop.RDB.IsSavePlain = Form.DbInfo.IsSavePlain;
            return true;
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);
            SetVersionInfo();
            return base.Run();
        }

        /// <summary>
        /// Nextに設定する処理を返します
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override Sequence DecisionBack()
        {
            // Keeps the user's report DB input when going back, without the TrySetLoading call
            // that Validation makes.
            Prop.Ld.SaveUnit = Form.SaveUnit;
            Prop.RDB.Server = Form.DbInfo.Server;
            Prop.RDB.PassPlain = Form.DbInfo.PassPlain;
            Prop.RDB.IsSavePlain = Form.DbInfo.IsSavePlain;

            return this.Prev;
        }
    }
    
    /// <summary>
    /// ウィザードの終了処理を行います
    /// </summary>
    public class Finished : UISequence
    {
        /// <summary>
        /// フォームを取得・設定します
        /// </summary>
        private ReportSetting.UI.FormFinished Form 
        {
            get
            {
                return base.Fm as ReportSetting.UI.FormFinished;
            }

            set
            {
                base.Fm = value;
            }
        }

        /// <summary>
        /// Finishedクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="prev">前に実行したシーケンスです</param>
        public Finished(Sequence prev) : base(prev, null)
        {
            Logger.Instance.Debug(string.Empty);
            // After this final page, the next step returned is TerminateUI.
            this.Next = new TerminateUI();
            this.Form = new ReportSetting.UI.FormFinished();
        }
        
        /// <summary>
        /// バージョン情報を設定します
        /// </summary>
        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }

        /// <summary>
        /// 実行メソッド
        /// </summary>
        /// <returns>シーケンスのインスタンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace(string.Empty);
            SetVersionInfo();
            return base.Run();
        }
    }
}

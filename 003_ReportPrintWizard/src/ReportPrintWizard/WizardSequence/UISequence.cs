/*
 * Runs the interactive wizard. Each UISequence step owns a modal form, and Run shows it and maps
 * the dialog result to the next step: Yes validates and moves forward, No goes back through
 * DecisionBack, and Cancel ends the wizard with TerminateUI and IsCanceled set. MainUI.Execute
 * drives the loop. It hands each step the shared Prop, the last window position and the connection
 * state, binds database delegates to its one RDBConnection according to the step's Try* flags, and
 * disconnects when the loop ends. The license state decides whether the license step is shown or
 * skipped, both forward and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ReportETLConfigure.Log;
using ReportETLConfigure;
using ReportETLConfigure.DB;

using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;

using Wizard.Connection.PrintWizard;
namespace ReportPrintWizard.WizardSequence
{
    /// <summary>
    /// Base for dialog steps. Fm is the form that Run shows, and it must be set before Location or
    /// Run is used.
    /// </summary>
    public class UISequence : Sequence
    {
        protected Form _fm = null;

        public static UISequence CreateMain(FormMain fm)
        {
            return new MainUI(fm);
        }


        public Form Fm
        {
            get
            {
                return this._fm;
            }

            protected set
            {
                this._fm = value;
            }
        }

        /// <summary>
        /// Reads and writes the form's position, so window placement carries over from one step to
        /// the next.
        /// </summary>
        public Point Location
        {
            get
            {
                return this.Fm.Location;
            }
            set
            {
                this.Fm.Location = value;
            }
        }

        /// <summary>
        /// The wizard loop stops on the type alone, so TerminateUI has no form and is never run.
        /// </summary>
        public bool IsTerminate
        {
            get
            {
                return this is TerminateUI;
            }
        }

        public bool IsCanceled { get; protected set; }

        public UISequence(Sequence prev = null, Sequence next = null) : base(prev, next)
        {

        }

        /// <summary>
        /// Stores prop through the base class, places the form where the previous one was, and
        /// records whether the connection is open.
        /// </summary>
        public virtual void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            base.SetProperty(prop);

            //結果を受け取ってFormにわたす
            this.Location = location;

            IsDbCon = isDbCon;
        }

        public virtual void SetVersionInfo()
        {
            // Steps that call SetVersionInfo must override it, because the base version throws.
            throw new InvalidOperationException(this.ToString());
        }
        /// <summary>
        /// Runs Validation before going back so the current inputs are copied into Prop. A failure
        /// is only logged at Debug level and does not block the move.
        /// </summary>
        public override Sequence DecisionBack()
        {
            try
            {
                Validation();
            }
            catch (Exception e)
            {
                Logger.Instance.Debug(e.Message);
            }

            return base.DecisionBack();
        }
        public virtual UISequence Run()
        {
            if (Fm == null)
            {
                throw new InvalidOperationException(this.ToString());
            }

            UISequence ret = null;

            // Blocks until the form closes, and the form's DialogResult chooses the next step.
            DialogResult dr = Fm.ShowDialog();
            switch (dr)
            {
                case DialogResult.Yes:
                    if (!Validation())
                    {
                        // Moving forward requires valid input. A false Validation throws, and
                        // MainUI.Execute turns that into a -1 exit code.
                        throw new InvalidOperationException(this.ToString());
                    }
                    ret = Next as UISequence;
                    break;
                case DialogResult.No:
                    ret = DecisionBack() as UISequence;
                    break;
                case DialogResult.Cancel:
                    ret = new TerminateUI();
                    IsCanceled = true;
                    break;
            }
            // Any other dialog result returns null.
            return ret;
        }
    }

    public class TerminateUI : UISequence
    {
        public TerminateUI() : base()
        {
            Logger.Instance.Debug("");
        }
    }

    public class MainUI : UISequence
    {
        private RDBConnection rdb;
        private FormMain Form
        {
            get
            {
                return (this.Fm as FormMain);
            }
            set
            {
                this.Fm = value;
            }
        }

        /// <summary>
        /// Creates WelcomeUI as the successor and links it back to this step. WelcomeUI's
        /// constructor in turn builds the following steps.
        /// </summary>
        public MainUI(FormMain fm = null) :base(null,new WelcomeUI())
        {
            Logger.Instance.Debug("");

            Form = fm;
            Next.Prev = this;

            // The one connection that all steps use through the injected delegates.
            rdb = new RDBConnection();
        }

        public override int Execute()
        {
            int code = 0;

            try
            {
                Point loc = Form.GetInitPosition();
                UISequence ui = this;
                
                while (!ui.IsTerminate)
                {
                    Logger.Instance.Trace("");

                    // Each step gets the current Prop before its delegates are bound and its form
                    // is shown. isDbCon reflects the live connection.
                    ui.SetProperty(this.Prop, loc, this.rdb.IsOpen);

                    //DBに対する処理　オーバーライドさせて専用処理つくる
                    if (ui.TryCon)
                    {
                        // All delegates are bound to this.rdb, so each step works on the same
                        // connection.
                        ui.SetTryCon(new Open(this.rdb.DbConnect));
                    }

                    if (ui.TryDiscon)
                    {
                        ui.SetTryDiscon(new Close(this.rdb.DbDisconnect));
                    }

                    if (ui.TryGetTerm)
                    {
                        ui.SetTermList(new GetTermList(this.rdb.DbGetTermList));
                    }

                    if (ui.TryGetInstance)
                    {
                        ui.SetInstanceList(new GetInstanceList(this.rdb.DbGetInstanceList));
                    }
                    if (ui.TryGetSystemBasic)
                    {
                        ui.SetSystemBasicList(new GetInstanceSystemInfoList(this.rdb.DbGetInstanceSystemBasicList));

                    }

                    UISequence next = ui.Run();

                    //キャンセル状態を保持する
                    IsCanceled = ui.IsCanceled;

                    // Prop and the window position pass on to whichever step comes next, including
                    // after going back.
                    Prop = ui.Prop;
                    loc = ui.Location;

                    ui = next;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                // Any exception from a step, including a failed Validation, ends the wizard with
                // -1.
                code = -1;

            }
            finally
            {
                // Disconnects on both the normal and the exception path.
                this.rdb.DbDisconnect();
            }

            return code;
        }

        /// <summary>
        /// MainUI shows no form. Its Run only hands control to WelcomeUI.
        /// </summary>
        public override UISequence Run()
        {
            Logger.Instance.Trace("");
            //do nothing

            return this.Next as UISequence;
        }
    }

    public class WelcomeUI : UISequence
    {
        private FormWelcome Form
        {
            get
            {
                return (this.Fm as FormWelcome);
            }
            set
            {
                this.Fm = value;
            }
        }
        public WelcomeUI(Sequence prev = null) : base(prev)
        {
            Form = new FormWelcome();

            Next = new ChkLicenseUI(this);
        }

        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(this.ModuleVersion, this.ExpireDate);
        }


        /// <summary>
        /// With no license or an evaluation license, Next stays ChkLicenseUI. With a full license,
        /// the license step is skipped by pointing Next at a new SelectReportDBUI. Always returns
        /// true.
        /// </summary>
        public override bool Validation()
        {
           
            if (Prop.EnableLicenceInfo == null ||
                Prop.EnableLicenceInfo.IsEvaluationVersion())
            {
                //none
            }
            else
            {
                Next = new SelectReportDBUI(this);
            }
            return true;
            
        }
        public override UISequence Run()
        {
            Logger.Instance.Trace("");
            SetVersionInfo();

            return base.Run();
        }
    }

    public class ChkLicenseUI : UISequence
    {
        private FormChkLicense Form
        {
            get
            {
                return (this.Fm as FormChkLicense);
            }
            set
            {
                this.Fm = value;
            }
        }

        public ChkLicenseUI(Sequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Form = new FormChkLicense();
            Next = new SelectReportDBUI(this);

        }

        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(this.ModuleVersion, this.ExpireDate);
        }

        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            if (prop.LicenceKeys == null)
            {
                // LicenceKeys is created when missing, so the form always receives a list.
                prop.LicenceKeys = new List<LicenseInfo>();
            }

            Form.SetProperty(prop.LicenceKeys);
            base.SetProperty(prop, location, isDbCon);
        }

        /// <summary>
        /// The license form is shown only when there is no license or an evaluation one. Otherwise
        /// the step passes straight to Next without showing a form.
        /// </summary>
        public override UISequence Run()
        {
            Logger.Instance.Trace("");
            SetVersionInfo();

            UISequence ui = null;

            if (Prop.EnableLicenceInfo == null || 
                Prop.EnableLicenceInfo.IsEvaluationVersion())
            {
                ui = base.Run();
            }
            else
            {
                ui = Next as UISequence;
            }

            return ui;   
        }

        public override bool Validation()
        {
            //認証
            string key = Form.LicenseKey;
            // The typed key is wrapped in LicenseInfo and activated only when it is not already in
            // LicenceKeys. Validation never fails here.
            LicenseInfo li = new LicenseInfo(key);
            Logger.Instance.Debug(li.ToString());

            if (!Prop.LicenceKeys.Contains(li))
            {
                this.Prop.ActivateLicense(key);
            }
            return true;
        }
    }

    public class SelectReportDBUI : UISequence
    {
        private FormSelectReportDB Form
        {
            get
            {
                return (this.Fm as FormSelectReportDB);
            }
            set
            {
                this.Fm = value;
            }
        }

        /// <summary>
        /// Disconnect delegate stored by SetTryDiscon and called at the start of Run.
        /// </summary>
        private Close method = null;
        public SelectReportDBUI(Sequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Form = new FormSelectReportDB();
            Next = new SelectReportOutputInfoUI(this);

            TryCon =true;
            TryDiscon = true;
        }

        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(this.ModuleVersion, this.ExpireDate);
        }
        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            Form.SetProperty(prop.RDB);

            base.SetProperty(prop, location, isDbCon);
        }
        public override UISequence Run()
        {
            Logger.Instance.Trace("");

            // MainUI binds this delegate before every Run, so reaching or returning to this step
            // closes the current connection before the form reappears.
            if (this.method != null)
            {
                this.method();

                //DbCloseは一回のみ
                IsDbCon = false;
            }

            SetVersionInfo();

            return base.Run();
        }

        public override bool Validation()
        {
            Prop.RDB = Form.DbInfo;
            return true;
        }

        public override Sequence DecisionBack()
        {
            Sequence prev = null;
            // Coming from ChkLicenseUI, a full license goes two steps back to skip the license
            // form. Unlike the base class, this override does not run Validation.
            if (this.Prev is ChkLicenseUI)
            {
                //スキップして前に戻る
                if (Prop.EnableLicenceInfo == null||
                    Prop.EnableLicenceInfo.IsEvaluationVersion())
                {
                    prev = this.Prev;
                }
                else
                {
                    prev = this.Prev.Prev;
                }
            }
            else
            {
                prev = this.Prev;
            }

            return prev;
        }

        public override void SetTryCon(Open method)
        {
            // The connect delegate is handed to the form rather than kept by the step.
            Form.SetTryCon(method);
        }

        public override void SetTryDiscon(Close method)
        {
            this.method = method;
        }
    }

    public class SelectReportOutputInfoUI : UISequence
    {
        private FormSelectReportOutputInfo Form
        {
            get
            {
                return (this.Fm as FormSelectReportOutputInfo);
            }
            set
            {
                this.Fm = value;
            }
        }

        public SelectReportOutputInfoUI(Sequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Form = new FormSelectReportOutputInfo();
            Next = new SelectReportInstanceUI(this);

            TryGetTerm = true;
        }

        public override void SetVersionInfo()
        {
            Form.SetVersionInfoString(this.ModuleVersion, this.ExpireDate);
        }

        public override UISequence Run()
        {
            Logger.Instance.Trace("");

            SetVersionInfo();
            return base.Run();
        }

        public override void SetTermList(GetTermList method)
        {
            Form.SetGetTermList(method);
        }

        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            Form.Location = location;
            // Preloads the form with the earlier choices, so returning to this step keeps them.
            Form.SelectedTermId = prop.HistoryId;
            Form.OutPath = prop.OutPath;
            Form.Mode = prop.Mode;

            base.SetProperty(prop, location, isDbCon);
        }

        public override bool Validation()
        {
            bool result = true;

            int tid = Form.SelectedTermId;
            // int.MinValue marks no selected term, and Validation then fails. Dates, folder and
            // mode are still copied into Prop.
            if (int.MinValue.Equals(tid))
            {
                result = false;
            }
            else
            {
                Prop.HistoryId = tid;
            }

            Prop.OutputTermS = Form.Sd;
            Prop.OutputTermE = Form.Ed;
            Prop.OutPath = Form.OutPath;
            Prop.Mode = Form.Mode;

            return result;
        }
    }
}

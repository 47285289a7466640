/*
 * Collects the report database's server, database name and authentication in one wizard step and
 * tries a connection before the user may move on. The caller sets the starting settings with
 * SetProperty and the connect routine with SetTryCon before showing the form. Shown copies the
 * settings into the controls. Next validates and connects using a fresh DbConnectInfo, and closes
 * with Yes only on success. Prev closes with No, and Cancel and the close box go through the
 * wizard's cancel prompt in FormClosing, which canClose bypasses.
 */
using System;
using System.Windows.Forms;
using ReportPrintWizard.WizardSequence;
using ReportPrintWizard.Properties;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;

namespace ReportPrintWizard.UI
{
    /// <summary>
    /// 帳票専用設定データベース設定用フォーム。
    /// </summary>
    public partial class FormSelectReportDB : Form
    {
        #region プロパティ

        /// <summary>フォーム終了を許可するか。</summary>
        private bool canClose { get; set; }

        /// <summary>このフォームで接続したか。</summary>
        private bool isConnected { get; set; }

        /// <summary>接続処理</summary>
        private event Open Method;

        /// <summary>DB接続定義プロパティ</summary>
        public DbConnectInfo DbInfo { get; private set; }

        /// <summary>入力検証メッセージ。</summary>
        public string ValidMsg { get; private set; }

        #endregion

        #region コンストラクタ
        public FormSelectReportDB()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラー

        /// <summary>
        /// フォーム表示後
        /// </summary>
        private void FormSelectReportDB_Shown(object sender, EventArgs e)
        {
            // SelectReportDBUI disconnects before every showing, so the form starts unconnected.
            this.canClose = false;
            this.isConnected = false;

            // DbInfo must have been set with SetProperty before the form is shown; every control
            // here is filled from it, and a null DbInfo would throw.
            this.textBoxServer.Text = DbInfo.Server;
            this.textBoxDBName.Text = DbInfo.Name;
            // The check box means SQL Server authentication, so it is the inverse of AuthWindows;
            // the credential group is enabled to match, as CheckedChanged keeps it afterwards.
            this.checkBoxUseSQLAuth.Checked = !DbInfo.AuthWindows;
            this.groupBoxUseSQLAuth.Enabled = this.checkBoxUseSQLAuth.Checked;
            this.textBoxUser.Text = DbInfo.UserPlain;
            this.textBoxPassword.Text = DbInfo.PassPlain;
            this.checkBoxPassword.Checked = DbInfo.IsSavePlain;
        }

        /// <summary>
        /// 前へボタンクリック時
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            // canClose lets FormClosing pass without the cancel prompt; No tells the caller to
            // step back.
            this.canClose = true;
            this.DialogResult = DialogResult.No;

            this.Close();
        }

        /// <summary>
        /// 次へボタンクリック時
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (this.Validation())
            {
                this.canClose = true;

                // Yes tells the caller that DbInfo now holds settings that connected.
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else
            {
                Logger.Instance.Error(this.ValidMsg);
                MessageBox.Show(this, this.ValidMsg, Resources.Type_Error, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // None keeps the dialog open so the user can correct the input and press Next
                // again.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// キャンセルボタンクリック時
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose stays false here, so FormClosing shows the wizard's cancel prompt.
            this.Close();
        }

        /// <summary>
        /// SQL Server認証を使用する(W)
        /// </summary>
        private void checkBoxUseSQLAuth_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBoxUseSQLAuth.Enabled = this.checkBoxUseSQLAuth.Checked;
        }

        /// <summary>
        /// フォームが閉じられる時
        /// </summary>
        private void FormSelectReportDB_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prev and Next set canClose before calling Close, so their closes skip the prompt.
            if (!canClose)
            {
                // Cancel button and close box: closing goes ahead only when the prompt returns Cancel.
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);

                if (this.DialogResult != DialogResult.Cancel)
                    e.Cancel = true; // フォームを閉じない
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力検証と接続。入力は別のオブジェクトで試し、接続できたときだけ DbInfo に反映する。
        /// </summary>
        bool Validation()
        {
            // isConnected is reset only in Shown, so a connection made during this showing blocks
            // another attempt until the form is shown again.
            if (this.isConnected)
            {
                this.ValidMsg = Resources.MsgErrReportDBisAleadyConnecting;
                return false;
            }

            DbConnectInfo tempprop = new DbConnectInfo(DbInfo.DesignDataSource);
            // Server and database names are trimmed; user and password are copied as typed, and
            // only when SQL Server authentication is chosen.
            tempprop.Server = this.textBoxServer.Text.Trim();
            tempprop.Name = this.textBoxDBName.Text.Trim();
            tempprop.AuthWindows = !this.checkBoxUseSQLAuth.Checked;
            if (!tempprop.AuthWindows)
            {
                tempprop.UserPlain = this.textBoxUser.Text;
                tempprop.PassPlain = this.textBoxPassword.Text;
            }
            tempprop.IsSavePlain = this.checkBoxPassword.Checked;
            tempprop.IsEnable = true;

            string message = "";
            // IsEnableDbInfo reports its failure text through message; on false no connection is
            // tried.
            if (!WizardSeqAction.IsEnableDbInfo(tempprop, ref message))
            {
                this.ValidMsg = message;
                return false;
            }

            if (null == Method)
            {
                // SetTryCon must be called before the form is shown.
                throw new InvalidOperationException("TryCon Property not True");
            }

            // テスト接続
            try
            {
                // SetTryCon assigns a single connect routine; its bool result becomes isConnected,
                // and any exception it throws becomes the message shown to the user.
                this.isConnected = Method(tempprop);
            }
            catch (Exception ex)
            {
                this.ValidMsg = ex.Message;
                return false;
            }
            if (!this.isConnected)
            {
                this.ValidMsg = Resources.MsgErrDBServerNameEmpty;
                return false;
            }

            DbInfo = tempprop;
            return true;
        }

        /// <summary>
        /// 接続定義を設定する。
        /// </summary>
        public void SetProperty(DbConnectInfo dbInfo)
        {
            // The form never writes to the passed object; a successful Next swaps in a new one, so
            // callers must read DbInfo back rather than rely on their own reference.
            this.DbInfo = dbInfo;
        }

        /// <summary>
        /// 接続処理を設定する。
        /// </summary>
        public void SetTryCon(Open method)
        {
            this.Method = method;
        }

        /// <summary>
        /// バージョン情報を設定する。
        /// </summary>
        public void SetVersionInfoString(string version, string expireDate)
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }

        #endregion
    }
}

/*
 * Lets the user turn on a second database connection, fill in its server, database, credentials
 * and design data source name, and test it before the wizard moves on. The caller must set Prop
 * before the form is shown, because Shown copies Prop into the controls. Next runs Validation,
 * which builds a temporary DbConnectInfo, test-connects it through WizardSeqAction.IsEnableDbInfo,
 * and copies the fields back into Prop only on success. The canClose flag steers FormClosing: Prev
 * and Next set it before closing, while Cancel and the window's close box go through
 * WizardSeqAction.CancelButtonClick, which can stop the close. DialogResult Yes means forward and
 * No means back.
 */
using System;
using System.Windows.Forms;
using ReportPrintWizard.WizardSequence;
using ReportPrintWizard.Properties;
using ReportETLConfigure.ETL;

namespace ReportPrintWizard.UI
{
    /// <summary>
    /// デザインデータソース設定用フォーム。
    /// </summary>
    public partial class FormSelectDesignDataSource : Form
    {
        #region プロパティ

        /// <summary>フォーム終了を許可するか。</summary>
        private bool canClose { get; set; }

        /// <summary>DB接続定義プロパティ</summary>
        public DbConnectInfo Prop { get; set; }

        /// <summary>入力検証メッセージ。</summary>
        public string ValidMsg { get; private set; }

        #endregion

        #region コンストラクタ
        public FormSelectDesignDataSource()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラー

        /// <summary>
        /// フォーム表示後
        /// </summary>
        private void FormSelectDesignDataSource_Shown(object sender, EventArgs e)
        {
            // Reset on each showing, so any close not started by Prev or Next goes through the
            // cancel confirmation in FormClosing.
            this.canClose = false;

            // Setting Checked raises CheckedChanged only when the value changes. The designer
            // default is checked, so only a false IsEnable runs the handler that disables
            // groupBoxExt.
            this.checkBoxUseExtDataSource.Checked = Prop.IsEnable;

            if (this.checkBoxUseExtDataSource.Checked)
            {
                // 2つ目のデータベース設定
                this.checkBoxUseSQLAuth.Checked = !Prop.AuthWindows;
                // Set explicitly for the same reason: the designer starts this checkbox checked
                // with the group disabled, so when AuthWindows is false the Checked assignment
                // changes nothing and no handler would enable the group.
                this.groupBoxUseSQLAuth.Enabled = this.checkBoxUseSQLAuth.Checked;
                this.checkBoxPassword.Checked = Prop.IsSavePlain;
                textBoxEXTDataSource.Text = Prop.DesignDataSource;
                this.textBoxEXTServer.Text = Prop.Server;
                this.textBoxEXTDBName.Text = Prop.Name;
                this.textBoxExtUser.Text = Prop.UserPlain;
                this.textBoxExtPassword.Text = Prop.PassPlain;
            }
            else
            {
                // The designer default is checked, so this raises the handler, which disables the
                // credentials group; the text boxes stay empty.
                this.checkBoxUseSQLAuth.Checked = false;
            }
        }

        /// <summary>
        /// 前へボタンクリック時
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            // canClose is set before Close so FormClosing lets the form close without the cancel
            // prompt.
            this.canClose = true;
            this.DialogResult = DialogResult.No;

            this.Close();
        }

        /// <summary>
        /// 次へ(終了)ボタンクリック時
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Validation writes Prop.IsEnable even when it fails.
            if (this.Validation())
            {
                this.canClose = true;

                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else
            {
                MessageBox.Show(this, this.ValidMsg, Resources.Type_Error, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // Keeps the dialog open so the user can correct the input.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// キャンセルボタンクリック時
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose stays false, so FormClosing decides through
            // WizardSeqAction.CancelButtonClick.
            this.Close();
        }

        /// <summary>
        /// ２つ目のデータソースを使用する
        /// </summary>
        private void checkBoxUseExtDataSource_CheckedChanged(object sender, EventArgs e)
        {
            // checkBoxUseExtDataSource sits on the form, not inside groupBoxExt, so disabling the
            // group never disables this checkbox.
            this.groupBoxExt.Enabled = this.checkBoxUseExtDataSource.Checked;
            this.checkBoxUseExtDataSource.Enabled = true;
        }

        /// <summary>
        /// SQL Server認証を使用する(W)
        /// </summary>
        private void checkBoxUseSQLAuth_CheckedChanged(object sender, EventArgs e)
        {
            // checkBoxUseSQLAuth is a child of groupBoxExt, not of groupBoxUseSQLAuth, so it stays
            // usable when the inner group is disabled.
            this.groupBoxUseSQLAuth.Enabled = this.checkBoxUseSQLAuth.Checked;
            this.checkBoxUseSQLAuth.Enabled = true;
        }

        /// <summary>
        /// 参照ボタンクリック
        /// </summary>
        private void buttonOpenComputerDialog_Click(object sender, EventArgs e)
        {
            try
            {
                // Configured to browse for computers from the network neighborhood; the chosen
                // computer's display name becomes the server name.
                Wizard.UI.Custom.FolderBrowser fb = new Wizard.UI.Custom.FolderBrowser();

                fb.SetOptionField((int)Wizard.UI.Custom.Win32API.Shell32.BffStyles.RestrictToFilesystem, false);
                fb.SetOptionField((int)Wizard.UI.Custom.Win32API.Shell32.BffStyles.RestrictToDomain, false);
                fb.SetOptionField((int)Wizard.UI.Custom.Win32API.Shell32.BffStyles.NewDialogStyle, false);
                fb.SetOptionField((int)Wizard.UI.Custom.Win32API.Shell32.BffStyles.BrowseForComputer, true);
                fb.StartLocation = Wizard.UI.Custom.FolderBrowser.FolderID.NetworkNeighborhood;

                if (fb.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxEXTServer.Text = fb.DisplayPath;
                }
            }
            catch (Exception ex)
            {
                // The message is the text and the full exception string is the caption.
                System.Windows.Forms.MessageBox.Show(ex.Message, ex.ToString());
            }
        }

        /// <summary>
        /// パスワードを暗号化せずに保存する
        /// </summary>
        private void checkBoxPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Written straight into Prop on each toggle, unlike the other fields, so it persists
            // even if the user goes back or cancels.
            this.Prop.IsSavePlain = this.checkBoxPassword.Checked;
        }

        /// <summary>
        /// フォームが閉じられる時
        /// </summary>
        private void FormSelectDesignDataSource_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                // Any result other than Cancel vetoes the close and leaves the wizard open.
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);

                if (this.DialogResult != DialogResult.Cancel)
                    e.Cancel = true; // フォームを閉じない

                return;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 検証
        /// </summary>
        bool Validation()
        {
            bool isValid = false;

            // Stored before the test, so an unchecked box is saved even though nothing else is
            // checked.
            this.Prop.IsEnable = this.checkBoxUseExtDataSource.Checked;

            if (this.checkBoxUseExtDataSource.Checked)
            {
                // A temporary object means a failed test leaves Prop's existing connection values
                // untouched.
                DbConnectInfo tempprop = new DbConnectInfo("ExtraUserDB");
                tempprop.Server = this.textBoxEXTServer.Text;
                tempprop.Name = this.textBoxEXTDBName.Text;
                tempprop.UserPlain = this.textBoxExtUser.Text;
                tempprop.PassPlain = this.textBoxExtPassword.Text;
                tempprop.DesignDataSource = this.textBoxEXTDataSource.Text;
                tempprop.AuthWindows = !this.checkBoxUseSQLAuth.Checked;
                tempprop.IsEnable = this.checkBoxUseExtDataSource.Checked;

                // Filled by IsEnableDbInfo on failure and shown by buttonNext_Click through
                // ValidMsg.
                string message = "";

                // テスト接続
                if (WizardSeqAction.IsEnableDbInfo(tempprop, ref message))
                {
                    isValid = true;

                    this.Prop.Server = tempprop.Server;
                    this.Prop.Name = tempprop.Name;
                    this.Prop.UserPlain = tempprop.UserPlain;
                    this.Prop.PassPlain = tempprop.PassPlain;
                    this.Prop.DesignDataSource = tempprop.DesignDataSource;
                    // IsEnable was set above and IsSavePlain by the checkbox handler, so neither
                    // is copied here.
                    this.Prop.AuthWindows = tempprop.AuthWindows;
                }
                else
                {
                    this.ValidMsg = message;
                }
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// バージョン情報を設定する。
        /// </summary>
        public void SetVersionInfoString(string version, string expireDate)
        {
            // Replaces the designer placeholder texts shown in the button panel.
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }

        #endregion
    }
}

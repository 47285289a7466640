/*
 * Runs the wizard step that collects the archive database connection settings, a base date and a
 * months-per-term count. The caller fills the form through DbInfo and supplies the connection
 * delegate with SetTryCon before showing it. Next copies the text boxes into the stored
 * DbConnectInfo, checks the result with WizardSeqAction.IsEnableDbInfo and then calls the
 * delegate. The canClose flag decides whether FormClosing lets the form close or first asks
 * WizardSeqAction.CancelButtonClick. The outcome is read from DialogResult: No for back, Yes for
 * next, and Cancel for an accepted cancel.
 */
using System;
using System.Windows.Forms;
using ReportSetting.WizardSequence;
using ReportSetting.Properties;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;

namespace ReportSetting.UI
{
    /// <summary>
    /// アーカイブDB設定用フォーム。
    /// </summary>
    public partial class FormSelectArchiveDB : Form
    {
        #region プロパティ

        /// <summary>フォーム終了を許可するか。</summary>
        private bool canClose { get; set; }

        /// <summary>アーカイブDB接続処理</summary>
        private Open method = null;

        /// <summary>アーカイブDB接続定義</summary>
        private DbConnectInfo dbInfo = null;

        /// <summary>入力検証メッセージ。</summary>
        public string ValidMsg { get; private set; }

        /// <summary>
        /// アーカイブDB接続定義。取得時は画面の入力内容を反映します。
        /// </summary>
        public DbConnectInfo DbInfo
        {
            get
            {
                // The getter writes the screen values into the object passed to the setter. The
                // setter must therefore run first, and the caller's own instance changes as well.
                this.dbInfo.Server = this.textBoxServer.Text;
                this.dbInfo.Name = this.textBoxDBName.Text;
                this.dbInfo.UserPlain = this.textBoxUser.Text;
                this.dbInfo.PassPlain = this.textBoxPassword.Text;
                this.dbInfo.IsSavePlain = this.checkBoxPassword.Checked;
                // An empty or null server marks the connection as unused; for example, Server ""
                // gives IsEnable false.
                this.dbInfo.IsEnable = !string.IsNullOrEmpty(this.dbInfo.Server);
                return this.dbInfo;
            }

            set
            {
                this.dbInfo = value;
                this.textBoxServer.Text = value.Server;
                this.textBoxDBName.Text = value.Name;
                this.textBoxUser.Text = value.UserPlain;
                this.textBoxPassword.Text = value.PassPlain;
                this.checkBoxPassword.Checked = value.IsSavePlain;
            }
        }

        /// <summary>基準日</summary>
        public DateTime BaseDate
        {
            // Drops the time of day, so 10:30 on a date comes back as midnight of that date.
            get { return this.dateTimePickerBaseDate.Value.Date; }
            set { this.dateTimePickerBaseDate.Value = value; }
        }

        /// <summary>1タームの月数</summary>
        public int CollectUnit
        {
            get { return (int)this.numericUpDownCollectUnit.Value; }
            // NumericUpDown throws if the value lies outside its Minimum/Maximum, and the getter
            // truncates the decimal to int.
            set { this.numericUpDownCollectUnit.Value = value; }
        }

        #endregion

        #region コンストラクタ
        public FormSelectArchiveDB()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラー

        /// <summary>
        /// フォーム表示後
        /// </summary>
        private void FormSelectArchiveDB_Shown(object sender, EventArgs e)
        {
            // From here on, any close that does not come from Next or Back goes through the cancel
            // confirmation in FormClosing.
            this.canClose = false;
        }

        /// <summary>
        /// 前へボタンクリック時
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            // Set before Close so that FormClosing skips the cancel confirmation.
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

                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else
            {
                MessageBox.Show(this, this.ValidMsg, Resources.Type_Error, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // None keeps the form open after a failed check so the user can correct the input.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// キャンセルボタンクリック時
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose is still false here, so FormClosing asks for confirmation; the title-bar
            // close takes the same path.
            this.Close();
        }

        /// <summary>
        /// フォームが閉じられる時
        /// </summary>
        private void FormSelectArchiveDB_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);

                // Any answer other than Cancel keeps this wizard step on screen.
                if (this.DialogResult != DialogResult.Cancel)
                    e.Cancel = true; // フォームを閉じない
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// アーカイブDB接続処理を設定する。
        /// </summary>
        public void SetTryCon(Open method)
        {
            this.method = method;
        }

        /// <summary>
        /// 検証(入力チェックとアーカイブDBへの接続)
        /// </summary>
        bool Validation()
        {
            bool isValid = false;
            string message = "";
            DbConnectInfo info = this.DbInfo;

            if (WizardSeqAction.IsEnableDbInfo(info, ref message))
            {
                try
                {
                    // Reached only when the input check passed. method must have been set with
                    // SetTryCon, and a false result keeps the message left by the check.
                    isValid = this.method(info);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex.Message);
                    // A thrown error is logged and its text becomes the message shown to the user.
                    message = ex.Message;
                }
            }

            this.ValidMsg = message;
            return isValid;
        }

        /// <summary>
        /// バージョン情報を設定する。
        /// </summary>
        public void SetVersionInfoString(string version, string expireDate)
        {
            // Both strings replace the designer's placeholder label texts unchanged.
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }

        #endregion
    }
}

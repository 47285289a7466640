using System;
using System.Windows.Forms;
using ReportSetting.WizardSequence;

namespace ReportSetting.UI
{
    /// <summary>
    /// ウィザード完了フォームクラス
    /// </summary>
    public partial class FormFinished : Form
    {
        /// <summary>
        /// [完了]ボタン押下に伴うフォームクローズ実施任意判定フラグ
        /// </summary>
        private bool canClose { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormFinished()
        {
            InitializeComponent();
        }

        /// <summary>
        /// バージョン情報文言等格納
        /// </summary>
        /// <param name="version">文言:バージョン名称</param>
        /// <param name="expireDate">文言:バージョン有効期限</param>
        public void SetVersionInfoString(string version, string expireDate)
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }
        #region control event

        /// <summary>
        /// [完了]ボタン押下イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Set before Close so FormClosing skips the cancel confirmation; only this path closes
            // without asking.
            canClose = true;
            DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタン押下イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, but closing still passes through
            // FormClosing, which asks CancelButtonClick for confirmation.
            this.Close();
        }

        /// <summary>
        /// [戻る]ボタン押下イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント</param>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            canClose = true;
            DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// フォームクローズ時 未ボタン実施時ハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント</param>
        private void FormFinished_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.canClose)
            {
                // Reached by Cancel, the title-bar close box or any other close. Any answer other
                // than Cancel keeps the form open.
                DialogResult = WizardSeqAction.CancelButtonClick(this);
                if (DialogResult != DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// フォーム初回表示時ハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント</param>
        private void FormFinished_Shown(object sender, EventArgs e)
        {
            // Reset on each showing so that only a Next click set afterwards lets the form close
            // unasked.
            this.canClose = false;
        }
        #endregion control event
    }
}

/*
 * Runs the license step of the wizard as a dialog: the user types a key split across five boxes,
 * and the key is checked against a license list before the wizard moves on. The caller passes the
 * license list with SetProperty before showing the form; otherwise the empty list from the
 * constructor is used. Next joins the boxes and validates them through
 * WizardSeqAction.IsEnableLicense. On success it stores LicenseKey and returns Yes; on failure it
 * shows ValidMsg and keeps the form open. Prev returns No. A close started any other way goes
 * through FormClosing, which asks WizardSeqAction.CancelButtonClick whether to really close.
 */
using ReportETLConfigure;
using ReportSetting.Properties;
using ReportSetting.WizardSequence;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportSetting.UI
{
    public partial class FormChkLicense : Form
    {
        /// <summary>
        /// Next and Prev set this to true just before they close, so FormClosing skips the cancel
        /// confirmation; Shown resets it to false each time the form appears.
        /// </summary>
        private bool canClose { get; set; }
        /// <summary>
        /// ライセンス
        /// </summary>
        private List<LicenseInfo> lis;

        /// <summary>
        /// 認証済みのライセンスキー
        /// </summary>
        public string LicenseKey { get; private set; }

        /// <summary>
        /// 妥当性エラーメッセージ
        /// </summary>
        public string ValidMsg { get; private set; }

        /// <summary>
        /// 妥当性チェック
        /// </summary>
        /// <returns>妥当性チェック結果</returns>
        private bool Validation()
        {
            bool ret = true;
            // Empty boxes add nothing to the key, so five empty boxes give an empty string, which
            // Validation(string) turns into the evaluation key.
            string licenseKey =
                this.textBoxLicense1.Text +
                this.textBoxLicense2.Text +
                this.textBoxLicense3.Text +
                this.textBoxLicense4.Text +
                this.textBoxLicense5.Text;

            ret = Validation(licenseKey);

            return ret;
        }
        /// <summary>
        /// 妥当性チェック
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Validation(string key)
        {
            bool ret = false;

            LicenseInfo licenseKey = null;
            // A null or empty key is replaced by the evaluation key from the resources, so a blank
            // entry is still checked against the license list.
            if (string.IsNullOrEmpty(key))
            {
                //体験版
                licenseKey = new LicenseInfo(Resources.VALUE_LICENSEKEY_EVALUATION);
            }
            else
            {
                licenseKey = new LicenseInfo(key);
            }

            String errorMsg = String.Empty;

            // IsEnableLicense fills errorMsg through the ref parameter when it rejects the key.
            ret = WizardSeqAction.IsEnableLicense(lis, licenseKey, ref errorMsg);
            if (ret)
            {
                // Only success updates LicenseKey and only failure updates ValidMsg, so each keeps
                // its value from an earlier attempt until overwritten.
                this.LicenseKey = licenseKey.LicenseKey;
            }
            else
            {
                this.ValidMsg = errorMsg;
            }

            return ret;

        }

        /// <summary>
        /// バージョン情報を反映
        /// </summary>
        /// <param name="version">バージョン情報</param>
        /// <param name="expireDate">有効期限情報</param>
        public void SetVersionInfoString(string version, string expireDate)
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }
        /// <summary>
        /// 画面に引き継ぎデータを設定する
        /// </summary>
        /// <param name="lis"></param>
        public void SetProperty(List<LicenseInfo> lis)
        {
            //---------
            // 情報設定
            //---------
            this.lis = lis;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormChkLicense()
        {
            // Starts with an empty list so Validation can run even if SetProperty is never called.
            this.lis = new List<LicenseInfo>();
            InitializeComponent();
        }

        /// <summary>
        /// [戻る]ボタンをクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.canClose = true;
            // 対象データを初期化
            DialogResult = DialogResult.No;
            // Formを閉じる
            Close();
        }

        /// <summary>
        /// [次へ]ボタンをクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // 妥当性チェック
            bool chk = Validation();
            if (chk)
            {
                this.canClose = true;
                // 対象データを初期化
                DialogResult = DialogResult.Yes;
                // Formを閉じる
                Close();
            }
            else
            {
                // Setting DialogResult to None afterwards keeps a modally shown form open, so the
                // user can correct the key and press Next again.
                MessageBox.Show(this, this.ValidMsg,
                    Resources.Type_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // 戻り値をクリアしてシーケンスを繰り返す
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// [キャンセル]ボタンをクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose stays false here, so FormClosing asks for confirmation before the form
            // closes.
            Close();
        }

        /// <summary>
        /// ライセンスキー入力テキストボックスのクリアボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.textBoxLicense1.Text = "";
            this.textBoxLicense2.Text = "";
            this.textBoxLicense3.Text = "";
            this.textBoxLicense4.Text = "";
            this.textBoxLicense5.Text = "";
        }

        /// <summary>
        /// ライセンスキー入力テキストボックス
        /// 1つ目のテキスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicense1_TextChanged(object sender, EventArgs e)
        {
            // Handles a whole key pasted into the first box by splitting it into five groups of 5.
            // For example, a 27-character paste fills boxes 1 to 5 with characters 0–24, and the
            // last 2 characters are dropped.
            if (this.textBoxLicense1.Text.Length >= 25)
            {
                string t = this.textBoxLicense1.Text;
                // Each assignment raises that box's TextChanged, and those handlers move focus
                // from box to box. The final Focus call leaves focus on Next.
                this.textBoxLicense1.Text = t.Substring(0, 5);
                this.textBoxLicense2.Text = t.Substring(5, 5);
                this.textBoxLicense3.Text = t.Substring(10, 5);
                this.textBoxLicense4.Text = t.Substring(15, 5);
                this.textBoxLicense5.Text = t.Substring(20, 5);
                this.buttonNext.Focus();
            }
            else
                // テキスト入力最大数に達したらフォーカスを次の入力欄に移す
            if (this.textBoxLicense1.Text.Length >= 5)
            {
                // しかし仕様でセット出来てしまうので、強制的に制限
                this.textBoxLicense2.Focus();
                // For text of 5 to 24 characters, only the first 5 are kept. For example, an
                // 8-character paste loses its last 3 characters.
                this.textBoxLicense1.Text = this.textBoxLicense1.Text.Substring(0, 5);
            }
        }

        /// <summary>
        /// ライセンスキー入力テキストボックス
        /// ２つ目のテキスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicense2_TextChanged(object sender, EventArgs e)
        {
            // テキスト入力最大数に達したらフォーカスを次の入力欄に移す
            if (textBoxLicense2.Text.Length >= 5)
            {
                // Boxes 2 to 5 only move focus and never truncate, so extra characters typed there
                // stay in the joined key.
                textBoxLicense3.Focus();
            }
        }

        /// <summary>
        /// ライセンスキー入力テキストボックス
        /// ３つ目のテキスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicense3_TextChanged(object sender, EventArgs e)
        {
            // テキスト入力最大数に達したらフォーカスを次の入力欄に移す
            if (textBoxLicense3.Text.Length >= 5)
            {
                textBoxLicense4.Focus();
            }
        }

        /// <summary>
        /// ライセンスキー入力テキストボックス
        /// ４つ目のテキスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicense4_TextChanged(object sender, EventArgs e)
        {
            // テキスト入力最大数に達したらフォーカスを次の入力欄に移す
            if (textBoxLicense4.Text.Length >= 5)
            {
                textBoxLicense5.Focus();
            }
        }

        /// <summary>
        /// ライセンスキー入力テキストボックス
        /// ５つ目のテキスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicense5_TextChanged(object sender, EventArgs e)
        {
            // テキスト入力最大数に達したらフォーカスを次の入力欄に移す
            if (textBoxLicense5.Text.Length >= 5)
            {
                this.buttonNext.Focus();
            }
        }

        private void FormChkLicense_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (canClose == false)
            {
                // The confirmation result becomes the form's DialogResult. Any value other than
                // Cancel aborts the close and leaves the wizard on this step.
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);
                if (this.DialogResult != DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void FormChkLicense_Shown(object sender, EventArgs e)
        {
            // Resetting the flag here makes a later close without Next or Prev, such as the title
            // bar close button, ask for confirmation again.
            this.canClose = false;
        }
    }
}

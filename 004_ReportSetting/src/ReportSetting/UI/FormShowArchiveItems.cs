/*
 * Wizard page that lists the archive's monitor items in a checked list and lets the user pick
 * which ones to store, plus a sampling interval in minutes. The owner must call SetTryGet and
 * assign Et before the form is shown. On Shown, the delegate fills the list, and items already in
 * Et.TargetItems come up checked. Reading Et afterwards copies the checked names back into
 * TargetItems. Prev and Next set canClose, so FormClosing lets them through with No or Yes, while
 * Cancel and the window's close box go through the cancel prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ReportSetting.WizardSequence;
using ReportSetting.Properties;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;

namespace ReportSetting.UI
{
    /// <summary>
    /// アーカイブ監視項目選択用フォーム。
    /// </summary>
    public partial class FormShowArchiveItems : Form
    {
        #region プロパティ

        /// <summary>フォーム終了を許可するか。</summary>
        private bool canClose { get; set; }

        /// <summary>監視項目リスト取得処理</summary>
        private GetMonitorItemList method = null;

        /// <summary>抽出設定</summary>
        private Extraction et = null;

        /// <summary>
        /// 抽出設定。取得時はチェックした監視項目を対象項目に反映します。
        /// </summary>
        public Extraction Et
        {
            get
            {
                // When the list is empty, for instance because fetching items failed, the stored
                // targets are left as they were rather than cleared.
                if (this.et != null && this.checkedListBoxItems.Items.Count > 0)
                {
                    this.et.TargetItems.Clear();
                    // Each checked name becomes a new TargetItem, replacing the whole previous
                    // selection.
                    this.et.TargetItems.AddRange(this.checkedListBoxItems.CheckedItems.Cast<string>().Select(r => new TargetItem(r)));
                }
                return this.et;
            }

            set
            {
                this.et = value;
            }
        }

        /// <summary>サンプリング間隔(分)</summary>
        public int SamplingInterval
        {
            // The control is limited to 1 through 1440 minutes; assigning a value outside that
            // range throws ArgumentOutOfRangeException.
            get { return (int)this.numericUpDownInterval.Value; }
            set { this.numericUpDownInterval.Value = value; }
        }

        #endregion

        #region コンストラクタ
        public FormShowArchiveItems()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラー

        /// <summary>
        /// フォーム表示後 アーカイブの監視項目を取得し、対象項目にチェックを付ける
        /// </summary>
        private void FormShowArchiveItems_Shown(object sender, EventArgs e)
        {
            // Reset on each showing so that closing without Prev or Next goes through the cancel
            // prompt.
            this.canClose = false;

            List<string> items = new List<string>();
            try
            {
                this.method(ref items);
            }
            catch (Exception ex)
            {
                // A failure is logged and reported, then the list is built from whatever items
                // holds, so the page still opens.
                Logger.Instance.Exception(ex.Message);
                MessageBox.Show(this, ex.Message, Resources.Type_Error, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            this.checkedListBoxItems.Items.Clear();
            foreach (string item in items)
            {
                // Matching is by exact, case-sensitive name: an archive item named "A" is checked
                // only if a target named "A" exists.
                this.checkedListBoxItems.Items.Add(item, this.et.TargetItems.Any(r => r.Name.Equals(item)));
            }
        }

        /// <summary>
        /// 前へボタンクリック時
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.canClose = true;
            this.DialogResult = DialogResult.No;

            this.Close();
        }

        /// <summary>
        /// 次へボタンクリック時
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.canClose = true;
            this.DialogResult = DialogResult.Yes;

            this.Close();
        }

        /// <summary>
        /// キャンセルボタンクリック時
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// フォームが閉じられる時
        /// </summary>
        private void FormShowArchiveItems_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                // The prompt's answer becomes the dialog result; anything other than Cancel keeps
                // the form open, so the wizard stays on this page.
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);

                if (this.DialogResult != DialogResult.Cancel)
                    e.Cancel = true; // フォームを閉じない
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 監視項目リスト取得処理を設定する。
        /// </summary>
        public void SetTryGet(GetMonitorItemList method)
        {
            this.method = method;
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

/*
 * A wizard step that lets the user check which report instances to process. When the form is
 * shown, it calls the injected GetInstanceList delegate with TermId and loads the results into
 * _iids, a dictionary that maps each instance to its checked flag. ReViewList rebuilds the list
 * view from _iids and applies per-column substring filters, and ItemChecked writes check changes
 * back to the dictionary. A message filter registered on Load catches right-clicks on the list
 * view header and opens a menu for filtering and select-all/clear; closing that menu stores the
 * filter and rebuilds the list. Prev and Next set canClose; any other close goes through
 * WizardSeqAction.CancelButtonClick.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ReportETLConfigure.DB;
using ReportETLConfigure.Log;
using ReportPrintWizard.WizardSequence;
using Wizard.UI.Custom;

namespace ReportPrintWizard.UI
{
    public partial class FormSelectReportInstance : Form, IMessageFilter
    {
        public FormSelectReportInstance()
        {
            InitializeComponent();
            // Starts empty; it is filled only in the Shown handler and in ItemChecked.
            _iids = new Dictionary<BomInstanceDATA, bool>();
            // Every column gets an empty entry so ReViewList and the menu can index any ColumnEnum
            // key without a missing-key exception; an empty string means no filter.
            _filterStringList = new Dictionary<ColumnEnum, string>()
            {
                {ColumnEnum.INSTANCE_NAME,"" },
                {ColumnEnum.COMPUTER_NAME,"" },
                {ColumnEnum.INSTANCE_TYPE,"" }
            };
            // The sorter is attached to the list view here, before any items are added.
            _listViewSorter = new Weltato.Common.Windows.Controls.ListViewSorter();
            _listViewSorter.ListView = listViewSelectInstance;
        }

        // リストビュー（ヘッダー）検索用文字列
        private Dictionary<ColumnEnum, string> _filterStringList;

        // コンテキストメニュー表示対象リストビューカラム
        private ColumnHeader _selectedColumnHeader = null;

        // インスタンスリスト
        private Dictionary<BomInstanceDATA, bool> _iids;

        // ソーター
        private Weltato.Common.Windows.Controls.ListViewSorter _listViewSorter = null;

        // リストビューヘッダーハンドル
        private IntPtr _listViewColumnHeaderHandle;

        /// <summary>
        /// Used only on the next Shown: when true, every fetched instance starts checked and
        /// PropSelected is ignored.
        /// </summary>
        private bool isInstanceSelectAll;

        private string ValidationErrorMsg
        {
            get;
            set;
        }

        /// <summary>
        /// TermId is passed to the delegate on Shown. PropSelected holds the InstanceIds to
        /// pre-check; it must be non-null when isInstanceSelectAll is false and the delegate
        /// returns instances.
        /// </summary>
        public int TermId { get; set; }
        public List<int> PropSelected { get; set; }

        /// <summary>
        /// Assigning with = inside the class replaces any previously attached handler, so only one
        /// fetch source is active.
        /// </summary>
        public event GetInstanceList Method;

        public bool IsInstanceSelectAll
        {
            // The getter does not read the flag the setter writes. It reports whether every
            // instance in _iids is checked: 3 instances with 3 checked gives true, and an empty
            // dictionary also gives true (0 equals 0).
            get { return this._iids.Count.Equals(SelectedInstance.Count); }
            set { this.isInstanceSelectAll = value; }
        }

        private bool canClose
        {
            get;
            set;
        }
        public List<BomInstanceDATA> SelectedInstance
        {
            // Collects the keys whose flag is true. The Contains check drops entries equal to one
            // already collected, so the result depends on how BomInstanceDATA defines equality.
            get
            {
                List<BomInstanceDATA> reList = new List<BomInstanceDATA>();
                foreach (var kv in _iids)
                {
                    if (kv.Value)
                    {
                        if (!reList.Contains(kv.Key))
                        {
                            reList.Add(kv.Key);
                        }
                    }
                }
                return reList;
            }
        }

        public List<string> SelectedInstanceNameList
        {
            get
            {
                // On a failed validation this returns an empty list, not null, and
                // ValidationErrorMsg holds the reason.
                if (Validation())
                {
                    return this.SelectedInstance.Select(r => r.InstanceName).ToList();
                }
                else
                {
                    return new List<String>();
                }
            }
        }
        /// <summary>
        /// インスタンスが選択されているか、その他検証
        /// </summary>
        /// <returns></returns>
        private bool Validation()
        {
            bool re = true;
            if (this.SelectedInstance.Count.Equals(0))
            {
                this.ValidationErrorMsg = Properties.Resources.MsgErrSelectInstance;
                re = false;
            }
            else
            {
                // Groups the selected InstanceIds and keeps the ids that occur more than once. For
                // example, ids 5, 7 and 5 give the group 5 with a count of 2, so validation fails
                // with the duplicate message.
                List<int> selInstIds = SelectedInstance.Select(r => r.InstanceId).ToList<int>()
                    .GroupBy(id => id).Where(id => id.Count() > 1)
                    .Select(group => group.Key).ToList();

                if (selInstIds.Count > 0)
                {
                    this.ValidationErrorMsg = Properties.Resources.MsgErrSelectInstanceDuplicate;
                    re = false;
                }
            }

            return re;
        }

        public void SetGetInstanceList(GetInstanceList method)
        {
            this.Method = method;
        }
        public void SetVersionInfoString(string version, string expireDate)
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }

        private void FormSelectReportInstance_Load(object sender, EventArgs e)
        {
            // イベント登録
            this.registFilterMessage();
        }

        private void FormSelectReportInstance_Shown(object sender, EventArgs e)
        {
            // Reset on every showing so that only Prev or Next can close the form without asking.
            this.canClose = false;

            // The fetch delegate must be set through SetGetInstanceList before the form is shown.
            if (this.Method == null)
            {
                throw new InvalidOperationException("TryGetInstance Property not True");
            }

            bool rebtnNextEnable = false;
            List<BomInstanceDATA> getInst = new List<BomInstanceDATA>();
            // If the delegate returns false, _iids is not cleared, so any earlier contents are
            // shown again.
            if (Method(this.TermId, ref getInst))
            {
                _iids.Clear();
                foreach (BomInstanceDATA r in getInst)
                {
                    if (!_iids.ContainsKey(r))
                    {
                        // 全選択が指定されている場合は
                        // 全選択状態でリストを表示する。
                        if (this.isInstanceSelectAll)
                        {
                            _iids.Add(r, true);
                        }
                        else
                        {
                            bool rcb = false;
                            if (this.PropSelected.Contains(r.InstanceId))
                            {
                                rcb = true;
                            }
                            _iids.Add(r, rcb);
                        }
                        // True once at least one instance has been added; with no instances, focus
                        // goes to Prev instead of Next.
                        rebtnNextEnable = true;
                    }
                }
            }

            ReViewList();

            if (!rebtnNextEnable)
                buttonPrev.Focus();
            else
                buttonNext.Focus();
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.canClose = true;
            DialogResult = DialogResult.No;
            Close();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (this.Validation())
            {
                this.canClose = true;
                DialogResult = System.Windows.Forms.DialogResult.Yes;
                Close();
            }
            else
            {
                Logger.Instance.Error(this.ValidationErrorMsg);
                MessageBox.Show(this, this.ValidationErrorMsg, Properties.Resources.Type_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Clearing DialogResult keeps the form open so the user can correct the selection.
                DialogResult = DialogResult.None;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose is left false here, so FormClosing asks WizardSeqAction.CancelButtonClick
            // whether to really close.
            Close();
        }

        /// <summary>
        /// テキストフィルター欄をクリックしたら、既定文字列を消す。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripTextBoxFilter_Click(object sender, EventArgs e)
        {
            if (this.toolStripTextBoxFilter.Text == Properties.Resources.VALUE_DetaultTextFilter)
            {
                this.toolStripTextBoxFilter.Text = "";
            }
        }

        /// <summary>
        /// テキストフィルターボックスでリターンキー入力時の処理
        /// リターンキーが入力されたら、メニューを閉じてインスタンスリストのフィルタリングを実行する
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void toolStripTextBoxFilter_KeyPress(object o, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // リターンキー
                case (char)Keys.Return:
                // Both Enter codes close the menu, which raises the Closing handler that applies
                // the filter.
                case (char)Keys.LineFeed:
                    this.contextMenuStripListViewHeader.Close();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// リストビューの項目にチェックが入ったら、
        /// 辞書データから消さないように、インスタンスデータを保持しておく
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewSelectInstance_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Tag holds the copy that ReViewList made. If no equal key is in _iids, the copy is
            // added first so the indexer below has an entry to set.
            BomInstanceDATA item = e.Item.Tag as BomInstanceDATA;
            if (item == null)
            {
                Logger.Instance.Error("Fatal Error listViewSelectInstance_ItemChecked");
                return;
            }
            if (!_iids.ContainsKey(item))
            {
                _iids.Add(item, false);
            }
            _iids[item] = e.Item.Checked;
        }

        private void ShowSelectedStatus()
        {
        }

        /// <summary>
        /// インスタンスリストを再表示する。
        /// 条件は辞書クラスでフィルタ処理を行う。
        /// </summary>
        private void ReViewList()
        {
            // Items.Clear runs before the null check, so the list is emptied even when there is
            // nothing to show.
            listViewSelectInstance.Items.Clear();

            if (this._iids == null)
                return; // 何もしない
            // The list is built from copies of the keys, and those copies become the item Tags.
            List<BomInstanceDATA> iidsWork = new List<BomInstanceDATA>();
            foreach (var kv in this._iids)
            {
                iidsWork.Add(new BomInstanceDATA(kv.Key));
            }

            foreach (var kv in iidsWork)
            {
                // Every non-empty filter must match (logical AND), using a case-sensitive ordinal
                // Contains on the raw values. For example, name filter "DB" with an empty host
                // filter keeps "DB01" but drops "db01".
                if (this._filterStringList[ColumnEnum.INSTANCE_NAME].Length > 0)
                {
                    if (!kv.InstanceName.Contains(this._filterStringList[ColumnEnum.INSTANCE_NAME]))
                    {
                        continue;
                    }
                }
                if (this._filterStringList[ColumnEnum.COMPUTER_NAME].Length > 0)
                {
                    if (!kv.HostName.Contains(this._filterStringList[ColumnEnum.COMPUTER_NAME]))
                    {
                        continue;
                    }
                }
                if (this._filterStringList[ColumnEnum.INSTANCE_TYPE].Length > 0)
                {
                    if (!kv.InstanceType.Contains(this._filterStringList[ColumnEnum.INSTANCE_TYPE]))
                    {
                        continue;
                    }
                }

                ListViewItem item = new ListViewItem();
                item.Checked = false;
                item.Tag = kv;
                // Trailing spaces are trimmed for display only; filtering above used the untrimmed
                // strings, and InstanceType is shown as is.
                item.Text = kv.InstanceName.TrimEnd();
                item.SubItems.Add(kv.HostName.TrimEnd());
                item.SubItems.Add(kv.InstanceType);
                // The checked state is restored only when the copy is found in _iids, which
                // depends on BomInstanceDATA equality.
                if (this._iids.ContainsKey(kv))
                {
                    item.Checked = this._iids[kv];
                }
                listViewSelectInstance.Items.Add(item);
            }
            ShowSelectedStatus();
        }

        /// <summary>
        /// リストビュー（ヘッダー）右クリック検出用メッセージフィルター登録
        /// </summary>
        private void registFilterMessage()
        {
            // メッセージフィルター登録
            Application.AddMessageFilter(this);

            // リストビュー（ヘッダー）のハンドルを取得
            this._listViewColumnHeaderHandle = Win32API.SendMessage(this.listViewSelectInstance.Handle, Win32API.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// This handler relies on PreFilterMessage having set _selectedColumnHeader before it
        /// showed the menu.
        /// </summary>
        private void contextMenuStripListViewHeader_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The column is matched by header Text, which maps the clicked header to its filter
            // key.
            var filters = new[]{
                new { ID = ColumnEnum.INSTANCE_NAME, Value = this.columnHeaderInstanceName.Text},
                new { ID = ColumnEnum.COMPUTER_NAME, Value = this.columnHeaderComputerName.Text},
                new { ID = ColumnEnum.INSTANCE_TYPE, Value = this.columnHeaderInstanceType.Text},
            };
            foreach (var filter in filters)
            {
                // 値が変わったら、filteringを呼び出す。
                if (this._selectedColumnHeader.Text == filter.Value)
                {
                    // The placeholder text counts as an empty filter. The list is rebuilt only
                    // when the stored value actually changes.
                    if (this._filterStringList[filter.ID] != (this.toolStripTextBoxFilter.Text != Properties.Resources.VALUE_DetaultTextFilter ? this.toolStripTextBoxFilter.Text : ""))
                    {
                        this._filterStringList[filter.ID] = this.toolStripTextBoxFilter.Text != Properties.Resources.VALUE_DetaultTextFilter ? this.toolStripTextBoxFilter.Text : "";
                        ReViewList();
                    }
                    break;
                }
            }
            // メニューを抜けたら、クリア
            this._selectedColumnHeader = null;
        }

        bool IMessageFilter.PreFilterMessage(ref Message msg)
        {
            // リストビュー（ヘッダー）以外のハンドルであればメソッドを抜ける
            if (this._listViewColumnHeaderHandle != msg.HWnd)
            {
                // Returning false lets every message not meant for the header pass on unchanged.
                return false;
            }

            // メッセージ判定
            switch (msg.Msg)
            {
                // 右クリックされた (WM_RBUTTONDOWN)
                case 0x0204:
                    break;

                // それ以外
                default:
                    return false;
            }

            // X座標、Y座標の取得
            Point currentPosition = Cursor.Position;
            // The low word of LParam is X and the high word is Y, both relative to the header's
            // client area.
            Point p = new Point(msg.LParam.ToInt32() & 0xffff, (msg.LParam.ToInt32() >> 16) & 0xffff);

            // カーソルの相対位置
            Point deltaCursorPoint = new Point(currentPosition.X - listViewSelectInstance.PointToScreen(p).X, currentPosition.Y - listViewSelectInstance.PointToScreen(p).Y);

            // 右クリックされたヘッダ位置の座標を算出
            _selectedColumnHeader = null;
            int moveRight = 0;
            for (int i = 0; i < listViewSelectInstance.Columns.Count; i++)
            {
                // Walks the cumulative column widths with inclusive bounds. With widths 140, 140
                // and 240, X=200 fails the range 0–140, then matches 140–280, so the computer name
                // column is chosen and moveRight ends at 140, that column's left edge.
                if (moveRight <= p.X && p.X <= moveRight + listViewSelectInstance.Columns[i].Width)
                {
                    _selectedColumnHeader = listViewSelectInstance.Columns[i];
                    break;
                }

                // 次のカラムまでの座標差分
                moveRight += listViewSelectInstance.Columns[i].Width;
            }

            // A click beyond the last column gets no menu, and the message passes through.
            if (_selectedColumnHeader == null)
                return false;

            // メニュー表示位置を算出
            p.X = moveRight;
            // A negative Y places the menu one menu-height above the list view's top before it is
            // converted to screen coordinates.
            p.Y = -this.contextMenuStripListViewHeader.Height;
            p = listViewSelectInstance.PointToScreen(p);
            p.X += deltaCursorPoint.X;
            p.Y += deltaCursorPoint.Y;

            if (_selectedColumnHeader == columnHeaderInstanceName)
            {
                // Select-all and clear are enabled only from the instance name column. The text
                // box shows the stored filter, or the placeholder when the filter is empty.
                this.toolStripMenuItemSelectAll.Enabled = true;
                this.toolStripMenuItemSelectClear.Enabled = true;
                this.toolStripTextBoxFilter.Text = _filterStringList[ColumnEnum.INSTANCE_NAME];
                if (this.toolStripTextBoxFilter.Text.Length == 0) this.toolStripTextBoxFilter.Text = Properties.Resources.VALUE_DetaultTextFilter;
            }
            else if (_selectedColumnHeader == columnHeaderComputerName)
            {
                this.toolStripMenuItemSelectAll.Enabled = false;
                this.toolStripMenuItemSelectClear.Enabled = false;
                this.toolStripTextBoxFilter.Text = _filterStringList[ColumnEnum.COMPUTER_NAME];
                if (this.toolStripTextBoxFilter.Text.Length == 0) this.toolStripTextBoxFilter.Text = Properties.Resources.VALUE_DetaultTextFilter;
            }
            else if (_selectedColumnHeader == columnHeaderInstanceType)
            {
                this.toolStripMenuItemSelectAll.Enabled = false;
                this.toolStripMenuItemSelectClear.Enabled = false;
                this.toolStripTextBoxFilter.Text = _filterStringList[ColumnEnum.INSTANCE_TYPE];
                if (this.toolStripTextBoxFilter.Text.Length == 0) this.toolStripTextBoxFilter.Text = Properties.Resources.VALUE_DetaultTextFilter;
            }
            else
            {
                return false;
            }
            // メニュー
            contextMenuStripListViewHeader.Show(p);
            // Returning true consumes the right-click, so the header never receives it.
            return true;
        }

        /// <summary>
        /// Keys for _filterStringList, one for each list view column.
        /// </summary>
        private enum ColumnEnum
        {
            INSTANCE_NAME,
            COMPUTER_NAME,
            INSTANCE_TYPE
        }

        private void FormSelectReportInstance_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.canClose)
            {
                // Reached through Cancel, the title-bar close button or any other Close while
                // canClose is false. Any answer other than Cancel keeps the form open.
                this.DialogResult = WizardSeqAction.CancelButtonClick(this);
                if (this.DialogResult != DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void contextMenuStripListViewHeader_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.toolStripMenuItemSelectAll)
            {
                foreach (ListViewItem li in this.listViewSelectInstance.Items)
                {
                    // Only the items currently shown are changed, so hidden items keep their
                    // state. Each change raises ItemChecked, which updates _iids.
                    li.Checked = true;
                }
            }
            else if (e.ClickedItem == this.toolStripMenuItemSelectClear)
            {
                foreach (ListViewItem li in this.listViewSelectInstance.Items)
                {
                    li.Checked = false;
                }

            }
        }
    }
}

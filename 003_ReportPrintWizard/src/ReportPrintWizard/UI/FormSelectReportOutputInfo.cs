/*
 * A wizard step that lets the user pick a report term, an output format and an output folder, and
 * hands them back through Sd, Ed, SelectedTermId, Mode and OutPath. The caller must supply the
 * term source through SetGetTermList before the form is shown, because the Shown handler loads the
 * terms from it and then fills the year combo, the start-date combo and the end label in that
 * order. Each later combo change narrows the choice by year, then by start date, and ends in
 * setEndDate, which stores the chosen term. Closing goes through canClose: only Next and Prev set
 * it, so other closes are routed to the wizard's cancel handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ReportPrintWizard.UI
{
    public partial class FormSelectReportOutputInfo : Form
    {
        /// <summary>
        /// Reset to false on each Shown; Next (on success) and Prev set it so that FormClosing lets
        /// their Close through without asking.
        /// </summary>
        private bool canClose { get; set; }

        /// <summary>
        /// Terms keyed by TermId; when the source returns two terms with the same id, only the
        /// first is kept.
        /// </summary>
        private Dictionary<int, ReportETLConfigure.DB.TermDATA> Terms = new Dictionary<int, ReportETLConfigure.DB.TermDATA>();

        public event WizardSequence.GetTermList Method;

        public DateTime Sd { get; set; }
        public DateTime Ed { get; set; }

        /// <summary>
        /// int.MinValue means no term is chosen, and the Shown handler then falls back to the first
        /// loaded term.
        /// </summary>
        public int SelectedTermId { get; set; } = int.MinValue;

        public Common.Property.OUTPUTMODE Mode { get; set; }
        private string _path;
        public string OutPath
        {
            get { return _path; }
            // A path that is not an existing directory is ignored and the previous value is kept;
            // buttonNext_Click depends on this to detect a missing folder.
            set {
                if (System.IO.Directory.Exists(value)) { _path = value; }
            }
        }

        public void SetVersionInfoString(string version,string expireDate)
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }

        public void SetGetTermList(WizardSequence.GetTermList method)
            => this.Method = method;

        public FormSelectReportOutputInfo()
        {
            // Set before InitializeComponent; if the Personal folder does not exist, _path stays
            // null.
            this.OutPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            InitializeComponent();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        
        private void buttonNext_Click(object sender, EventArgs e)
        {
            bool result = true;
            string s = this.textBoxOutputFolder.Text;
            // The setter keeps the text only if the folder exists, so a difference between s and
            // OutPath afterwards means the folder is missing.
            this.OutPath = this.textBoxOutputFolder.Text;
            if (!s.Equals(this.OutPath))
            {
                // 存在しないパスは作成する
                DialogResult dr = MessageBox.Show(
                    this,
                    Properties.Resources.MsgErrNoExistsFolder,
                    Properties.Resources.Type_Warning,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning
                    );
                if(dr == DialogResult.OK)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(s);
                        this.OutPath = s;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            this,
                            ex.Message,
                            Properties.Resources.Type_Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                            );
                        // Puts the last valid path back into the box so that the user sees what is
                        // still in effect.
                        this.textBoxOutputFolder.Text = this.OutPath;
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            // バリデーションチェックが成功したら、次のステップに進む
            if (result)
            {
                this.canClose = true;
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else
            {
                // None keeps the dialog open, so the user can correct the folder and press Next
                // again.
                this.DialogResult = DialogResult.None;
            }
        }
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.canClose = true;
            // No tells the caller to step back, as against Yes from Next.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        private void FormSelectReportOutputInfo_Shown(object sender, System.EventArgs e)
        {
            this.canClose = false;

            // Loading terms needs the delegate, so the form cannot be shown until SetGetTermList
            // has been called.
            if (this.Method == null)
                throw new InvalidOperationException(@"TryGetTerm Property not True");

            // 一旦クリアしてgetTermの結果を格納
            this.Terms.Clear();
            this.comboBoxTermYears.Items.Clear();
            this.comboBoxTermStart.Items.Clear();
            this.labelTermEnd.Text = string.Empty;
            List<ReportETLConfigure.DB.TermDATA> terms = new List<ReportETLConfigure.DB.TermDATA>();
            // The list is filled only through the ref argument; a false result leaves the
            // dictionary empty.
            if (this.Method(ref terms))
            {
                // 取得できた
                foreach (var term in terms)
                {
                    if (!this.Terms.ContainsKey(term.TermId))
                    {
                        this.Terms.Add(term.TermId, term);
                    }
                }
            }

            // Decided on the returned list, not on the dictionary; with no terms the user can only
            // go back or cancel.
            if (terms.Count.Equals(0))
            {
                // 取得できなかったら出力や集計を止める
                this.buttonNext.Enabled = false;
                this.buttonPrev.Focus();
            }
            else
            {
                ReportETLConfigure.DB.TermDATA td = null;
                // A previous choice is restored when its id is still among the loaded terms, e.g.
                // on returning to this step from a later one.
                if (!this.Terms.ContainsKey(this.SelectedTermId))
                {
                    // 対象がデータにない場合は、
                    // Terms内の1番目のデータへ設定
                    td = this.Terms.First().Value;
                }
                else
                {
                    td = this.Terms[this.SelectedTermId];
                }
                // 対象年度
                this.setYears(td);
                
                // 集計開始日
                this.setStartDates(td);

                this.buttonNext.Enabled = true;
                this.buttonNext.Focus();
            }

            // INVALID falls back to MHTML, the first item of the output-type list.
            if (this.Mode == Common.Property.OUTPUTMODE.INVALID)
                this.Mode = Common.Property.OUTPUTMODE.MHTML;
            this.comboBoxPeriodOutputType.BeginUpdate();
            // Relies on the enum's numeric values matching the item order of the combo; the
            // SelectionChangeCommitted handler casts the other way.
            this.comboBoxPeriodOutputType.SelectedIndex = (int)this.Mode;
            this.comboBoxPeriodOutputType.EndUpdate();

            this.textBoxOutputFolder.Text = this.OutPath;
        }

        private void comboBoxTermYears_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int index = this.comboBoxTermYears.SelectedIndex;
            // Items are ints added by setListYears, so the string parses back to the same year.
            string str = this.comboBoxTermYears.Items[index].ToString();
            int year = 0;
            if (ReportETLConfigure.LIB.Extentions.ToInt(str, ref year))
            {
                // The first term in dictionary order with that start year becomes the default, and
                // its start date is selected.
                ReportETLConfigure.DB.TermDATA td = this.Terms.Values.Where(r => r.StartDate.Year.Equals(year)).First();
                this.setStartDates(td);
            }

        }

        private void comboBoxTermStart_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int index = this.comboBoxTermStart.SelectedIndex;
            // Items are DateTime values, so their text is parsed back into a date to find the term
            // that starts on it.
            string str = this.comboBoxTermStart.Items[index].ToString();
            DateTime dt = DateTime.MinValue;
            if (ReportETLConfigure.LIB.Extentions.ToDateTime(str, out dt))
            {
                ReportETLConfigure.DB.TermDATA td = this.Terms.Values.Where(r => r.StartDate.Date.Equals(dt)).First();
                this.setEndDate(td);
            }
        }

        /// <summary>
        /// 対象年度を選択させる
        /// </summary>
        /// <param name="td"></param>
        private void setYears(ReportETLConfigure.DB.TermDATA td)
        {
            // 対象年度作成
            List<int> years = this.Terms.Values.Select(r => r.StartDate.Year).Distinct().ToList();
            // The years are distinct and in dictionary order, computed the same way as in
            // setListYears, so the index found here matches the combo item. Example: start years
            // 2023, 2023, 2024 give [2023, 2024]; a term in 2024 gives index 1.
            for (int i = 0; i < years.Count; i++)
            {
                int v = years[i];
                if (v.Equals(td.StartDate.Year))
                {
                    this.setListYears(i);
                    break;
                }
            }
        }
        private void setListYears(int defIndex)
        {
            int[] years = this.Terms.Values.Select(r => r.StartDate.Year).Distinct().ToArray();
            this.comboBoxTermYears.BeginUpdate();
            this.comboBoxTermYears.Items.Clear();
            for (int i = 0; i < years.Length; i++)
            {
                this.comboBoxTermYears.Items.Add(years[i]);
            }
            // Set inside BeginUpdate; programmatic selection does not raise
            // SelectionChangeCommitted, so no handler runs again.
            this.comboBoxTermYears.SelectedIndex = defIndex;
            this.comboBoxTermYears.EndUpdate();
        }

        /// <summary>
        /// 対象期間を選択させる
        /// </summary>
        /// <param name="td"></param>
        private void setStartDates(ReportETLConfigure.DB.TermDATA td)
        {
            // 対象期間作成
            int year = td.StartDate.Year;
            // Only terms starting in td's year are listed, in the same order setListStartDate
            // uses. If two terms share a start date, the first index wins.
            List<DateTime> startdates = this.Terms.Values.Where(r => r.StartDate.Year.Equals(year)).Select(r => r.StartDate).ToList();
            for (int i = 0; i < startdates.Count; i++)
            {
                if (startdates[i].Equals(td.StartDate))
                {
                    this.setListStartDate(year, i);
                    // Called after the list is rebuilt so that the stored dates and SelectedTermId
                    // always follow the combo.
                    this.setEndDate(td);
                    break;
                }
            }
        }
        private void setListStartDate(int year, int defIndex)
        {
            this.comboBoxTermStart.BeginUpdate();
            this.comboBoxTermStart.Items.Clear();
            DateTime[] startDates = this.Terms.Values.Where(r => r.StartDate.Year.Equals(year)).Select(r => r.StartDate).ToArray();
            foreach (DateTime day in startDates)
            {
                this.comboBoxTermStart.Items.Add(day.Date);
            }
            this.comboBoxTermStart.SelectedIndex = defIndex;
            this.comboBoxTermStart.EndUpdate();
        }

        /// <summary>
        /// 出力日を設定する
        /// </summary>
        /// <param name="td"></param>
        private void setEndDate(ReportETLConfigure.DB.TermDATA td)
        {
            // Time parts are dropped so that these values compare equal to the Date-only values
            // used in the lookup below.
            this.Sd = td.StartDate.Date;
            this.Ed = td.EndDate.Date;

            this.labelTermEnd.Text = this.Ed.Date.ToString("yyyy/MM/dd");
            try
            {
                // First throws when no term has exactly these start and end dates. In that case the
                // error is logged, the selection is reset to int.MinValue and the exception is
                // rethrown.
                this.SelectedTermId = this.Terms.Values.Where(r => r.StartDate.Date.Equals(this.Sd) && r.EndDate.Date.Equals(this.Ed)).First().TermId;
            }
            catch (Exception ex)
            {
                ReportETLConfigure.Log.Logger.Instance.Exception(ex.Message);
                this.SelectedTermId = int.MinValue;
                throw;
            }
        }

        /// <summary>
        /// 出力コードを選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxPeriodOutputType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int index = this.comboBoxPeriodOutputType.SelectedIndex;
            // The selected index becomes the output mode directly; see the reverse cast in the
            // Shown handler.
            this.Mode = (Common.Property.OUTPUTMODE)index;
        }

        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // The dialog opens at whatever is typed, even a path that does not exist.
                fbd.SelectedPath = this.textBoxOutputFolder.Text;
                if (DialogResult.OK == fbd.ShowDialog(this))
                {
                    // A chosen folder that does not exist is ignored by the setter, and the box
                    // then shows the previous path.
                    this.OutPath = fbd.SelectedPath;
                    this.textBoxOutputFolder.Text = this.OutPath;
                }
            }
        }

        private void FormSelectReportOutputInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                // Any close not started by Next or Prev is routed to the wizard's shared cancel
                // handling. The close goes ahead only when that handling returns Cancel.
                this.DialogResult = WizardSequence.WizardSeqAction.CancelButtonClick(this);
                if (this.DialogResult != DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}

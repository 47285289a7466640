/*
 * Hosts the whole wizard run from a hidden form. In Load it picks a UI or non-UI sequence
 * according to IsSilent, passes Prop to it, runs it synchronously, and then closes. The sequence's
 * exit code is left in Result. Prop must be assigned before the form loads. Exceptions are logged
 * and rethrown out of Load. GetInitPosition supplies a centered starting point when no positive
 * location is set.
 */
using ReportETLConfigure.Log;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.WizardSequence;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReportPrintWizard.UI
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// サイレントモードかどうかを表すプロパティ
        /// </summary>
        public bool IsSilent { get; private set; }
        /// <summary>
        /// パラメータの情報を保持するプロパティ
        /// </summary>
        public WizardProperty Prop { get; set; }
        /// <summary>
        /// シーケンスの終了コード
        /// </summary>
        public int Result { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormMain(bool isSilent)
        {
            // Fixed at construction; Execute reads it to choose between the UI and non-UI
            // sequence.
            this.IsSilent = isSilent;
            InitializeComponent();
        }

        /// <summary>
        /// シーケンスを生成して実行します
        /// </summary>
        private void Execute()
        {
            // 実行元にかかわらず、エラー終了する場合、内容はlogに記録する
            Sequence seq = null;
            if (!IsSilent)
            {
                seq= UISequence.CreateMain(this);
            }
            else
            {
                seq = NoneUISequence.CreateMain();
            }
            try
            {
                seq.SetProperty(Prop);
                // Result is only assigned when Execute returns normally; after an exception it
                // keeps its previous value.
                Result = seq.Execute();
            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw rethrows the original exception with
                // its stack trace.
                Logger.Instance.Exception(ex.Message);
                throw;
            }
        }


        /// <summary>
        /// Form表示イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Logger.Instance.Trace("");
            // Hidden before Execute runs the entire sequence inside Load. Close is reached only if
            // Execute does not throw.
            this.Visible = false;
            Execute();
            //終了
            Close();
        }
        //初期表示位置の取得
        public Point GetInitPosition()
        {
            Point point = this.Location;
            try
            {
                // The current location is kept only when both X and Y are positive. The designer
                // sets (-1, -1), so by default the form is centered. For example, a 1920×1080
                // screen and a 600×400 form give (660, 340). Any exception is swallowed and the
                // current location is returned.
                if (point.X > 0 && point.Y > 0)
                {
                    //既に表示位置が決まっている場合、指定の位置に
                }
                else
                {
                    point = new Point
                            ((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2,
                            (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
                }
            }
            catch
            {
            }
            return point;
        }
    }
}

/*
 * Runs the wizard from an invisible main form. On load the form hides itself, passes Prop to the
 * wizard sequence, stores the wizard's return code in Result and closes. GetInitPosition returns
 * the form's location, or a point that centres it on the primary screen when either coordinate is
 * zero or less.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ReportSetting.WizardSequence;
using ReportETLConfigure.Log;
using ReportETLConfigure.LIB;
using Common;
using ReportSetting.Configure;

namespace ReportSetting.UI
{
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期表示位置を取得します。
        /// </summary>
        public Point GetInitPosition()
        {
            Point CanvasLocation = this.Location;

            try
            {
                // For a form 300 wide and 200 high on a 1920x1080 screen this gives (810, 440);
                // any failure while reading the screen keeps the current location.
                if (CanvasLocation.X <= 0 || CanvasLocation.Y <= 0)
                {
                    CanvasLocation = new Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
                }
            }
            catch
            {
            }

            return CanvasLocation;
        }

        /// <summary>
        /// プロパティ.
        /// </summary>
        public ConfigureProperty Prop { get; set; }

        /// <summary>
        /// ウィザードの実行結果(0:正常終了　-1:異常終了)
        /// </summary>
        public int Result { get; private set; } = -1;

        /// <summary>
        /// 処理を実行します。
        /// </summary>
        private void Execute()
        {
            UISequence wizard = UISequence.CreateMain(this);
            try
            {
                wizard.SetProperty(Prop);
                // If the wizard throws, the exception is logged and rethrown, and Result keeps its
                // initial -1.
                Result = wizard.Execute();
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// フォームロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Logger.Instance.Trace("");
            this.Visible = false;
            Execute();//ウィザード実行
            Close();
        }
    }
}

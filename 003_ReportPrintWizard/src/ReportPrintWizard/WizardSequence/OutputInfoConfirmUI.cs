/*
 * Confirmation step that follows design data source selection. Each Run saves the wizard
 * configuration through Prop.SaveWizConf, then shows the version info and runs the base screen
 * logic. OutputExecuteUI is the next step, and SetProperty hands the same WizardProperty object to
 * the form before the base class stores it.
 */
using ReportETLConfigure.Log;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;
using System.Drawing;

namespace ReportPrintWizard.WizardSequence
{
    /// <summary>
    /// Confirmation step: shows the collected settings before the export runs.
    /// </summary>
    public class OutputInfoConfirmUI : UISequence
    {
        /// <summary>
        /// フォーム
        /// </summary>
        private FormOutputInfoConfirm Form
        {
            get
            {
                return this.Fm as FormOutputInfoConfirm;
            }
            set
            {
                this.Fm = value;
            }

        }

        /// <summary>
        /// Building this step also builds OutputExecuteUI and, through it, TerminateUI, so the tail
        /// of the chain exists as soon as this constructor runs.
        /// </summary>
        public OutputInfoConfirmUI(Sequence prev)
            : base(prev, null)
        {
            Logger.Instance.Debug("");
            // フォームを初期化
            this.Form = new FormOutputInfoConfirm();
            // 次のシーケンスを初期化
            this.Next = new OutputExecuteUI(this);
         }

        /// <summary>
        /// バージョン情報を画面に反映する
        /// </summary>
        public override void SetVersionInfo()
        {
            this.Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }
        /// <summary>
        /// 次の画面引継ぎデータのセット
        /// </summary>
        /// <param name="prop">引継ぎデータ</param>
        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            this.Form.Prop = prop;
            base.SetProperty(prop, location, isDbCon);
        }

 
        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>次のシーケンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace("");

            // Saved every time Run is entered, before the user confirms. This relies on Prop
            // already being set when Run starts.
            this.Prop.SaveWizConf();
            // バージョン情報の設定
            this.SetVersionInfo();
            return base.Run();
        }
    }
}

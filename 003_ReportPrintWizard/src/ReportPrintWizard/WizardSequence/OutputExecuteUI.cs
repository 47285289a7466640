/*
 * Runs the export step: it wraps FormOutputExecute, chains TerminateUI as the next step, and sets
 * TryDiscon. Run shows the version info, runs the base screen logic, and then calls the callback
 * registered through SetTryDiscon, if one is set, before returning the next sequence. SetProperty
 * passes the WizardProperty to the form before the base class stores it.
 */
using ReportETLConfigure.Log;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;
using System.Drawing;

namespace ReportPrintWizard.WizardSequence
{
    public class OutputExecuteUI : UISequence
    {
        /// <summary>
        /// フォーム
        /// </summary>
        private FormOutputExecute Form
        {
            get
            {
                // The as cast returns null if Fm holds any other form type.
                return this.Fm as FormOutputExecute;
            }
            set
            {
                this.Fm = value;
            }

        }
        /// <summary>
        /// Stays null until SetTryDiscon is called, in which case Run skips the callback.
        /// </summary>
        Close method = null;

  
        public OutputExecuteUI(Sequence prev)
            : base(prev, null)
        {
            Logger.Instance.Debug("");
            // フォームを初期化
            this.Form = new FormOutputExecute();
            // 次のシーケンスを初期化
            this.Next = new TerminateUI();

            this.TryDiscon = true;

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
            // 画面に情報を反映
            this.Form.Prop = prop;
            // The form receives prop first, then the base class handles prop, location and the
            // connection flag.
            base.SetProperty(prop, location, isDbCon);
        }


        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>次のシーケンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace("");

            // バージョン情報の設定
            this.SetVersionInfo();
            UISequence ret = base.Run();
            // Runs after the screen logic whatever base.Run returned, but before the caller runs
            // the returned sequence. It is skipped if base.Run throws.
            if (this.method != null)
            {
                this.method();
            }
            return ret;
        }
        /// <summary>
        /// 画面ロジック終了直後(Next.Run前)のコールバック
        /// </summary>
        /// <param name="method"></param>
        public override void SetTryDiscon(Close method)
        {
            this.method = method;
        }
    }
}

using System.Drawing;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;
using ReportETLConfigure.Log;

namespace ReportPrintWizard.WizardSequence
{
    /// <summary>
    /// Design data source step: edits the EXTDB setting and never blocks moving forward.
    /// </summary>
    public class SelectDesignDataSource : UISequence
    {
        /// <summary>
        /// フォーム
        /// </summary>
        private FormSelectDesignDataSource Form
        {
            get
            {
                return this.Fm as FormSelectDesignDataSource;
            }
            set
            {
                this.Fm = value;
            }

        }
        /// <summary>
        /// バージョン情報を画面に反映する
        /// </summary>
        public override void SetVersionInfo()
        {
            this.Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }
        public SelectDesignDataSource(Sequence prev)
            : base(prev, null)
        {
            Logger.Instance.Debug("");
            // フォームを初期化
            this.Form = new FormSelectDesignDataSource();
            // 次のシーケンスを初期化
            this.Next = new OutputInfoConfirmUI(this);
        }

        /// <summary>
        /// 次の画面引継ぎデータのセット
        /// </summary>
        /// <param name="prop">引継ぎデータ</param>
        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            // デザインデータを設定
            this.Form.Prop = prop.EXTDB;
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
            return base.Run();
        }

        /// <summary>
        /// 妥当性チェック
        /// </summary>
        /// <returns>妥当性チェック結果</returns>
        public override bool Validation()
        {
            // Copied back without any check, so this step always validates, even when nothing was
            // changed.
            this.Prop.EXTDB = Form.Prop;
            return true;
        }

    }
}

/*
 * Runs the design selection step. The constructor creates FormSelectReportSheets and chains
 * SelectDesignDataSource as the next step. SetProperty preloads the form with the design
 * directory, the previously selected FrxPaths and the aggregate flag. Run shows the version info
 * before the base screen logic. Validation rejects an empty selection; otherwise it copies the
 * form's sorted designs into Prop in order and stores the aggregate flag.
 */
using ReportETLConfigure.Log;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.UI;
using System;
using System.Drawing;

namespace ReportPrintWizard.WizardSequence
{
    /// <summary>
    /// Design selection step: collects the ordered list of report design paths and the aggregate flag.
    /// </summary>
    public class SelectReportSheetsUI : UISequence
    {

        /// <summary>
        /// フォーム
        /// </summary>
        private FormSelectReportSheets Form
        {
            get
            {
                return this.Fm as FormSelectReportSheets;
            }
            set
            {
                this.Fm = value;
            }

        }
        public SelectReportSheetsUI(Sequence prev)
            : base(prev, null)
        {
            Logger.Instance.Debug("");
            // フォームを初期化
            this.Form = new FormSelectReportSheets();
            // 次のシーケンスを初期化
            this.Next = new SelectDesignDataSource(this);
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
            // デザインデータを設定
            this.Form.DesignDir = prop.DesignDir;
            // Validation later clears and refills prop.FrxPaths in place; it does not assign a new
            // list.
            this.Form.PropSelected = prop.FrxPaths;
            this.Form.AggregateDesign = prop.IsAggregateDesign;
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
            // With no designs selected, FrxPaths and IsAggregateDesign keep their earlier values
            // and false is returned, so the wizard does not advance.
            bool ret = false;

            // 選択されたデータが１つ以上あれば正常と扱う
            if (!this.Form.SortedDesigns.Count.Equals(0))
            {
                // 選択した追加処理
                this.Prop.FrxPaths.Clear();
                // Paths are appended in the form's SortedDesigns order, so that order is kept in
                // Prop.FrxPaths; each path is logged at debug level.
                foreach (var row in this.Form.SortedDesigns)
                {
                    this.Prop.FrxPaths.Add(row);
                    Logger.Instance.Debug(row);
                }
                this.Prop.IsAggregateDesign = this.Form.AggregateDesign;
                // 正常
                ret = true;
            }

            return ret;
        }
    }
}

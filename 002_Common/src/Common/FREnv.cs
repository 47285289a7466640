/*
 * Holds one FastReport EnvironmentSettings object and exposes a few of its options: ShowProgress
 * forwards to its ReportSettings, and WindowIcon and DefaultFont forward to its DesignerSettings.
 * UseCustomOpenDialog and UseCustomSaveDialog attach or detach handlers on the settings' open and
 * save dialog events. Those handlers show standard Windows Forms dialogs that list .frx files and
 * start in FrxDir, so FrxDir should be set before a dialog can be raised. Disposing through
 * IDisposable disposes the settings object and clears the field, so the protected accessors must
 * not be used afterward.
 */
using System;
using FastReport;
using System.Drawing;
using FastReport.Design;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Fast Reportの設定のヘルパークラス
    /// </summary>
    public class FREnv : IDisposable
    {
        /// <summary>
        /// 環境設定
        /// FastReportの機能制御用のオブジェクト
        /// </summary>
        private FastReport.EnvironmentSettings _setting;

        /// <summary>
        /// 環境設定("_setting","_setting.ReportSettings")
        /// </summary>
        protected FastReport.EnvironmentSettings Environment
        {
            get { return _setting; }
        }

        /// <summary>
        /// The open and save dialogs share this filter, so both list only *.frx files.
        /// </summary>
        private readonly string FileSelectDialogFilter = "ReportDesign files (*.frx)|*.frx";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FREnv()
        {
            _setting = new FastReport.EnvironmentSettings();
        }

        /// <summary>
        /// 動作設定
        /// </summary>
        protected FastReport.ReportSettings ReportSettings
        {
            get { return Environment.ReportSettings; }
        }

        /// <summary>
        /// frxファイルの格納先フォルダ
        /// </summary>
        public string FrxDir { get; set; }
        
        /// <summary>
        /// レポート処理時の進捗ダイアログ表示の有無
        /// </summary>
        public bool ShowProgress
        {
            get { return ReportSettings.ShowProgress; }
            set { ReportSettings.ShowProgress = value; }
        }

        /// <summary>
        /// 独自実装ファイルオープンダイアログの使用設定
        /// false : レポートデザイナのファイルオープン処理でファイル名のみ(拡張子なし)を返す
        /// true  : .net 標準のファイルオープンダイアログの使用。画面座標に依存しない。
        /// </summary>
        public void UseCustomOpenDialog(bool enable = true)
        {
            // Each call with true adds one more subscription and each call with false removes one,
            // following ordinary event semantics.
            if (enable)
            {
                Environment.CustomOpenDialog += CustomOpenDialog_Handler;
            }
            else
            {
                Environment.CustomOpenDialog -= CustomOpenDialog_Handler;
            }
        }
        /// <summary>
        /// Virtual so that a subclass can replace the dialog; CheckFileExists makes the dialog
        /// refuse names of files that do not exist.
        /// </summary>
        protected virtual void CustomOpenDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = FrxDir;
                dlg.Filter = FileSelectDialogFilter;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;

                DialogResult r = dlg.ShowDialog();
                // Cancel is true for any result other than OK, and FileName is copied back even
                // then, so handlers of the event should check Cancel first.
                e.Cancel = r != DialogResult.OK;
                e.FileName = dlg.FileName;
            }
        }

        /// <summary>
        /// 独自実装ファイル名付き保存ダイアログの使用設定
        /// false : レポートデザイナのファイル保存の処理ファイル名のみ(拡張子なし)を返す
        /// true  : .net 標準のファイル名付き保存ダイアログの使用。画面座標に依存しない
        /// </summary>
        public void UseCustomSaveDialog(bool enable = true)
        {
            if (enable)
            {
                Environment.CustomSaveDialog += CustomSaveDialog_Handler;
            }
            else
            {
                Environment.CustomSaveDialog -= CustomSaveDialog_Handler;
            }
        }
        protected virtual void CustomSaveDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.InitialDirectory = FrxDir;
                dlg.Filter = FileSelectDialogFilter;
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;

                string tmpFilePath = e.FileName;
                // This is a text prefix test on the directory. With FrxDir "C:\rep", a suggested
                // "C:\rep\sub\a.frx" is kept as it is, while "D:\x\a.frx" or a bare "a.frx" (whose
                // directory is an empty string) becomes "C:\rep\a.frx" below.
                if (System.IO.Path.GetDirectoryName(tmpFilePath).StartsWith(FrxDir))
                {
                    dlg.FileName = e.FileName;
                }
                else
                {
                    string filename = System.IO.Path.GetFileName(tmpFilePath);
                    dlg.FileName = System.IO.Path.Combine(FrxDir, filename);
                }

                DialogResult r = dlg.ShowDialog();
                e.Cancel = r != DialogResult.OK;
                e.FileName = dlg.FileName;
            }
        }

        /// <summary>
        /// デザイナーの設定
        /// </summary>
        protected DesignerSettings DesignerSettings
        {
            get { return Environment.DesignerSettings; }
        }

        /// <summary>
        /// デザイナウィンドウのアイコン
        /// </summary>
        public Icon WindowIcon
        {
            get { return DesignerSettings.Icon; }
            set { DesignerSettings.Icon = value; }
        }

        /// <summary>
        /// デザイナウィンドウのデフォルトフォント
        /// </summary>
        public Font DefaultFont
        {
            get { return DesignerSettings.DefaultFont; }
            set { DesignerSettings.DefaultFont = value; }
        }

        #region IDisposable メンバ

        /// <summary>
        /// Dispose is an explicit implementation, so it is reached through a using block or an
        /// IDisposable cast; the null check makes a second call do nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            if(_setting!= null)
            {
                _setting.Dispose();
                _setting = null;
            }
        }
        #endregion
    }
}

/*
 * Shows the wizard settings for a last check before output starts and offers an equivalent command
 * line. On first display it writes server, period, output type, folder, setup entries and design
 * files from Prop into the read-only text box. It also builds the command line from this
 * assembly's path and Prop.ToWizardCommand(). Start returns Yes and Back returns No, each setting
 * canClose first. Any other close, including Cancel, goes through
 * WizardSeqAction.CancelButtonClick, whose result decides whether the form really closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ReportPrintWizard.Arguments;
using System.Reflection;
using ReportPrintWizard.WizardSequence;
using ReportETLConfigure.ETL;

namespace ReportPrintWizard.UI
{
    /// <summary>
    /// 帳票出力設定確認画面クラス
    /// </summary>
    public partial class FormOutputInfoConfirm : Form
    {

        /// <summary>画面終了許可フラグ</summary>
        private bool canClose { get; set; }

        /// <summary>ウィザード設定情報</summary>
        public WizardProperty Prop { get; set; }

        public FormOutputInfoConfirm()
        {
            InitializeComponent();
        }

        private void FormOutputInfoConfirm_Shown(object sender, EventArgs e)
        {
            this.canClose = false;

            // 出力情報
            this.richTextBoxConfirm.Clear();

            StringBuilder confirmText = new StringBuilder();

            confirmText.Append( Properties.Resources.TITLE_ReportServer );
            confirmText.Append( ": " );
            confirmText.Append( Prop.RDB.Server );
            confirmText.Append( "\n" );

            confirmText.Append( Properties.Resources.TITLE_OutputPeriod );
            confirmText.Append( ": " );
            // In a custom format '/' stands for the current culture's date separator, so the
            // character shown can differ from a slash.
            confirmText.Append( Prop.OutputTermS.ToString( "yyyy/MM/dd" ) );
            confirmText.Append( " - " );
            confirmText.Append( Prop.OutputTermE.ToString( "yyyy/MM/dd" ) );
            confirmText.Append( "\n" );

            confirmText.Append( Properties.Resources.TITLE_OutputType );
            confirmText.Append( ": " );
            confirmText.Append( Prop.Mode.ToString() );
            confirmText.Append( "\n" );

            // The aggregate-design notice appears only when that flag is set, between the output
            // type and the folder.
            if (Prop.IsAggregateDesign)
            {
                confirmText.Append(Properties.Resources.MsgInfoAggregateDesign);
                confirmText.Append("\n");
            }

            confirmText.Append( Properties.Resources.TITLE_OutputFolder );
            confirmText.Append( ": " );
            confirmText.Append( Prop.OutPath );
            confirmText.Append( "\n" );

            confirmText.Append( Properties.Resources.TITLE_OutputFiles );
            confirmText.Append( ":\n" );

            //設定ファイル群
            foreach (KeyValuePair<int, string> item in Prop.InstanceSetupIds)
            {
                // Each setup entry shows only its value, indented with a full-width space; the int
                // keys are not printed.
                confirmText.Append("　");
                confirmText.Append(item.Value);
                confirmText.Append("\n");
            }
            confirmText.Append(Properties.Resources.TITLE_OutputDesignList);
            confirmText.Append(":\n " + Prop.DesignDir + "\n");
            // .frxファイル群
            foreach ( string file in Prop.FrxPaths )
            {
                confirmText.Append( "　" );
                // Replace removes every occurrence of DesignDir, leaving the relative part: with
                // DesignDir X\Design\ a file X\Design\Sub\a.frx is listed as Sub\a.frx.
                string strFrxfile = file.Replace(Prop.DesignDir, "");
                confirmText.Append(strFrxfile);
                confirmText.Append( "\n" );
            }

            this.richTextBoxConfirm.Text = confirmText.ToString();

            // コマンドライン実行用文字列
            string progName = "\"" + Assembly.GetExecutingAssembly().Location + "\"";
            // Quoting the executable path keeps a path with spaces as one argument.
            this.textBoxConfirmCommandLine.Text = progName + " " + Prop.ToWizardCommand();

            // フォーカスを設定
            this.buttonNext.Focus();
        }

        // 次へ ボタン押下
        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.canClose = true;        // 画面を終了
            // Yes tells the wizard to go on to output.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        // キャンセル ボタン押下
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // canClose is still false here, so the closing handler asks WizardSeqAction what to
            // do.
            this.Close();
        }

        // 前へ ボタン押下
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.canClose = true;        // 画面を終了
            // No tells the wizard to go back one page.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void buttonComfirmClipbordCopy_Click(object sender, EventArgs e)
        {
            // Copies exactly the displayed text, which Shown always fills with at least the quoted
            // program path.
            Clipboard.SetText(this.textBoxConfirmCommandLine.Text);
        }

        // 処理終了動作を決める。
        private void FormOutputInfoConfirm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 次へ／前へ以外で閉じられた場合
            if (!this.canClose)
            {
                // フォームクローズが実行されているとき
                this.DialogResult = WizardSeqAction.CancelButtonClick(this); 
                // Any result other than Cancel cancels the close and keeps this page open.
                if (this.DialogResult != DialogResult.Cancel) e.Cancel = true;    
            }
        }

        public void SetVersionInfoString( string version, string expireDate )
        {
            // Overwrites the footer placeholder texts set in the designer.
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }
    }
}

/*
 * Shows the report output while it runs. On first display it builds a PrintThread from Prop, sizes
 * the progress bar to the thread's item count and starts the thread. The thread reports back
 * through three callbacks, each routed to the UI thread by DoNecessaryInvoke, which add log lines,
 * step the bar and, on completion, swap the buttons and caption. canClose stays false until the
 * End button, which only the completion handler enables, so the window cannot be closed while
 * output runs. On close the output folder is opened if the run ended with code 0 and the box is
 * still checked.
 */
using System;
using System.Windows.Forms;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.Threading;

namespace ReportPrintWizard.UI
{
    /// <summary>
    /// 帳票出力実行画面クラス
    /// </summary>
    public partial class FormOutputExecute : Form
    {
        /// <summary>画面終了許可フラグ</summary>
        private bool canClose { get; set; }

        /// <summary>ウィザード設定情報</summary>
        public WizardProperty Prop { get; set; }

        private PrintThread thread = null;

        public FormOutputExecute()
        {
            InitializeComponent();
        }

        private void FormOutputExecute_Shown(object sender, EventArgs e)
        {
            // Reset on every show, so closing from the title bar is refused until buttonEnd_Click
            // sets it.
            this.canClose = false;

            // 進捗アニメーションを開始
            pictureBoxProgressAnimation.Enabled = true;

            // 設定情報から出力スレッドを生成する
            this.thread = new PrintThread( Prop, ProgressCompCallback, ProgressInfoCallback, PrintCompleteCallback );

            // プログレスバーを初期化しスレッドを起動
            progressBarProgress.Minimum = 0;
            // One step per finished item, since ProgressCompCallback adds 1 each time: with
            // ItemMaxNum 12 the bar is full after the twelfth item.
            progressBarProgress.Maximum = thread.ItemMaxNum;
            progressBarProgress.Value   = 0;

            try
            {
                // 出力スレッドを起動する
                thread.Run();
            }
            catch( Exception ex )
            {
                Console.WriteLine( ex.Message );
                // The message is written to the console and the same exception is rethrown with
                // its stack intact.
                throw;
            }
        }

        // 進捗表示（１アイテム完了時の処理）
        private void ProgressCompCallback( object status )
        {
            // Two separate invokes, so the log line is written before the bar advances; status
            // must be a string for the cast inside the lambda.
            this.DoNecessaryInvoke
            (
                new System.Windows.Forms.MethodInvoker( 
                () =>
                    {
                        // UIの更新はこっち側で実施する
                        printLog( (string)status ); 
                    }
                )
            );

            // プログレスバーの処理
            this.DoNecessaryInvoke
            (
                new System.Windows.Forms.MethodInvoker(
                () => 
                    {
                        // UIの更新はこっち側で実施する
                        progressReview();
                    }
                )
            );
        }

        // 進捗表示（アイテム完了時以外の処理）
        private void ProgressInfoCallback( object status )
        {
            this.DoNecessaryInvoke
            (
                new System.Windows.Forms.MethodInvoker(
                () => 
                    {
                        // UIの更新はこっち側で実施する
                        printLog((string)status);
                    }
                )
            );
        }

        // 出力完了時の処理
        private void PrintCompleteCallback(object status)
        {
            // status is unboxed to int, so the thread must pass an int exit code here.
            this.DoNecessaryInvoke
            (
                new System.Windows.Forms.MethodInvoker(
                () => 
                    {
                        // UIの更新はこっち側で実施する
                        printComplete((int)status);
                    }
                )
            );
        }

        // メインスレッドからの呼び出しであればそのまま
        // そうでなければ MethodInvoker 引数をInvokeして実行する
        private void DoNecessaryInvoke( System.Windows.Forms.MethodInvoker callbackAction )
        {
            // Invoke is synchronous, so a worker thread calling any callback waits until the UI
            // update has run; on the UI thread the action runs directly.
            if( this.InvokeRequired )
            {
                this.Invoke( callbackAction );
            }
            else
            {
                callbackAction();
            }
        }

        /// <summary>
        /// ログ表示を行う
        /// </summary>
        /// <param name="text">表示するメッセージ</param>
        private void printLog( string text)
        {
            // Rebuilds the whole text on each call and adds a newline after every message.
            richTextBoxProgressLog.Text =  richTextBoxProgressLog.Text + text + "\n";
        }

        /// <summary>
        /// プログレスバーを１つ進める
        /// </summary>
        private void progressReview()
        {
            // ProgressBar throws if Value goes above Maximum, so completed-item reports must not
            // outnumber ItemMaxNum.
            progressBarProgress.Value += 1;
        }

        /// <summary>
        /// 出力完了時の処理を行う
        /// </summary>
        /// <param name="exitCode">出力処理の終了コード</param>
        private void printComplete(int exitCode)
        {
            // エラーが無い場合だけ
            if( exitCode == 0 )
            {
                // 「出力フォルダーを開く」チェックボックスを有効にする
                this.checkBoxProgressOpenExplorer.Visible = true;
            }

            // Stops the animation and swaps the buttons: abort is no longer possible and End
            // becomes available, which is the only path that sets canClose.
            pictureBoxProgressAnimation.Enabled = false;
            buttonAbort.Enabled = false;
            buttonEnd.Enabled = true;

            string label = string.Format( Properties.Resources.MsgOutputCompleted, progressBarProgress.Maximum );
            // An aborted run shows done and total counts instead: with Value 4 and Maximum 10,
            // MsgOutputAborted is formatted with 4 and 10.
            if( thread.IsThreadAbort ) label = string.Format( Properties.Resources.MsgOutputAborted, progressBarProgress.Value, progressBarProgress.Maximum );

            labelProgress.Text = label;
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                this
                , Properties.Resources.MsgWarnAbort
                , Properties.Resources.Type_Warning
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Warning
            );
            // Any answer other than Yes leaves the output running untouched.
            if ( DialogResult.Yes != result )
            {
                return;
            }

            // 終了処理
            string label = Properties.Resources.MsgOutputAborting;
            labelProgress.Text = label;

            if (thread != null)
            {
                thread.Abort();
            }

            // The abort request is sent once; End stays disabled until the completion callback
            // enables it.
            buttonAbort.Enabled = false;
        }

        // 終了ボタン押下
        private void buttonEnd_Click(object sender, EventArgs e)
        {
            // 出力フォルダを開く処理は画面終了時に行う

            // 終了処理
            this.canClose = true;        // 画面を終了
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void FormOutputExecute_FormClosing(object sender, FormClosingEventArgs e)
        {
            // no close event -> cancel event
            if (!this.canClose)
            {
                // Keeps the window open against the title-bar button, Alt+F4 or any other close
                // request made before End.
                e.Cancel = true;
            }
            else
            {
                // 出力エクスプローラ起動可能でユーザーの意志がONになっている場合
                if ( checkBoxProgressOpenExplorer.Visible &&
                     checkBoxProgressOpenExplorer.Checked )
                {
                    // 出力フォルダを開く (no file manager to open it with, e.g. under Mono without xdg-open: the message is shown)
                    try
                    {
                        // Reached only after End; a failure is shown to the user, and the form
                        // still closes because e.Cancel stays unset.
                        System.Diagnostics.Process.Start( Prop.OutPath );
                    }
                    catch( Exception ex )
                    {
                        MessageBox.Show( this, ex.Message, Properties.Resources.Type_Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the footer placeholder texts set in the designer.
        /// </summary>
        public void SetVersionInfoString( string version, string expireDate )
        {
            this.labelVersion.Text = version;
            this.labelExpirationDate.Text = expireDate;
        }
    }
}

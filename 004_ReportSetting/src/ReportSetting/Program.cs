/*
 * Starts the report settings wizard. It sets up the log file, loads the configuration into the
 * main form, runs the form, and returns the form's Result as the exit code, or -1 if anything
 * throws.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ReportSetting
{
    /// <summary>
    /// Main ClassFile
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Main Point
        /// </summary>
        /// <param name="args">Started Arguments</param>
        /// <returns>ウィザードの実行結果(0:正常終了　-1:異常終了)</returns>
        [STAThread]
        static int Main(string[] args)
        {
            // The log file lives in the directory from GetBFDLogsDir, and logging is set to the
            // Info level before anything else runs.
            string logPath = Path.Combine(ReportETLConfigure.BomETLConfigure.GetBFDLogsDir(), "ReportSetting.log");
            ReportETLConfigure.Log.Logger.Instance.Init("Info", logPath);
            ReportETLConfigure.Log.Logger.Instance.Trace("");

            int ret = -1;
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                using (var frmMain = new UI.FormMain())
                {
                    frmMain.Prop = new Configure.ConfigureProperty();
                    Application.Run(frmMain);
                    ret = frmMain.Result;
                    // The wizard's other forms are disposed before frmMain leaves the using block.
                    WizardSequence.UISequence.DisposeForms();
                }
            }
            catch (Exception e)
            {
                ReportETLConfigure.Log.Logger.Instance.Exception(e.Message);
            }

            return ret;
        }
    }
}

/*
 * Runs one wizard session and turns its outcome into a process exit code. Main sets up the logger,
 * builds a WizardProperty and parses the arguments, then takes a system-wide named mutex so that
 * only one instance goes on. It shows FormMain and uses the form's Result as the exit code.
 * Failures before and around the form map to the EXE_RETURN_* constants, and message boxes appear
 * only when not silent. LogFinally then deletes the run's log after success, or keeps it under a
 * fixed error-log name after failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ReportPrintWizard
{
    /// <summary>
    /// Main ClassFile
    /// </summary>
    class Program
    {
        /// <summary>
        /// Definition Constant
        /// </summary>
        public const int EXE_RETURN_SUCCESS = 0;
        /// <summary>
        /// Returned when ParseArgument rejects the arguments; each collected message is logged and
        /// the form is never shown.
        /// </summary>
        public const int EXE_RETURN_ERROR_PARAMETER = 1;
        /// <summary>
        /// Returned when WizardProperty cannot be constructed or when showing the form throws.
        /// </summary>
        public const int EXE_RETURN_ERROR_OTHER = 2;
        /// <summary>
        /// Returned when another process already holds the named mutex.
        /// </summary>
        public const int EXE_RETURN_ERROR_MUTEX = 3;

        /// <summary>
        /// Main Point
        /// </summary>
        /// <param name="args">Started Arguments</param>
        /// <returns>正常または異常の終了コード</returns>
        [STAThread]
        static int Main(string[] args)
        {
            string fName = "ReportPrintWizard_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".log";
            // Fixed name, so a failed run's log replaces the one kept from the previous failure.
            string errLog = "ReportPrintWizard_Error.log";
            string logDir = Properties.Settings.Default.LogDir;
            string logPath = string.Empty;
            var paramParser = new Common.CommandLine(args);
            bool hasparamS = false;

            hasparamS = paramParser.HasParam("s");

            // A log file is written only with the s switch; otherwise logPath stays empty and
            // LogFinally later returns at once, because File.Exists is false for an empty path.
            if (hasparamS)
            {
                if (!string.IsNullOrEmpty(logDir))
                {
                    logDir = Path.GetFullPath(logDir);
                    logPath = Path.Combine(Properties.Settings.Default.LogDir, fName);
                }
                else
                {
                    // With no LogDir setting, both the run log and the error log go to the
                    // directory that GetBFDLogsDir returns.
                    logDir = ReportETLConfigure.BomETLConfigure.GetBFDLogsDir();
                    logPath = Path.Combine(logDir, fName);
                }
            }
            else
            {
                logPath = string.Empty;
            }

            string errLogPath = Path.Combine(logDir, errLog);
            // The logger is set up first so that construction and parsing errors below can be
            // logged.
            ReportETLConfigure.Log.Logger.Instance.Init(Properties.Settings.Default.LogLv, logPath);
            ReportETLConfigure.Log.Logger.Instance.Trace("");
            ReportETLConfigure.Log.Logger.Instance.Debug(string.Join(" ", args));

            Arguments.WizardProperty prop = null;
            bool isArgumentValid = false;
            int ret = 0;

            // Check the arguments validation
            try
            {
                // Runs before the mutex is taken, so its failure path needs no release. Silence is
                // judged by the raw s switch because prop does not exist yet.
                prop = new Arguments.WizardProperty();
            }
            catch (Exception e)
            {
                var msg = e.Message;
                // An exception with an empty message falls back to the generic fatal-error text.
                if (string.IsNullOrEmpty(e.Message))
                {
                    msg = Properties.Resources.MsgErrFATAL;
                }

                ReportETLConfigure.Log.Logger.Instance.Error(msg);

                if (!hasparamS)
                {
                    System.Windows.Forms.MessageBox.Show(null, msg, Properties.Resources.Type_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                LogFinally(false, logPath, errLogPath);
                return EXE_RETURN_ERROR_OTHER;
            }

            // Parse the arguments
            isArgumentValid = prop.ParseArgument(args);
            ret = EXE_RETURN_SUCCESS;


            //branch out processing
            Mutex mtx = new Mutex(false, "ReportPrintWizard");
            
            // A zero timeout tests ownership without waiting. False means another process holds
            // the mutex named ReportPrintWizard, and this instance exits with code 3 without
            // releasing a mutex it does not own.
            if (!mtx.WaitOne(0, false))
            {
                ReportETLConfigure.Log.Logger.Instance.Error(Properties.Resources.MsgErr_MUTEX_CREATED);

                if (!prop.IsSilent)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MsgErr_MUTEX_CREATED, Properties.Resources.Type_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                LogFinally(false, logPath, errLogPath);

                return EXE_RETURN_ERROR_MUTEX;
            }

            // Output Wizard
            try
            {
                // Argument errors are acted on only after the mutex is taken, so a rejected run
                // also leaves through the finally that releases it.
                if (!isArgumentValid)
                {
                    foreach (var err in prop.ErrorMessages.Values)
                    {
                        ReportETLConfigure.Log.Logger.Instance.Error(err);
                    }
                    ret = EXE_RETURN_ERROR_PARAMETER;
                }

                if (isArgumentValid)
                {
                    try
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Application.Run blocks until the form closes, and the form's Result then
                        // becomes the exit code.
                        using (var frmMain = new UI.FormMain(prop.IsSilent))
                        {
                            frmMain.Prop = prop;
                            Application.Run(frmMain);
                            ret = frmMain.Result;
                        }
                    }
                    catch (Exception e)
                    {
                        ReportETLConfigure.Log.Logger.Instance.Exception(e.Message);
                        isArgumentValid = false;
                        ret = EXE_RETURN_ERROR_OTHER;
                    }
                }
            }
            catch (Exception e)
            {
                ReportETLConfigure.Log.Logger.Instance.Exception(e.Message);
                ret = EXE_RETURN_ERROR_OTHER;
            }
            finally
            {
                if (mtx != null)
                {
                    // Reached only after WaitOne succeeded, because the failure path returned
                    // earlier, so this thread owns the mutex here.
                    mtx.ReleaseMutex();
                }
            }

            // Any non-zero code counts as failure and keeps the log.
            LogFinally(ret.Equals(EXE_RETURN_SUCCESS), logPath, errLogPath);
            return ret;
        }

        /// <summary>
        /// ログ出力用
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="logFileName"></param>
        /// <param name="errLogName"></param>
        private static void LogFinally(bool isSuccess, string logFileName, string errLogName)
        {
            if (!File.Exists(logFileName))
            {
                return;
            }

            if (!isSuccess)
            {
                // The old error log is removed first because File.Move fails when the destination
                // already exists.
                if (File.Exists(errLogName))
                {
                    try
                    {
                        File.Delete(errLogName);
                    }
                    catch (Exception e)
                    {
                        ReportETLConfigure.Log.Logger.Instance.Trace(e.Message);
                    }
                }
                try
                {
                    // File errors here are only traced, so cleanup does not change the exit code.
                    File.Move(logFileName, errLogName);
                }
                catch (Exception e)
                {
                    ReportETLConfigure.Log.Logger.Instance.Trace(e.Message);
                }
            }
            else
            {
                try
                {
                    File.Delete(logFileName);
                }
                catch (Exception e)
                {
                    ReportETLConfigure.Log.Logger.Instance.Trace(e.Message);
                }
            }
        }
    }
}

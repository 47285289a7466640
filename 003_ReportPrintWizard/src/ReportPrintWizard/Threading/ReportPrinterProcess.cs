/*
 * Starts ReportPrinter.exe from the folder of the executing assembly with the given argument text
 * and captures its standard output. It turns the outcome into one result line, which it queues to
 * the callback given at construction on every path, including failures. Lines start with "[○]" for
 * exit code 0 and with "[×" for a non-zero exit or an exception, which is the prefix that
 * PrintThread.CallBackTerminated tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace ReportPrintWizard.Threading
{
    /// <summary>
    /// ReportPrinter.exeマルチスレッド用制御クラス
    /// </summary>
    public class ReportPrinterProcess
    {
        /// <summary>
        /// コールバック
        /// </summary>
        private WaitCallback retCB = null;

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        public string OutPath = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cb"></param>
        public ReportPrinterProcess(WaitCallback cb)
        {
            retCB = cb;
        }

        /// <summary>
        /// ReportPrinter.exeプロセス起動
        /// プロセスの標準出力を取得する。
        /// </summary>
        /// <param name="state">プロセス起動引数</param>
        public void Execute(object state)
        {
            string arg = (string)state;
            ReportETLConfigure.Log.Logger.Instance.Trace("");
            string ret = string.Empty;
            try
            {
                // ReportPrinter.exeのパスとプロセス起動情報
                string sPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"ReportPrinter.exe");
                // A missing executable is thrown here and turned into a "[×]" line by the catch
                // below.
                if (!File.Exists(sPath))
                {
                    string msg = string.Format(Properties.Resources.MsgErr_FILE_NOTFOUND, sPath);
                    throw new System.IO.FileLoadException(msg);
                }
                ProcessStartInfo si = new ProcessStartInfo(sPath);
                si.Arguments = arg;
                si.WindowStyle = ProcessWindowStyle.Normal;
                si.CreateNoWindow = true;
                //２重リダイレクトは不可！ 子プロセスと標準出力の流し込み先を共有しないように！
                si.RedirectStandardOutput = true;
                si.RedirectStandardError = true;
                // Stream redirection requires UseShellExecute to be false.
                si.UseShellExecute = false;


                ReportETLConfigure.Log.Logger.Instance.Trace(si.Arguments);
                using (Process p = System.Diagnostics.Process.Start(si))
                {
                    // Both pipes are drained while it runs, so a full pipe cannot block the process.
                    p.BeginErrorReadLine();
                    // Standard output is read to the end before WaitForExit, so all of it is held
                    // in memory. Error lines are read asynchronously but have no handler, so they
                    // are not kept.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    string sout = string.Empty;
                    if (!p.ExitCode.Equals(0))
                    {
                        // Continuation lines are indented by four spaces and trailing whitespace
                        // is removed; for example, "a\r\nb\r\n" becomes "a\r\n    b".
                        sout = output.Replace("\r\n","\r\n    ").TrimEnd();
                        // A failure line holds the exit code, the output path, the indented output
                        // and the arguments, each in brackets.
                        ret = string.Format("[×:{0}][{1}][{2}][{3}]", p.ExitCode, OutPath, sout, si.Arguments);
                    }
                    else
                    {
                        sout = output.Replace("\r\n", "\r\n    ").TrimEnd();
                        // Success with no output gives "[○]:path"; otherwise the path is bracketed
                        // and the output follows on indented lines.
                        if (string.IsNullOrEmpty(sout))
                        {
                            ret = string.Format("[○]:{0}", OutPath);
                        }
                        else
                        {
                            ret = string.Format("[○]:[{0}]\r\n    {1}", OutPath, sout);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ret = string.Format("[×][{0}][Arg:{1}]", ex.Message, arg);
            }
            finally
            {
                // finally queues the callback on success, failure and exception alike. PrintThread
                // counts one callback per posted process and waits for it.
                ThreadPool.QueueUserWorkItem(retCB, ret);
            }
        }
    }
}

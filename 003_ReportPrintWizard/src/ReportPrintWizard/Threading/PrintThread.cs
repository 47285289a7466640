/*
 * Runs one ReportPrinterProcess per instance setup id on the thread pool, keeping at most
 * ThreadMax of them running at once. All state is static and shared. The constructor resets the
 * counters and takes the ids from a WizardProperty. Run starts Execute, and ThreadPost queues as
 * many items as there are free slots. Each finished process calls CallBackTerminated, which counts
 * it, reports its result line and posts more work. Execute polls isThreadFinished every 100 ms and
 * then queues the completion callback with retCode. Abort only stops further posting; processes
 * already posted run to the end and are still counted.
 */
using ReportPrintWizard.Arguments;
using Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace ReportPrintWizard.Threading
{
    /// <summary>
    /// ReportPrinter並列実行コントローラクラス ※複数起動対応版
    /// </summary>
    public class PrintThread
    {
        /// <summary>
        /// 終了コールバック
        /// </summary>
        protected static volatile WaitCallback retCB = null;

        /// <summary>
        /// 経過コールバック
        /// </summary>
        protected static volatile WaitCallback progCB = null;

        /// <summary>
        /// 経過あるいは情報用コールバック
        /// </summary>
        protected static volatile WaitCallback progInfoCB = null;

        /// <summary>
        /// ウィザードの引数情報プロパティ
        /// </summary>
        /// Command.csのインスタンスをそのまま継承するとマルチスレッドのため値の受け渡しが困難
        protected static WizardProperty Prop { get; set; }

        /// <summary>
        /// 多重度
        /// </summary>
        public int MaxThreadNum { get; protected set; }

        /// <summary>
        /// 処理件数
        /// </summary>
        public int ItemMaxNum
        {
            get
            {
                int ret = 0;
                // The count is read under syncRoot. It is the number of ids taken when the
                // constructor ran.
                lock (syncRoot)
                {
                    ret = itemCount;
                }
                return ret;
            }
        }

        /// <summary>
        /// 異常判定フラグ
        /// </summary>
        public bool IsThreadAbort
        {
            get {
                bool ret = false;
                // Reads the abort flag under the same lock that Abort sets it with.
                lock (syncRoot)
                {
                    ret = isThreadAbort;
                }
                return ret;
            }
        }

        /// <summary>
        /// syncRoot for lock
        /// </summary>
        protected static object syncRoot = new object();

        /// <summary>
        /// Thread Finished Flag
        /// </summary>
        protected static volatile bool isThreadFinished = false;

        /// <summary>
        /// Thread Abort Flag
        /// </summary>
        protected static volatile bool isThreadAbort = false;

        /// <summary>
        /// Item counter
        /// </summary>
        protected static volatile int itemCount = 0;

        /// <summary>
        /// Post Counter
        /// </summary>
        protected static volatile int postNum = 0;

        /// <summary>
        /// Terminated Counter
        /// </summary>
        protected static volatile int terminateNum = 0;

        /// <summary>
        /// ThreadClass Return code
        /// </summary>
        protected static volatile int retCode = 0;

        /// <summary>
        /// Working child thread num
        /// </summary>
        protected static volatile int workNum = 0;

        /// <summary>
        /// InstanceSetupId
        /// </summary>
        protected static volatile Dictionary<int, string> iids;

        /// <summary>
        /// ProgressLogger
        /// </summary>
        private class ProgressLogger
        {
            /// <summary>
            /// ログレベル
            /// </summary>
            static ReportETLConfigure.Log.Logger.Level level;

            /// <summary>
            /// Singletoneインスタンス参照用静的メンバ
            /// 　※new可能であればクラス不要
            /// </summary>
            private static ProgressLogger instance;

            /// <summary>
            /// syncRoot for lock
            /// </summary>
            private static object syncRoot = new object();

            /// <summary>
            /// コンフィグ定義のログレベル設定
            /// </summary>
            /// <param name="lv"></param>
            public void SetParam(ReportETLConfigure.Log.Logger.Level lv) {
                level = ReportETLConfigure.Log.Logger.lv;
            }

            private ProgressLogger()
            {
                ;
            }

            /// <summary>
            /// Singletonパターン参照メソッド
            /// </summary>
            public static ProgressLogger Instance
            {
                get
                {
                    // Double-checked creation: the outer test skips the lock once the instance
                    // exists, and the inner test stops two threads that both saw null from
                    // creating two loggers.
                    if (instance == null)
                    {
                        lock (syncRoot)
                        {
                            if (instance == null)
                            {
                                instance = new ProgressLogger();
                            }
                        }
                    }
                    return instance;
                }
            }

            /// <summary>
            /// Information
            /// </summary>
            /// <param name="msg"></param>
            public void Info(string msg = null)
            {
                // Info is dropped at ERROR, FATAL and NONE; INFO, DEBUG, TRACE and any other value
                // send it.
                switch (level)
                {
                    case ReportETLConfigure.Log.Logger.Level.ERROR:
                    case ReportETLConfigure.Log.Logger.Level.FATAL:
                    case ReportETLConfigure.Log.Logger.Level.NONE:
                        return;
                    case ReportETLConfigure.Log.Logger.Level.INFO:
                        break;
                    case ReportETLConfigure.Log.Logger.Level.DEBUG:
                        break;
                    case ReportETLConfigure.Log.Logger.Level.TRACE:
                        break;
                    default:
                        break;
                }
                // Frame 1 is the method that called Info, not Info itself, which is why the frame
                // is taken at the top of the method.
                StackFrame sf = new StackFrame(1);
                Send(sf, msg);
            }

            /// <summary>
            /// Debug
            /// </summary>
            /// <param name="msg"></param>
            public void Debug(string msg = null)
            {
                // Debug is sent only at the DEBUG level; TRACE and every other level drop it.
                switch (level)
                {
                    case ReportETLConfigure.Log.Logger.Level.DEBUG:
                        break;
                    default:
                        return;
                }
                StackFrame sf = new StackFrame(1);
                Send(sf, msg);
            }

            /// <summary>
            /// 経過情報の送出
            /// </summary>
            /// <param name="sf">StackFrame 作成したログの呼出元特定の為メソッドエントリ直下から投入</ param>
            /// <param name="msg">Log Message</param>
            private void Send(StackFrame sf, string msg)
            {
                // Every message that passes the level check is also written to the trace log,
                // whether or not a callback exists.
                ReportETLConfigure.Log.Logger.Instance.Trace(msg);

                //Thread ID取得
                int tid = System.Threading.Thread.CurrentThread.ManagedThreadId;

                //Method名取得
                var module = sf.GetMethod().Module.Name;
                var cls = sf.GetMethod().DeclaringType.Name;
                var method = sf.GetMethod().Name;

                string pfx = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
                // The line is the managed thread id in brackets, then local time in the form
                // yyyy/MM/dd HH:mm:ss.fff, then the message.
                string fmt = string.Format("[{0}] {1} {2}", tid, pfx, msg);

                //間接的にconsole出力するコールバックはThreadPoolで実施する！ほかCBあるので注意
                if (progInfoCB != null) {
                    ThreadPool.QueueUserWorkItem(progInfoCB, fmt);
                } else {
                    ReportETLConfigure.Log.Logger.Instance.Info(msg);
                }
            }
        }


        /// <summary>
        /// レポート出力プロセス並列制御実効メソッド
        /// </summary>
        /// <param name="prop"></param>
        public PrintThread(WizardProperty prop)
        {
            PrintThread.ProgressLogger.Instance.SetParam(ReportETLConfigure.Log.Logger.lv);
            // All state below is static. A new PrintThread replaces the items and callbacks of any
            // earlier one and starts its counters and flags anew.
            MaxThreadNum = Properties.Settings.Default.ThreadMax;
            postNum = terminateNum = workNum = retCode = 0;
            isThreadAbort = false;

            Prop = prop;      // 引数に与えられたプロパティを格納
            // iids refers to the property's own dictionary, but itemCount is fixed here. Ids added
            // later are not counted, and removed ones would break the index lookup in ThreadPost.
            iids = prop.InstanceSetupIds; //受渡の利便のためにクラス変数を作成
            itemCount = iids.Count;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="prgCB"></param>
        /// <param name="infoCB"></param>
        /// <param name="compCB"></param>
        public PrintThread(WizardProperty prop, WaitCallback prgCB, WaitCallback infoCB, WaitCallback compCB)
            : this (prop)
        {
            // The callbacks are static. They stay in effect for later PrintThread objects, and the
            // one-argument constructor does not clear callbacks set by an earlier instance.
            progCB = prgCB;
            progInfoCB = infoCB;
            retCB = compCB;
        }

        /// <summary>
        /// 各ReportPrinterプロセス起動 (外部からの呼出用)
        /// </summary>
        /// <returns>リターンコード</returns>
        public virtual int Run()
        {
            ReportETLConfigure.Log.Logger.Instance.Trace("");
            ProgressLogger.Instance.Info(iids.Count.ToString() + "インスタンス出力します。");

            // Without a completion callback, Execute blocks here until every process has reported,
            // so the returned code is final. With one, Execute runs on the pool, Run returns the
            // current retCode at once, and the final code arrives through retCB.
            if (retCB == null)
            {
                Execute(null);
            }
            else
            {
                WaitCallback worker = Execute;
                ThreadPool.QueueUserWorkItem(worker);
            }
            return retCode;
        }

        /// <summary>
        /// 各ReportPrinterプロセス起動 (内部呼出用)
        /// </summary>
        /// <param name="state"></param>
        protected static void Execute(object state)
        {
            ReportETLConfigure.Log.Logger.Instance.Trace("");

            // The flag is cleared before the first post because ThreadPost with zero items, or a
            // fast process's callback, can set it true straight away.
            isThreadFinished = false;
            ThreadPost();

            // Completion is signalled only through this flag, checked every 100 ms.
            while (!isThreadFinished)
            {
                System.Threading.Thread.Sleep(100);
            }
            //終了コールバック呼出
            if (retCB != null)
            {
                // retCode is passed as the callback's state object.
                ThreadPool.QueueUserWorkItem(retCB, retCode);
            }
            // postNum is reported, not terminateNum; after an abort it can be lower than the id
            // count.
            ProgressLogger.Instance.Info(postNum.ToString() + "/"+ iids.Count.ToString()+"インスタンス処理しました。");
            ReportETLConfigure.Log.Logger.Instance.Debug(postNum.ToString()+" "+terminateNum.ToString() +" Finish...");
        }

        /// <summary>
        /// Abort
        /// </summary>
        public void Abort()
        {
            ReportETLConfigure.Log.Logger.Instance.Trace("");
            lock (syncRoot)
            {
                // Only ThreadPost reads this flag, so it prevents new posts. Execute still waits
                // until every posted process has called back.
                isThreadAbort = true;
            }
        }

        /// <summary>
        /// 各ReportPrinterプロセスポスト
        /// </summary>
        protected static void ThreadPost()
        {
            // With no ids there is nothing to wait for, so the run is marked finished at once.
            if (itemCount.Equals(0))
            {
                isThreadFinished = true;
            }
            else
            {
                lock (syncRoot)
                {
                    //事前に空きスレッド計測
                    int workerThreads, completionPortThreads;
                    ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
                    // Free slots are ThreadMax minus the running count, lowered to the pool's free
                    // worker threads. For example, ThreadMax 4, one running and ten free workers
                    // allow three posts.
                    int postMax = Properties.Settings.Default.ThreadMax - workNum;
                    if (workerThreads < postMax)
                    {
                        postMax = workerThreads;
                    }
                    for (int i = 0; i < postMax; i++)
                    {
                        if (isThreadAbort)
                        {
                            break;
                        }
                        // postNum is both the number posted and the index of the next id; posting
                        // stops once every id has been queued.
                        if (itemCount > postNum)
                        {
                            //対象パラメータ稼働
                            CommandLine cl = new CommandLine();
                            int iid = iids.Keys.ToList()[postNum];
                            // When no command line is produced for item postNum, nothing is posted
                            // and postNum stays the same, so the next loop pass tries the same
                            // index again.
                            if (Prop.ToPrinterCommandLine(ref cl, postNum))
                            {
                                string ssArg = cl.CreateCommandLine();
                                ReportETLConfigure.Log.Logger.Instance.Trace(ssArg);

                                // 引数スレッド派生
                                ReportPrinterProcess printerThreadClass = new ReportPrinterProcess(CallBackTerminated);
                                printerThreadClass.OutPath = cl.GetValue("out");
                                WaitCallback callBack = printerThreadClass.Execute;
                                ThreadPool.QueueUserWorkItem(callBack, ssArg);

                                // Both counters change under syncRoot, the same lock that
                                // CallBackTerminated uses to decrement workNum.
                                postNum++;
                                workNum++;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// コールバック
        /// </summary>
        protected static void CallBackTerminated(object state)
        {
            lock (syncRoot)
            {
                string log = (string)state;
                // A line counts as success only if it starts with "[○". ReportPrinterProcess
                // writes "[○]" for exit code 0 and "[×" otherwise. Any failure sets retCode to the
                // error code, and nothing later resets it during the run.
                string sp = @"^\[([○].*)\].*";
                var m = System.Text.RegularExpressions.Regex.Match(log, sp);
                if(!m.Success)
                {
                    ReportETLConfigure.Log.Logger.Instance.Error(log);
                    retCode = Program.EXE_RETURN_ERROR_OTHER;
                }

                // Every callback, whether it succeeded or failed, frees one slot and counts as one
                // finished item.
                terminateNum++;
                workNum--;

                //終了時毎次イベント用途 帳票出力ごとの通知が不要な場合はNull
                if (progCB != null) {
                    ThreadPool.QueueUserWorkItem(progCB, log);
                } else {
                    //WindowsFormにConsoleを流し込むと間違いなく、他ダイアログ表示時に落ちる
                    ReportETLConfigure.Log.Logger.Instance.Info(log);
                }
                // The run ends when every item is done or, after Abort, when every posted process
                // has reported. For example, with three posted, an abort, and then three
                // terminated, the run ends.
                if (itemCount == terminateNum)
                {
                    isThreadFinished = true;
                }
                if (postNum == terminateNum && isThreadAbort)
                {
                    isThreadFinished = true;
                }
            }
            // The flag is read after the lock is released. ThreadPost takes the lock again to fill
            // the slot just freed.
            if (!isThreadFinished)
            {
                ThreadPost();
            }
        }
    }
}

/*
 * Sets up logging, loads the ETL configuration and runs one ETLAction, then returns the result as
 * the process exit code. The -sr argument decides IsPR, which selects both the default log folder
 * and the configuration. Each failing stage returns its own code: -1 when creating the
 * configuration fails, -2 when Load returns false, -200 when Load throws, -3 when creating the
 * parameters or ETLAction fails, and -4 when Run throws. Otherwise the code is Run's own value.
 * LogFinally then deletes the run's log on success or keeps it under a fixed error-log name on
 * failure.
 */
using Common;
using ReportETL.Arguments;
using ReportETLConfigure;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LIB = ReportETLConfigure.LIB;
using Log = ReportETLConfigure.Log;

namespace ReportETL
{
    class Program
    {
        static int Main(string[] args)
        {
            string ver = LIB.Product.GetVersion();
            Property argprop = new Property();
            argprop.ParseArgument(args);

            string dir = Properties.Settings.Default.LogDir;
            // The name includes the current time to the second, so separate runs write separate
            // log files, while the error log name stays fixed.
            string logname = "ReportETL_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".log";
            string errName = "ReportETL_Error.log";

            string logFile = string.Empty;
            // A configured LogDir is used as set for the log file, and its full path becomes the
            // folder of the error log. Without a configured LogDir, both files go to the product's
            // default log folder for this IsPR value.
            if (!string.IsNullOrEmpty(dir))
            {
                dir = System.IO.Path.GetFullPath(dir);
                logFile = System.IO.Path.Combine(Properties.Settings.Default.LogDir, logname);
            }
            else
            {
                dir = BomETLConfigure.GetBFDLogsDir(ver, argprop.IsPR);
                logFile = System.IO.Path.Combine(dir, logname);
            }
            string errLogFile = System.IO.Path.Combine(dir, errName);

            Log.Logger.Instance.Init(Properties.Settings.Default.LogLv, logFile);
            Log.Logger.Instance.Info(logname);
            Log.Logger.Instance.Info("Product:" + ver);

            Log.Logger.Instance.Trace("");

            int ret = 0;
            BomETLConfigure setup;
            try
            {
                setup = new BomETLConfigure(ver, argprop.IsPR);
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Exception(e.Message);
                ret = -1;
                LogFinally(false, logFile, errLogFile);
                return ret;
            }

            Log.Logger.Instance.Trace("Configure Created...");

            try
            {
                if (!setup.Load())
                {
                    Log.Logger.Instance.Error("");
                    ret = -2;
                    LogFinally(false, logFile, errLogFile);
                    return ret;
                }
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Exception(e.Message);
                LogFinally(false, logFile, errLogFile);
                return -200;
            }

            Log.Logger.Instance.Trace("Config Loaded...");
            ETLAction etl;

            try
            {
                // Single throws unless the configuration yields exactly one ETL parameter element.
                // That exception, and any FormatException from ETLAction, ends the run with -3.
                System.Xml.Linq.XElement paramRoot = (System.Xml.Linq.XElement)setup.GetETLParam().Single();
                etl = new ETLAction(paramRoot);
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Exception(e.Message);
                ret = -3;
                LogFinally(false, logFile, errLogFile);
                return ret;
            }


            try
            {
                ret = etl.Run();
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Exception(e.Message);
                ret = -4;
                LogFinally(false, logFile, errLogFile);
                return ret;
            }

            Log.Logger.Instance.Info("return code = " + ret);

            // Run returns 0 even after some caught failures, so LastErrMsg is logged here only for
            // nonzero results.
            if (!ret.Equals(0))
            {
                Log.Logger.Instance.Error("result = " + etl.LastErrMsg);
            }

            LogFinally(ret.Equals(0), logFile, errLogFile);
            return ret;
        }

        /// <summary>
        /// On failure, the run's log replaces any previous error log, so only the latest failed run
        /// is kept; on success, the log is deleted. If the log file does not exist nothing happens,
        /// and file errors are only traced to the logger.
        /// </summary>
        static void LogFinally(bool isSuccess, string logFileName, string errLogName)
        {
            if(!File.Exists(logFileName))
            {
                return;
            }

            if (!isSuccess)
            {
                if (File.Exists(errLogName))
                {
                    try
                    {
                        File.Delete(errLogName);
                    }
                    catch (Exception e)
                    {
                        Log.Logger.Instance.Trace(e.Message);
                    }
                }
                try
                {
                    File.Move(logFileName, errLogName);
                }
                catch (Exception e)
                {
                    Log.Logger.Instance.Trace(e.Message);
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
                    Log.Logger.Instance.Trace(e.Message);
                }
            }
        }
    }
}

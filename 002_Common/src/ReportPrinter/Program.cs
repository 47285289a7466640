/*
 * Command-line entry point that fills FastReport designs (.frx) with run parameters and database
 * settings and exports them to PDF, Excel 2007 or MHT. Main lets PrinterProperty parse the
 * arguments, then calls execute inside an FREnv with its progress display turned off. execute
 * loads each design, DesignPrepare sets the report parameters and rewrites the design's connection
 * strings, and Print picks the exporter from the output mode and writes the file. Failures inside
 * execute travel up as exceptions, which Main turns into exit code 2; argument errors give exit
 * code 1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Data.SqlClient;
using FastReport;
using FastReport.Data;
using FastReport.Export.OoXML;
using FastReport.Export.Pdf;
using FastReport.Export.Mht;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Export;
using System.Resources;
using ReportPrinter.Arguments;
using Common;

namespace ReportPrinter
{
    internal class Program
    {
        /// <summary>
        ///  終了コード：成功
        /// </summary>
        private const int EXE_RETURN_SUCCESS = 0;

        /// <summary>
        ///  終了コード：パラメーターエラー
        /// </summary>
        private const int EXE_RETURN_ERROR_PARAMETER = 1;

        /// <summary>
        ///  終了コード：その他エラー
        /// </summary>
        private const int EXE_RETURN_ERROR_OTHER = 2;

        private static string ErrMsg = string.Empty;

        /// <summary>
        /// メイン関数
        /// </summary>
        /// <param name="args"></param>
        /// <returns>終了コード</returns>
        private static int Main(string[] args)
        {
            int iRet = EXE_RETURN_SUCCESS;
            PrinterProperty prop = new PrinterProperty();
            bool parseRet = false;
            try
            {
                parseRet = prop.ParseArgument(args);
            }
            catch (Exception ex)
            {
                string strWork = ex.Message;
                // When an exception has an empty message, the MsgErrFATAL resource text is used
                // instead, so that something is printed before exit code 2.
                if (String.IsNullOrEmpty(ex.Message))
                {
                    strWork = Properties.Resources.MsgErrFATAL;
                }
                
                Console.WriteLine(strWork);
                return EXE_RETURN_ERROR_OTHER;
            }
            if (parseRet == false)
            {
                // ErrorMessages is read as key/value pairs and printed one per line as
                // "key:value"; after a failed parse, execute is never called.
                foreach (KeyValuePair<string, string> kvp in prop.ErrorMessages)
                {
                    Console.WriteLine(kvp.Key + ":" + kvp.Value);
                }

                iRet = EXE_RETURN_ERROR_PARAMETER;
            }
            else
            {
                using (FREnv fr = new FREnv())
                {
                    // Turned off before execute runs, so that report preparation and export show
                    // no progress dialogs from this console program.
                    fr.ShowProgress = false;

                    try
                    {
                        iRet = execute(prop);
                        if (iRet != EXE_RETURN_SUCCESS)
                        {
                            Console.WriteLine(ErrMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        iRet = EXE_RETURN_ERROR_OTHER;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// 印刷実行処理
        /// </summary>
        /// <param name="prop"></param>
        /// <returns>終了コード</returns>
        private static int execute(PrinterProperty prop)
        {
            int iRet = EXE_RETURN_SUCCESS;

            string strOutPath = prop.OutPath;
            string strWork = string.Empty;

            try
            {
                // There are two modes. By default each design is prepared and exported to its own
                // file; with IsAggregateDesign, all designs are prepared into one report and
                // exported once.
                if (!prop.IsAggregateDesign)
                {
                    foreach (string item in prop.FrxPaths)
                    {
                        // strWork remembers the design being processed, so that the
                        // KeyNotFoundException handler below can name the file.
                        strWork = item;

                        string strReportName = Path.GetFileNameWithoutExtension(item);
                        // Each design gets its own output name: OutPath "D:\out\rep_123456" and
                        // design "C:\frx\Sales.frx" give "D:\out\rep_123456_Sales", to which Print
                        // then adds the extension, for example ".pdf".
                        strOutPath = prop.OutPath + "_" + strReportName;

                        Report rpt = new Report();
                        try
                        {
                            rpt.Load(item);
                            if (DesignPrepare(ref rpt, ref prop))
                            {
                                // A design whose Prepare returns false is skipped without export
                                // and without changing the exit code. A false result from Print
                                // sets exit code 2, but the loop still goes on to the next design.
                                if (rpt.Prepare())
                                {
                                    if(!Print(ref rpt, ref prop, strOutPath))
                                    {
                                        iRet = EXE_RETURN_ERROR_OTHER;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            rpt.Dispose();
                            rpt = null;
                        }
                    }
                }
                else
                {
                    bool append = false;
                    Report rpt = new Report();
                    try
                    {
                        foreach (string item in prop.FrxPaths)
                        {
                            strWork = item;

                            rpt.Load(item);

                            if (DesignPrepare(ref rpt, ref prop))
                            {
                                // One Report object receives every design in turn. The first
                                // Prepare(false) starts the prepared pages and each later
                                // Prepare(true) appends to them, so the single export below holds
                                // all prepared designs in FrxPaths order.
                                rpt.Prepare(append);
                                append = true;
                            }
                        }

                        // Exported once to OutPath itself, with no per-design suffix, for example
                        // "D:\out\rep_123456.pdf".
                        if (!Print(ref rpt, ref prop, strOutPath))
                        {
                            iRet = EXE_RETURN_ERROR_OTHER;
                        }
                    }
                    finally
                    {
                        if (rpt != null)
                        {
                            rpt.Dispose();
                            rpt = null;
                        }
                    }

                    strWork = string.Empty;
                }
            }
            catch (KeyNotFoundException ex)
            {
                // The missing parameter's name is carried as the exception message. It is
                // formatted together with the design's file name into the
                // MsgErrDesignParameterNotFound text and rethrown as a plain Exception. The next
                // catch clause does not see that exception, and Main prints it.
                string frxName = Path.GetFileName(strWork);
                string msg = string.Format(Properties.Resources.MsgErrDesignParameterNotFound, frxName, ex.Message);
                iRet = EXE_RETURN_ERROR_OTHER;
                throw new Exception(msg);
            }
            catch (Exception ex)
            {
                // Any other failure is printed here and rethrown unchanged, so Main prints its
                // message as well. This includes the OutPath format error from DesignPrepare and a
                // NotSupportedException from Print.
                Console.WriteLine(ex.Message);
                iRet = EXE_RETURN_ERROR_OTHER;
                throw;
            }

            return iRet;
        }

        /// <summary>
        /// 印刷前のデザインの前処理
        /// </summary>
        /// <param name="rpt"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        private static bool DesignPrepare(ref Report rpt, ref PrinterProperty prop)
        {
            string ShortDate = string.Empty;

            {
                //文字検索パターン   ^.*_(?<shortDate>[0-9]{6})(\([0-9]+\))?$
                string ptOutPath = @"^.*_(?<shortDate>[0-9]{6})(\([0-9]+\))?$";
                // OutPath must end in an underscore and six digits (and the wizard's "(n)"), which become
                // history_shortdate: "D:\out\rep_123456" gives "123456". The base OutPath is
                // checked, not the per-design name built in execute, and a mismatch throws before
                // any parameter is set.
                Match outPathMatch = System.Text.RegularExpressions.Regex.Match(prop.OutPath, ptOutPath);

                if (outPathMatch.Success)
                {
                    ShortDate = outPathMatch.Groups["shortDate"].Value;
                }
                else
                {
                    throw new System.IO.InvalidDataException("OutPath Format Error(^.*_([0-9]{6})$):" + prop.OutPath);
                }
            }


            // Each parameter is set in its own try so that a failure names that parameter. The
            // underlying message is printed, and a KeyNotFoundException carrying only the
            // parameter name is thrown; execute turns it into the resource message.
            try
            {
                rpt.SetParameterValue("instance_setup_id", prop.InstanceSetupId);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new KeyNotFoundException("instance_setup_id");
            }

            try
            {
                rpt.SetParameterValue("history_id", prop.HistoryId);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new KeyNotFoundException("history_id");
            }

            try
            {
                // The licence info object decides whether evaluation_license is true; the design
                // receives it as a plain bool.
                bool evalVersion = prop.EnableLicenceInfo.IsEvaluationVersion();
                rpt.SetParameterValue("evaluation_license", evalVersion);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new KeyNotFoundException("evaluation_license");
            }

            try
            {
                rpt.SetParameterValue("history_shortdate", ShortDate);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new KeyNotFoundException("history_shortdate");
            }

            // The RDB and EXTDB blocks below follow the same steps, each for its own data source
            // and only when its IsEnable is set.
            if (prop.RDB.IsEnable)
            {   // RDBアクセスの有無

                // The connection is looked up by the object name given in DesignDataSource. A
                // missing name throws KeyNotFoundException with that name, while an object of
                // another type makes the cast throw InvalidCastException.
                MsSqlDataConnection _RDB = (MsSqlDataConnection)rpt.FindObject(prop.RDB.DesignDataSource);
                if (_RDB == null)
                {
                    throw new KeyNotFoundException(prop.RDB.DesignDataSource);
                }

                // Building from the design's own connection string keeps its other keywords; only
                // server, catalog and authentication are replaced. With PersistSecurityInfo false,
                // the password is not returned in the connection string once the connection is
                // open.
                SqlConnectionStringBuilder sqlcsb = new SqlConnectionStringBuilder(_RDB.ConnectionString);
                sqlcsb.PersistSecurityInfo = false;
                sqlcsb["Data Source"] = prop.RDB.Server;
                sqlcsb["Initial Catalog"] = prop.RDB.Name;
                // With Windows authentication, only Integrated Security is set. Otherwise the
                // plain user and password from the arguments are written in, and Integrated
                // Security is turned off.
                if (prop.RDB.AuthWindows)
                {
                    sqlcsb["Integrated Security"] = true;
                }
                else
                {
                    sqlcsb["User ID"] = prop.RDB.UserPlain;
                    sqlcsb["Password"] = prop.RDB.PassPlain;
                    sqlcsb["Integrated Security"] = false;
                }

                _RDB.ConnectionString = sqlcsb.ToString();
            }

            // The same rewrite as for RDB, applied to the data source named by the EXTDB settings.
            if (prop.EXTDB.IsEnable)
            {   // EXTDB

                MsSqlDataConnection _EXTDB = (MsSqlDataConnection)rpt.FindObject(prop.EXTDB.DesignDataSource);
                if (_EXTDB == null)
                {
                    throw new KeyNotFoundException(prop.EXTDB.DesignDataSource);
                }

                SqlConnectionStringBuilder sqlcsb = new SqlConnectionStringBuilder(_EXTDB.ConnectionString);
                sqlcsb.PersistSecurityInfo = false;
                sqlcsb["Data Source"] = prop.EXTDB.Server;
                sqlcsb["Initial Catalog"] = prop.EXTDB.Name;
                if (prop.EXTDB.AuthWindows)
                {
                    sqlcsb["Integrated Security"] = true;
                }
                else
                {
                    sqlcsb["User ID"] = prop.EXTDB.UserPlain;
                    sqlcsb["Password"] = prop.EXTDB.PassPlain;
                    sqlcsb["Integrated Security"] = false;
                }

                _EXTDB.ConnectionString = sqlcsb.ToString();
            }

            return true;
        }

        /// <summary>
        /// 参照による印刷(frx形式のファイルから)
        /// </summary>
        /// <param name="rpt"></param>
        /// <param name="prop"></param>
        /// <param name="outPath"></param>
        /// <returns></returns>
        private static bool Print(ref Report rpt, ref PrinterProperty prop, string outPath)
        {
            bool ret = false;
            ExportBase export = null;
            string strFilename = string.Empty;

            try
            {
                // The output mode selects both the exporter and the extension, which replaces any
                // extension in outPath: "rep_123456_Sales" becomes "rep_123456_Sales.xlsx" in
                // EXCELX mode.
                if (prop.Mode.Equals(Common.Property.OUTPUTMODE.PDF))
                {
                    export = new PDFExport();
                    strFilename = Path.ChangeExtension(outPath, ".pdf");
                }
                else if (prop.Mode.Equals(Common.Property.OUTPUTMODE.EXCELX)) 
                {
                    Excel2007Export ee = new Excel2007Export();
                    // Wysiwyg for Excel and MHT comes from the application settings ExcelWysiwyg
                    // and MhtmWysiwyg, both True by default, rather than from the arguments.
                    ee.Wysiwyg = Properties.Settings.Default.ExcelWysiwyg;

                    export = ee;
                    strFilename = Path.ChangeExtension(outPath, ".xlsx");
                }
                else if (prop.Mode.Equals(Common.Property.OUTPUTMODE.MHTML)) 
                {
                    MHTExport me = new MHTExport();
                    me.Wysiwyg = Properties.Settings.Default.MhtmWysiwyg;

                    export = me;
                    strFilename = Path.ChangeExtension(outPath, ".mht");
                }
                else
                {
                    // Any other mode stops here before an exporter is created, so export stays
                    // null and nothing is disposed.
                    throw new NotSupportedException(prop.Mode.ToString());
                }

                rpt.Export(export, strFilename);

                ret = true;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The exporter is disposed whether or not Export succeeded; exceptions still reach
                // execute because the catch only rethrows.
                if (export != null)
                {
                    export.Dispose();
                    export = null;
                }
            }

            return ret;
        }
    }
}

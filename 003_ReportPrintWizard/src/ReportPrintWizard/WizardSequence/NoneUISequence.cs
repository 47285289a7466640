/*
 * Runs the report printing steps without any dialog, as a chain of NoneUISequence steps: database
 * check, term selection, instance selection and file naming, design file check, summary log, and
 * printing. Each constructor creates its successor, so constructing SelectReportDB builds the
 * whole chain down to Terminate. A step that needs the database sets a Try* flag, and the runner
 * is expected to inject the matching delegate through a Set* override before Validation, which
 * otherwise throws. The steps share Prop, so the term and instances chosen earlier decide the file
 * names, the summary and what PrintThread receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Wizard.Connection.PrintWizard;
using Wizard.Connection;

using ReportETLConfigure;
using ReportETLConfigure.DB;
using ReportETLConfigure.Log;

using ReportPrintWizard.Threading;

using ReportPrintWizard.UI;


namespace ReportPrintWizard.WizardSequence
{
    public class SelectReportDB : NoneUISequence
    {
        #region delegate

        /// <summary>
        /// Connect delegate injected through SetTryCon. Validation throws when the DB info is
        /// usable but this is still null.
        /// </summary>
        private event Open Method;

        #endregion delegate

        public SelectReportDB(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            // Creating Next here links the following step at construction time, so the whole
            // sequence exists before the first Run.
            Next = new SelectReportOutputInfo(this);

            // Tells the runner to call SetTryCon with a connect delegate before Validation.
            TryCon = true;
        }

        public override void SetTryCon(Open method)
        {
            Method = method;
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");
            return base.Run();
        }

        public override bool Validation()
        {
            bool result = false;
            string message = string.Empty;
            // When IsEnableDbInfo rejects the connection settings, the step returns false without
            // connecting and without checking Method.
            if (WizardSeqAction.IsEnableDbInfo(Prop.RDB, ref message))
            {
                if (null == Method)
                {
                    throw new InvalidOperationException("TryCon Property not True");
                }

                if (null != Prop)
                {
                    if (Prop.RDB != null)
                    {
                        // The connect attempt is the step's result, so a failed connection fails
                        // validation.
                        result = Method(Prop.RDB);
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            return result;
        }
    }

    public class SelectReportOutputInfo : NoneUISequence
    {
        #region delegate

        /// <summary>
        /// Term list delegate injected through SetTermList. Validation throws when it is missing.
        /// </summary>
        private event GetTermList Method;

        #endregion delegate

        public SelectReportOutputInfo(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Next = new SelectReportInstance(this);
            TryGetTerm = true;
        }

        public override void SetTermList(GetTermList method)
        {
            Method = method;
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");
            return base.Run();
        }

        public override bool Validation()
        {
            bool result = false;
            if (null == Method)
            {
                throw new InvalidOperationException("TryGetTerm Property not True");
            }

            List<TermDATA> list = new List<TermDATA>();

            if (null != Prop)
            {
                // The delegate fills list by ref. A false return leaves result false and Prop
                // untouched.
                result = Method(ref list);
                if (result)
                {
                    Logger.Instance.Debug("TermData:" + list.Count.ToString());
                    // An empty term list is logged as no report data and fails the step.
                    if (list.Count.Equals(0))
                    {
                        Logger.Instance.Error(Properties.Resources.MsgErrNoReportData);
                        result = false;
                    }
                    else
                    {
                        List<int> termids = list.Select(r => r.TermId).ToList();
                        // HistoryId -1 means no term was chosen, so the lowest TermId is taken.
                        // With terms 5, 3 and 8, term 3 and its dates are selected.
                        if (Prop.HistoryId.Equals(-1))
                        {
                            int tid = termids.Min();
                            TermDATA t = list.Where(r => r.TermId.Equals(tid)).FirstOrDefault();
                            Prop.HistoryId = tid;
                            Prop.OutputTermS = t.StartDate;
                            Prop.OutputTermE = t.EndDate;
                        }

                        // A chosen HistoryId must be one of the fetched terms. For example, 7
                        // against terms 3, 5 and 8 fails with the no-data error.
                        result = termids.Contains(Prop.HistoryId);
                        if (!result)
                        {
                            Logger.Instance.Error(Properties.Resources.MsgErrNoReportData);
                        }
                        else
                        {
                            // The period is reloaded from the matching term, which replaces any
                            // dates already in Prop.
                            int tid = Prop.HistoryId;
                            TermDATA t = list.Where(r => r.TermId.Equals(tid)).FirstOrDefault();
                            Prop.HistoryId = tid;
                            Prop.OutputTermS = t.StartDate;
                            Prop.OutputTermE = t.EndDate;
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException();
            }

            return result;
        }
    }

    public class SelectReportInstance : NoneUISequence
    {
        #region delegate

        /// <summary>
        /// System info delegate, used here only to find machine names for the file name rule.
        /// </summary>
        private event GetInstanceSystemInfoList BasicMethod;
        /// <summary>
        /// Instance list delegate, queried with the selected term id.
        /// </summary>
        private event GetInstanceList Method;


        #endregion delegate

        public SelectReportInstance(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            TryGetInstance = true;
            TryGetSystemBasic = true;
            Next = new SelectReportSheets(this);
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");
            return base.Run();
        }

        public override void SetInstanceList(GetInstanceList method)
        {
            Method = method;
        }

        public override void SetSystemBasicList(GetInstanceSystemInfoList method)
        {
            BasicMethod = method;
        }

        public override bool Validation()
        {
            bool result = false;

            if (null == Method)
            {
                throw new InvalidOperationException("TryGetInstance Property not True");
            }

            if (null == BasicMethod)
            {
                throw new InvalidOperationException("TryGetSystemBasic Property not True");
            }


            if (null != Prop)
            {
                // The term key is the start month in yyyyMM form. It feeds both the system info
                // query and the file name suffix.
                string term = Prop.OutputTermS.ToString("yyyyMM");
                List<SystemBasicInfo> basiclist = new List<SystemBasicInfo>();
                // The return value is ignored. Instances with no matching system info entry fall
                // back to the instance name for the machine placeholder.
                if (BasicMethod(term, ref basiclist, true))
                {
                }

                int tid = Prop.HistoryId;
                List<BomInstanceDATA> list = new List<BomInstanceDATA>();
                // The instance query decides the step's result. A false return skips all naming
                // and leaves InstanceSetupIds as it was.
                result = Method(tid, ref list);
                
                if (result)
                {
                    Logger.Instance.Debug("[TermData:" + tid.ToString() + "][BomInstanceDATA:" + list.Count.ToString() + "]");
                    if (list.Count.Equals(0))
                    {
                        Logger.Instance.Error(Properties.Resources.MsgErrNoReportData);
                        result = false;
                    }
                    else
                    {
                        List<BomInstanceDATA> cand;

                        // InstanceAll -1 selects every instance. Otherwise the keys already in
                        // InstanceSetupIds act as a filter, or all instances are taken when the
                        // map is empty. In both cases the map is cleared and rebuilt below,
                        // mapping instance id to output file name.
                        if (Prop.InstanceAll.Equals(-1))
                        {
                            Prop.InstanceSetupIds.Clear();
                            cand = list;
                        }
                        else
                        {
                            if (!Prop.InstanceSetupIds.Count.Equals(0))
                            {
                                cand = list.Where(r => Prop.InstanceSetupIds.Keys.Contains(r.InstanceId)).ToList();
                            }
                            else
                            {
                                cand = list;
                            }
                            Prop.InstanceSetupIds.Clear();
                        }

                        foreach (BomInstanceDATA d in cand)
                        {
                            int id = d.InstanceId;
                            // Null when the system info list has no entry for this instance.
                            SystemBasicInfo data = basiclist.Where(r => r.InstanceSetupId.Equals(id)).FirstOrDefault();

                            //出力ファイル名作成
                            string filename = Properties.Settings.Default.FileNameRule;

                            // Backslashes and spaces become underscores, so "HOST\SQL 01" yields
                            // "HOST_SQL_01".
                            string setupname = d.InstanceName.Replace("\\", "_").Replace(" ", "_");
                            
                            // Placeholders are replaced only when the rule contains them. A rule
                            // with neither keeps its fixed text for every instance.
                            if (filename.Contains(this.FileRuleInstance))
                            {
                                filename = filename.Replace(this.FileRuleInstance, setupname);
                            }

                            if (filename.Contains(this.FileRuleMachine))
                            {
                                string machinename = string.Empty;
                                if (null != data)
                                {
                                    machinename = data.machine_name.Replace("\\", "_").Replace(" ", "_");
                                }
                                
                                if(string.IsNullOrEmpty(machinename))
                                {
                                    machinename = setupname;
                                }

                                filename = filename.Replace(this.FileRuleMachine, machinename);
                            }

                            // The period suffix is added after the placeholders are filled, so a
                            // rule of "<instance>" gives "HOST_SQL_01_202403".
                            filename = filename + "_" + term;
                            // The comparer decides what counts as a name clash in every Contains
                            // check below, and SetNo builds the numbered candidates.
                            FileNameComparer eq = new FileNameComparer();

                            // With overwriting off, the name is numbered until it clashes neither
                            // with files already in OutPath nor with names given to earlier
                            // instances in this loop.
                            if (!Properties.Settings.Default.FileOverwrite)
                            {
                                int number = 2;

                                // NumberingMax below 2 means no limit. A value of 5 lets the loops
                                // try numbers 2 to 4.
                                int max = (Properties.Settings.Default.NumberingMax < 2) ? int.MaxValue: Properties.Settings.Default.NumberingMax;

                                Logger.Instance.Trace("NumberingMax=>" + Properties.Settings.Default.NumberingMax.ToString() + ":" + max.ToString());
                                
                                //リネーム対象を列挙
                                //出力ディレクトリのリスト　拡張子でファイルのみ抽出してファイル名だけ取り出す
                                
                                string ext = Prop.Mode.Equals(Common.Property.OUTPUTMODE.PDF) ? ".pdf"
                                    : Prop.Mode.Equals(Common.Property.OUTPUTMODE.EXCELX) ? ".xlsx"
                                    : Prop.Mode.Equals(Common.Property.OUTPUTMODE.MHTML) ? ".mht"
                                    : "";
                                // Only files with the current mode's extension are compared, by
                                // name alone. For any other mode ext is empty, so only files
                                // without an extension are listed.
                                var exists = Directory.GetFiles(Prop.OutPath).Where(r => Path.GetExtension(r).Equals(ext)).Select(r => Path.GetFileName(r)).ToList();
                                
                                if (exists.Contains(filename + ext, eq))
                                {
                                    number = 2;
                                    while (number < max)
                                    {
                                        string tmp = eq.SetNo(filename, number);
                                        if (exists.Contains(tmp + ext, eq))
                                        {
                                        }
                                        else
                                        {
                                            filename = tmp;
                                            break;
                                        }
                                        ++number;
                                    }
                                }

                                //セットアップID指定で重複しているものを後ろに"_**"を付加
                                var rename=Prop.InstanceSetupIds.Values.ToList();
                                // rename holds the names already assigned in this loop, so two
                                // instances with the same base name get distinct numbers. number
                                // is not reset, so this search continues where the previous one
                                // stopped.
                                if(rename.Contains(filename,eq))
                                {
                                    while (number < max)
                                    {
                                        string tmp = eq.SetNo(filename, number);
                                        if (rename.Contains(tmp, eq) || exists.Contains(tmp + ext, eq))
                                        {
                                        }
                                        else
                                        {
                                            filename = tmp;
                                            break;
                                        }
                                        ++number;
                                    }
                                }

                                //Xが超える場合はデフォルトで
                                if (number.Equals(max) && (exists.Contains(filename + ext, eq) || rename.Contains(filename, eq)))
                                {
                                    // Once every number below max has been tried and the name
                                    // still clashes, the max-numbered name is used with no further
                                    // check. For example, with max 3 and both the base name and
                                    // number 2 taken, number 3 is applied.
                                    filename = eq.SetNo(filename, number);
                                }
                            }

                            // Only the first occurrence of an instance id gets a name. A repeated
                            // id logs a warning and keeps the earlier name.
                            if (!Prop.InstanceSetupIds.ContainsKey(id))
                            {
                                Prop.InstanceSetupIds.Add(id, filename);
                            }
                            else
                            {
                                Logger.Instance.Warn(Properties.Resources.MsgWarnSelectInstanceDuplicate);
                            }
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException();
            }
            return result;
        }
    }

    public class SelectReportSheets : NoneUISequence
    {
        public SelectReportSheets(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Next = new OutputInfoConfirm(this);
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");
            return base.Run();
        }

        public override bool Validation()
        {
            // Passes only when at least one design file path is present.
            return !Prop.FrxPaths.Count.Equals(0);
        }
    }

    public class OutputInfoConfirm : NoneUISequence
    {
        public OutputInfoConfirm(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");
            Next = new OutputExecute(this);
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");

            // Builds a multi-line summary of server, period, output type, folder, output file
            // names and design files, then logs it at Info level before continuing.
            StringBuilder strs = new StringBuilder();

            strs.Append(Properties.Resources.TITLE_ReportServer);
            strs.Append(": ");
            strs.Append(this.Prop.RDB.Server);
            strs.Append("\n");

            strs.Append(Properties.Resources.TITLE_OutputPeriod);
            strs.Append(": ");
            strs.Append(this.Prop.OutputTermS.ToString("yyyy/MM/dd"));
            strs.Append(" - ");
            strs.Append(this.Prop.OutputTermE.ToString("yyyy/MM/dd"));
            strs.Append("\n");

            strs.Append(Properties.Resources.TITLE_OutputType);
            strs.Append(": ");
            strs.Append(this.Prop.Mode.ToString());
            strs.Append("\n");

            if (Prop.IsAggregateDesign)
            {
                strs.Append(Properties.Resources.MsgInfoAggregateDesign);
                strs.Append("\n");
            }

            strs.Append(Properties.Resources.TITLE_OutputFolder);
            strs.Append(": ");
            strs.Append(this.Prop.OutPath);
            strs.Append("\n");

            strs.Append(Properties.Resources.TITLE_OutputFiles);
            strs.Append(":\n");

            foreach (KeyValuePair<int, string> par in Prop.InstanceSetupIds)
            {
                strs.Append("　");
                strs.Append(par.Value);
                strs.Append("\n");
            }

            strs.Append(Properties.Resources.TITLE_OutputDesignList);
            strs.Append(":\n " + Prop.DesignDir + "\n");

            foreach (string file in Prop.FrxPaths)
            {
                strs.Append("　");
                // Design paths are listed relative to DesignDir by removing that directory text
                // from each path.
                string des = file.Replace(this.Prop.DesignDir, "");
                strs.Append(des);
                strs.Append("\n");
            }

            Logger.Instance.Info("\n" + strs.ToString());

            return base.Run();
        }
    }

    public class OutputExecute : NoneUISequence
    {
        public OutputExecute(NoneUISequence prev) : base(prev)
        {
            Logger.Instance.Debug("");

            // Terminate ends the chain, so no step follows printing.
            Next = new Terminate();
            // TryDiscon asks the runner to disconnect right after this step's Run.
            TryDiscon = true;
        }

        public override NoneUISequence Run()
        {
            Logger.Instance.Trace("");

            // PrintThread receives the Prop assembled by the earlier steps.
            PrintThread th = new PrintThread(this.Prop);

            try
            {
                // 0 when every ReportPrinter succeeded, 2 once any of them did not.
                if (!th.Run().Equals(Program.EXE_RETURN_SUCCESS))
                {
                    // A non-success code becomes an exception, so the caller sees it the same way
                    // as a thrown error. The catch logs it and rethrows it unchanged.
                    throw new InvalidOperationException("PrintThread");
                }
            }
            catch(Exception e)
            {
                Logger.Instance.Exception(e.Message);
                throw;
            }

            // Unlike the other steps, this one does not call base.Run and returns its successor
            // directly.
            return (Next as NoneUISequence);
        }
    }
}

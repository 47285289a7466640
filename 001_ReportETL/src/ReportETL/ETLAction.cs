/*
 * Runs one extract-transform-load pass that copies archived data into report tables term by term.
 * It builds extraction, transformation and loading settings from a configuration element, then
 * opens a report accessor and an archive accessor. Run reads the term list and fetches instances
 * over the span of all terms. For each term that has started, it registers the term, merges
 * summaries per instance, creates missing tables, loads inventory, and writes sampled or event
 * records in one transaction per instance. Afterwards, older terms beyond the loading save unit
 * are deleted, and close releases both accessors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ReportETLConfigure;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using ReportETLConfigure.LIB;
using LIB = ReportETLConfigure.LIB;
using Log = ReportETLConfigure.Log;

namespace ReportETL
{
    public class ETLAction
    {
        private Extraction et;
        /// <summary>
        /// Null when the configuration element has no transformation section.
        /// </summary>
        private Transformation trs;
        private Loading ld;
        /// <summary>
        /// Filled from accessor or exception messages when something fails. Program logs it when
        /// Run returns a nonzero value.
        /// </summary>
        public string LastErrMsg { get; private set; }

        /// <summary>
        /// Uses the transformation's interval when one is set and the default interval otherwise.
        /// </summary>
        protected SamplingInterval SamplingInterval
        {
            get
            {
                return (trs.Interval == null) ? SamplingInterval.DefaultInterval : trs.Interval;
            }
        }

        /// <summary>
        /// The root name must match, and the extraction and loading sections are required; a
        /// missing one raises FormatException naming that element. The transformation section is
        /// optional, and when present it is also passed to the extraction through SetParam.
        /// </summary>
        public ETLAction(XElement xe)
        {
            if (!xe.Name.Equals(BomETLConfigure.ParamRoot))
            {
                throw new FormatException(BomETLConfigure.ParamRoot.ToString());
            }
            XElement tmp;

            tmp = xe.Elements(BomETLConfigure.PExtraction).FirstOrDefault();
            if (tmp == null)
            {
                throw new FormatException(BomETLConfigure.PExtraction.ToString());
            }
            et = new Extraction(tmp);
            tmp = xe.Elements(BomETLConfigure.PTransformation).FirstOrDefault();
            if (tmp != null)
            {
                trs = new Transformation(tmp);
                et.SetParam(trs);
            }
            tmp = xe.Element(BomETLConfigure.PLoading);
            if (tmp == null)
            {
                throw new FormatException(BomETLConfigure.PLoading.ToString());
            }
            ld = new Loading(tmp);

        }

        /// <summary>
        /// Returns -1 if opening fails, -100 if the environment change fails, -2 if the term list
        /// cannot be read, and 0 otherwise. A 0 is also returned when an exception in the main
        /// processing is caught and logged, so in that case only LastErrMsg shows the failure.
        /// </summary>
        public int Run()
        {
            Log.Logger.Instance.Trace("");

            #region Open
            ReportAccessor ra = null;
            ArchiveAccessor aa = null;
            // One timestamp serves the whole run: it goes to the report accessor, filters out
            // terms that start in the future, and decides whether a term is still open.
            DateTime Now = DateTime.Now;
            Log.Logger.Instance.Trace("Connect Try...");

            if (!open(Now, out ra, out aa))
            {
                return -1;
            }
            Log.Logger.Instance.Trace("Connect Success...");

            Log.Logger.Instance.Trace("Check EnviromentChange...");
            // When the report accessor reports a changed environment for these settings, it is
            // updated before any term is read. If that update fails, both accessors are closed and
            // the run ends with -100.
            if (ra.IsEnviromentChange(et, ld))
            {
                Log.Logger.Instance.Info("EnviromentChange...");
                try
                {
                    ra.EnviromentChange(et, ld);
                }
                catch (Exception e)
                {
                    Log.Logger.Instance.Exception(e.Message);
                    LastErrMsg = ra.LastErrorMsg;
                    close(ref ra, ref aa);
                    return -100;
                }
            }
            #endregion

            #region TermList
            Log.Logger.Instance.Trace("Get Term List...");

            List<TermDATA> lTerm = new List<TermDATA>();
            if (!ra.CreateTermList(ref lTerm))
            {
                LastErrMsg = ra.LastErrorMsg;
                close(ref ra, ref aa);
                return -2;
            }
            Log.Logger.Instance.Trace(lTerm.Count.ToString());
            // No term has begun yet (a base date in the future): nothing to load.
            if (lTerm.Count == 0)
            {
                close(ref ra, ref aa);
                return 0;
            }

            // The range is taken before future terms are removed, so instances are fetched across
            // every defined term.
            var minStart = lTerm.Min(r => r.StartDate);
            var maxEnd = lTerm.Max(r => r.EndDate);
            //due to the expected time as of when all the substitution work was completed
            //the subsequent terms of the instance currently in use has become 
            //the following terms(non - executable) in the definition.
            //In that case, exclude the following terms from calculation.
            lTerm.RemoveAll(r => r.StartDate > Now);
            #endregion
            #region ProcessData
            List<BomInstanceDATA> lInstance = new List<BomInstanceDATA>();
            try
            {

                // Instances across the full range are fetched once and reused for every term, and
                // those listed in the archive accessor's ExtInstances are then removed.
                if (!aa.GetInstances(minStart, maxEnd, ref lInstance))
                {
                    throw new Exception("GetInstances from Extraction Failed...");
                }
                if (lInstance.Count == 0)
                {
                    // Both accessors are closed and set to null here, so the close in the finally
                    // block finds nothing left to release.
                    close(ref ra, ref aa);
                    return 0;
                }
                lInstance = lInstance.Except(aa.ExtInstances).ToList();
                var lTargetPCs = et.TargetPCs;

                foreach (TermDATA term in lTerm)
                {
                    int termId = term.TermId;
                    Log.Logger.Instance.Trace("TermId Updating...");

                    // SetTermData returns the id to use for this term, or int.MinValue on failure.
                    // A failure throws, which skips all remaining terms through the outer catch.
                    termId = ra.SetTermData(term);
                    if (int.MinValue == termId)
                    {
                        Log.Logger.Instance.Error("TermId Updating Fail...");
                        throw new Exception(ra.LastErrorMsg);
                    }

                    Dictionary<int, List<InventoryDATA>> idInven = new Dictionary<int, List<InventoryDATA>>();
                    Dictionary<int, List<SummaryDATA>> idSmry;
                    foreach (BomInstanceDATA inst in lInstance)
                    {
                        // Every instance gets an empty inventory list up front. Two instances with
                        // the same id would make Add throw and abort the run through the outer
                        // catch.
                        idInven.Add(inst.InstanceId, new List<InventoryDATA>());
                    }

                    idSmry = new Dictionary<int, List<SummaryDATA>>();

                    // When the returned id matches the term's own id, saved summaries are read
                    // with GetSummary before new ones are merged in. Otherwise the term takes the
                    // returned id and starts from an empty summary map.
                    if (term.TermId == termId)
                    {
                        ra.GetSummary(term, ref idSmry);
                        Log.Logger.Instance.Info(string.Format("TermId[{0}]:{1} to {2}", term.TermId, term.StartDate, term.EndDate));
                    }
                    else
                    {
                        term.TermId = termId;
                        Log.Logger.Instance.Info(string.Format("TermId[{0}]:{1} to {2}", term.TermId, term.StartDate, term.EndDate));
                    }

                    if (!lInstance.Count.Equals(0))
                    {
                        foreach (var item in et.TargetItems)
                        {
                            Dictionary<int, List<SummaryDATA>> itemSmry = new Dictionary<int, List<SummaryDATA>>();
                            //make summaries of BomInstance.
                            if (aa.CreateSummaries(ref lInstance, termId, term.StartDate, item, ref itemSmry))
                            {
                                foreach (var row in itemSmry)
                                {
                                    // Summaries from different items are combined per instance. A
                                    // new instance key takes the item's list as it is, while an
                                    // existing key gains only summaries that Except finds are not
                                    // already present.
                                    if (!idSmry.ContainsKey(row.Key))
                                    {
                                        idSmry.Add(row.Key, row.Value);
                                    }
                                    else
                                    {
                                        var newSmry = row.Value.Except(idSmry[row.Key]);
                                        foreach (var summary in newSmry)
                                        {
                                            idSmry[row.Key].Add(summary);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Table names come from the distinct item names and the term start. Names that
                    // GetDataTableList already returned are removed, so CreateTables creates only
                    // missing tables. Failures here are logged and processing continues.
                    var items = et.TargetItems.Select(r => r.Name).Distinct().ToList();

                    var tbs = SummaryDATA.TableNames(term.StartDate, items);

                    var exists = new List<string>();
                    if (!ra.GetDataTableList(term.StartDate, ref exists))
                    {
                        Log.Logger.Instance.Error(ra.LastErrorMsg);
                    }
                    tbs.RemoveAll(exists.Contains);
                    if (!ra.CreateTables(tbs))
                    {
                        Log.Logger.Instance.Error(ra.LastErrorMsg);
                    }
                    if (!exists.Contains(term.InventoryTableName))
                    {
                        if (!ra.CreateInventoryTable(term.StartDate, term.InventoryTableName))
                        {
                            Log.Logger.Instance.Error(ra.LastErrorMsg);
                        }
                    }

                    // True while the term has not yet ended. Such terms call ExceptLastSample
                    // before sampling and set NewestDate one interval past the last record; with a
                    // 10-minute interval and a last record at 12:00, NewestDate becomes 12:10.
                    var smpl = (Now < term.EndDate);

                    if (!aa.GetInventory(term.StartDate, term.EndDate, ref idInven))
                    {
                        Log.Logger.Instance.Error(aa.LastErrorMsg);
                    }

                    if (!ra.SetInventory(term.StartDate, term.InventoryTableName, ref idInven))
                    {
                        Log.Logger.Instance.Error(ra.LastErrorMsg);
                    }

                    // Each summary's transformation item, where present, is prepared against the
                    // report accessor before any archive data is read for loading.
                    foreach (var smries in idSmry.Values)
                    {
                        foreach (var smry in smries)
                        {
                            if (smry.TrsItem != null)
                            {
                                smry.TrsItem.Prepare(ra);
                            }
                        }
                    }

                    //Archive	
                    Log.Logger.Instance.Trace("Start Loading...");
                    // Collects the instances that received at least one new record in this term,
                    // and SetBomInstances stores them for the term after every instance has been
                    // processed.
                    var lUpdtInsts = new List<BomInstanceDATA>();

                    foreach (var pair in idSmry)
                    { int instanceId = pair.Key;
                        var lsmry = pair.Value;
                        // GetData fills the summary list. A failure is only logged, and loading
                        // goes on with whatever the list holds.
                        if (!aa.GetData(term.StartDate, term.EndDate, ref lsmry))
                        {
                            Log.Logger.Instance.Error(aa.LastErrorMsg);
                        }
                        try
                        {
                            // Each instance is written in its own transaction keyed by its id. A
                            // failure rolls back only that instance and the loop moves on, and an
                            // instance whose Begin fails is skipped.
                            if (!ra.Begin(instanceId.ToString()))
                            {
                                Log.Logger.Instance.Error("Transaction Begin " + instanceId + " Failed...");
                                Log.Logger.Instance.Error(ra.LastErrorMsg);
                                continue;
                            }
                            foreach (var smry in lsmry)
                            {
                                // Event-log summaries take their records as they are, while all
                                // others are resampled at the extraction interval in minutes.
                                ReportDATA rec;
                                if (smry.Tag is EventLog) //계산하지 않는 방식으로 가자. 항셔 이벤트는 툭 터져나와 줌. 처리 불필요.
                                {
                                    rec = smry.Records;
                                }
                                else
                                {

                                    if (smpl)//for Sample Time
                                    {
                                        smry.ExceptLastSample(et.Interval.Value);
                                    }
                                    rec = smry.Sampling(et.Interval.Value);
                                }

                                // Only summaries with new records are written: incremental values
                                // are computed, the instance is marked as updated, the records are
                                // stored, and the summary's NewestDate and saved state are
                                // updated.
                                if (!rec.NewRecordCount.Equals(0L))
                                {
                                    smry.CalcurateIncrementalValue();
                                    // Single throws unless exactly one instance has this id, and
                                    // that exception rolls back this instance's transaction.
                                    var inst = lInstance.Where(r => r.InstanceId.Equals(instanceId)).Single();
                                    if (!lUpdtInsts.Contains(inst))
                                    {
                                        lUpdtInsts.Add(inst);
                                    }
                                    if (!ra.SetData(smry.TableName, rec))
                                    {
                                        Log.Logger.Instance.Error(smry.TableName + " [SetData]: " + ra.LastErrorMsg);
                                    }
                                    var rd = rec.LastOrDefault();
                                    if (smry.Tag is EventLog)
                                    {
                                        smry.NewestDate = rd.RecTime;
                                    }
                                    else
                                    {
                                        if (smpl)
                                        {
                                            smry.NewestDate = rd.RecTime.AddMinutes(et.Interval.Value);
                                        }
                                        else
                                        {
                                            smry.NewestDate = rd.RecTime;
                                        }
                                    }

                                    if (!ra.SetSummary(smry))
                                    {
                                        Log.Logger.Instance.Error("[SetSummary]: " + ra.LastErrorMsg);
                                    }
                                }
                            }
                            ra.Commit();
                        }

                            catch (Exception exc2)
                            {
                                LastErrMsg = exc2.Message;
                                Log.Logger.Instance.Exception("Exception Occured...");
                                Log.Logger.Instance.Error(LastErrMsg);
                            ra.RollBack(instanceId.ToString());
                                Log.Logger.Instance.Warn(instanceId + " Rollbacked...");
                            }
                    }
                    ra.SetBomInstances(term.TermId, lUpdtInsts);
                }

                //BomInstanceDATA
                Log.Logger.Instance.Trace("BomInstance Updating...");
                Log.Logger.Instance.Trace("Complete Loading...");

                List<TermDATA> lt = new List<TermDATA>();
                if (ra.GetTermList(ref lt))
                {
                    // Among terms whose end date falls before their execution date, keeps the
                    // SaveUnit highest ids and deletes the rest. With SaveUnit 3 and ids 1 to 5,
                    // the order is 5, 4, 3, 2, 1, so ids 2 and 1 are deleted.
                    lt = lt.Where(r => r.EndDate.Date < r.ExeDate.Date)
                                .OrderByDescending(r => r.TermId).Skip(ld.SaveUnit).ToList();
                    ra.DeleteTermLists(ref lt);
                }
            }
            catch (Exception exc)
            {
                Log.Logger.Instance.Exception(exc.Message);
                Log.Logger.Instance.Error(Properties.Resources.MsgErrAborting);
                LastErrMsg = exc.Message;
            }
            finally
            {
                #endregion
                close(ref ra, ref aa);
            }

            Log.Logger.Instance.Trace("Terminate");
            return 0;
        }

        /// <summary>
        /// Only the BOMW6 product value is handled; any other value leaves both accessors null and
        /// returns false. The report side opens first, and the archive side opens only after the
        /// report side succeeds.
        /// </summary>
        private bool open(DateTime requestTime, out ReportAccessor ra, out ArchiveAccessor aa)
        {
            Log.Logger.Instance.Trace("");
            bool ret = true;
            bool conRel = false;

            string product = LIB.Product.GetVersion();
            if (product.Equals(LIB.Product.BOMW6))
            {
                Log.Logger.Instance.Trace(product);
                ra = new Bom6Report(requestTime, ld.ConnectInfo());
                aa = new Bom6Archive(et.ConnectInfo());
                
                Log.Logger.Instance.Info("Report DataBase Server:" + ld.ConnectInfo().Server);
                if (!ra.Open(true))
                {
                    Log.Logger.Instance.Error("Loading Server Open Fail :" + ra.LastErrorMsg);
                    LastErrMsg = ra.LastErrorMsg;
                    ret = false;
                }
                else
                {
                    conRel = true;
                    Log.Logger.Instance.Info("Archive DataBase Server:" + et.ConnectInfo().Server);
                    if (!aa.Open())
                    {
                        Log.Logger.Instance.Error("Extraction Server Open Fail :" + aa.LastErrorMsg);
                        LastErrMsg = aa.LastErrorMsg;
                        ret = false;
                    }
                }
            }
            else
            {
                Log.Logger.Instance.Error("Unkown Product:" + product);
                ret = false;
                ra = null;
                aa = null;

            }
            if (!ret)
            {
                // conRel is true only once the report connection has opened, so the report
                // connection is released only in that case.
                close(ref ra, ref aa, conRel);
            }
            return ret;
        }

        /// <summary>
        /// Closes and disposes each accessor that is not null and sets the caller's variable to
        /// null, so a second call does nothing.
        /// </summary>
        private void close(ref ReportAccessor ra, ref ArchiveAccessor aa, bool isConnectRelease = true)
        {
            Log.Logger.Instance.Trace("");
            if (ra != null)
            {
                Log.Logger.Instance.Info("Report DataBase Server:" + ld.ConnectInfo().Server);
                ra.Close(isConnectRelease);
                ra.Dispose();
                ra = null;
            }
            if (aa != null)
            {
                Log.Logger.Instance.Info("Archive DataBase Server:" + et.ConnectInfo().Server);
                aa.Close();
                aa.Dispose();
                aa = null;
            }
        }
    }
}

/*
 * Defines the read side of the archive: the abstract ArchiveAccessor names the operations the ETL
 * needs, and Bom6Archive implements them with parameterised queries through the base Query helper,
 * so the connection must be open. Data flows from GetInstances (the instances of a period),
 * through CreateSummaries (one SummaryDATA per instance and item), into GetData (which fills their
 * Records); GetInventory fills a dictionary keyed by instance ids the caller has added.
 * CreateSummaries marks event-log items by setting Tag to an EventLog, and GetData picks its table
 * and skip rule from that tag and reads on from NewestDate and LastTime. Each Bom6Archive query
 * method catches any exception, keeps its message in LastErrorMsg and returns false.
 */
using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ReportETLConfigure.DB
{
    /// <summary>
    /// The archive database, read only.
    /// </summary>
    public abstract class ArchiveAccessor : Accessor
    {
        /// <summary>
        /// ExtInstances starts as an empty list, so a caller reading it before GetInstances finds
        /// no instances rather than null.
        /// </summary>
        protected ArchiveAccessor(ConnectionInfo connectInfo) : base(connectInfo) { ExtInstances = new List<BomInstanceDATA>(); }
        /// <summary>The instances the archive marks excluded (filled by GetInstances).</summary>
        public List<BomInstanceDATA> ExtInstances { get; protected set; }
        public virtual bool Open() { return OpenConnection(); }
        public virtual void Close() { CloseConnection(); }
        public abstract bool GetInstances(DateTime start, DateTime end, ref List<BomInstanceDATA> instances);
        public abstract bool CreateSummaries(ref List<BomInstanceDATA> instances, int termId, DateTime start, TargetItem item, ref Dictionary<int, List<SummaryDATA>> summaries);
        public abstract bool GetInventory(DateTime start, DateTime end, ref Dictionary<int, List<InventoryDATA>> inventory);
        public abstract bool GetData(DateTime start, DateTime end, ref List<SummaryDATA> summaries);
        public abstract bool GetMonitorItemList(ref List<string> items);
    }

    /// <summary>
    /// The archive of the monitoring product: tables Instances (instance_id, instance_name,
    /// host_name, instance_type, excluded), MonitorItems (item_id, instance_id, item_name,
    /// is_eventlog), MonitorValues (item_id, value_time, item_value), EventLogs (item_id, log_time,
    /// message) and SystemBasicInfo (instance_setup_id, archive_time and the inventory columns).
    /// </summary>
    public class Bom6Archive : ArchiveAccessor
    {
        public Bom6Archive(ConnectionInfo connectInfo) : base(connectInfo) { }

        /// <summary>
        /// The column order instance_id, instance_name, host_name, instance_type must match both
        /// SELECTs in GetInstances.
        /// </summary>
        private static BomInstanceDATA ToInstance(object[] r)
        {
            return new BomInstanceDATA(Convert.ToInt32(r[0]), (string)r[1], (string)r[2], (string)r[3]);
        }

        /// <summary>
        /// The instances with values or event-log records in the period; the excluded ones go to
        /// ExtInstances as well.
        /// </summary>
        public override bool GetInstances(DateTime start, DateTime end, ref List<BomInstanceDATA> instances)
        {
            try
            {
                // An instance counts when it has at least one value or event-log record within
                // start to end, both bounds inclusive. excluded is not filtered here, so an
                // excluded instance with data appears in this list as well. Rows are appended to
                // the caller's list in instance-id order.
                instances.AddRange(Query(
                    "SELECT i.instance_id, i.instance_name, i.host_name, i.instance_type FROM Instances i" +
                    " WHERE EXISTS (SELECT 1 FROM MonitorItems m JOIN MonitorValues v ON v.item_id = m.item_id" +
                    "  WHERE m.instance_id = i.instance_id AND v.value_time >= @s AND v.value_time <= @e)" +
                    " OR EXISTS (SELECT 1 FROM MonitorItems m JOIN EventLogs l ON l.item_id = m.item_id" +
                    "  WHERE m.instance_id = i.instance_id AND l.log_time >= @s AND l.log_time <= @e)" +
                    " ORDER BY i.instance_id", P("@s", start), P("@e", end)).Select(ToInstance));
                // ExtInstances is replaced on each call and holds every excluded instance, whether
                // or not it has data in the period.
                ExtInstances = Query("SELECT instance_id, instance_name, host_name, instance_type FROM Instances WHERE excluded = 1")
                    .Select(ToInstance).ToList();
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// A new summary, from the term start, for each instance that has the item.
        /// </summary>
        public override bool CreateSummaries(ref List<BomInstanceDATA> instances, int termId, DateTime start, TargetItem item, ref Dictionary<int, List<SummaryDATA>> summaries)
        {
            try
            {
                // Every MonitorItems row with this item name is read at once. Instances without
                // such a row get no summary.
                var rows = Query("SELECT instance_id, is_eventlog FROM MonitorItems WHERE item_name = @n", P("@n", item.Name));
                foreach (var inst in instances)
                {
                    // If an instance has several items of the same name, only the first row found
                    // is used.
                    var row = rows.FirstOrDefault(r => Convert.ToInt32(r[0]) == inst.InstanceId);
                    if (row == null)
                    {
                        continue;
                    }
                    var smry = new SummaryDATA(termId, inst.InstanceId, item.Name, start);
                    // Event-log items get an EventLog tag and value items keep Tag null. GetData
                    // and SummaryDATA.CalcurateIncrementalValue branch on this tag.
                    smry.Tag = Convert.ToInt32(row[1]) != 0 ? new EventLog() : null;
                    smry.TrsItem = item.TrsItem;
                    // Summaries are grouped by instance id, so calls for further items append to
                    // the same per-instance list.
                    if (!summaries.ContainsKey(inst.InstanceId))
                    {
                        summaries.Add(inst.InstanceId, new List<SummaryDATA>());
                    }
                    summaries[inst.InstanceId].Add(smry);
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The system-information rows of the period for the instances the dictionary holds.
        /// </summary>
        public override bool GetInventory(DateTime start, DateTime end, ref Dictionary<int, List<InventoryDATA>> inventory)
        {
            try
            {
                // The column list comes from InventoryDATA.Columns, so each row array has the
                // order InventoryDATA reads: id at 0 and archive time at 1.
                var rows = Query("SELECT " + string.Join(", ", InventoryDATA.Columns) + " FROM SystemBasicInfo" +
                    " WHERE archive_time >= @s AND archive_time <= @e ORDER BY instance_setup_id, archive_time", P("@s", start), P("@e", end));
                foreach (var row in rows)
                {
                    var inv = new InventoryDATA(row);
                    // Only rows for instance ids already in the dictionary are kept; the caller
                    // must add the keys first.
                    if (inventory.ContainsKey(inv.InstanceId))
                    {
                        inventory[inv.InstanceId].Add(inv);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Fills each summary's Records with its item's records from NewestDate to the end, in
        /// time order; records up to LastTime, written before, are left out.
        /// </summary>
        public override bool GetData(DateTime start, DateTime end, ref List<SummaryDATA> summaries)
        {
            try
            {
                foreach (var smry in summaries)
                {
                    // Both queries return (time, value, message). The event-log query puts NULL in
                    // the value column and the value query puts NULL in the message column, so one
                    // loop reads either.
                    string sql = smry.Tag is EventLog
                        ? "SELECT l.log_time, NULL, l.message FROM EventLogs l JOIN MonitorItems m ON m.item_id = l.item_id" +
                          " WHERE m.instance_id = @i AND m.item_name = @n AND l.log_time >= @s AND l.log_time <= @e ORDER BY l.log_time"
                        : "SELECT v.value_time, v.item_value, NULL FROM MonitorValues v JOIN MonitorItems m ON m.item_id = v.item_id" +
                          " WHERE m.instance_id = @i AND m.item_name = @n AND v.value_time >= @s AND v.value_time <= @e ORDER BY v.value_time";
                    // Reading starts at NewestDate when it is later than start, else at start.
                    // Both bounds are inclusive, so a record exactly at NewestDate is read again.
                    var rows = Query(sql, P("@i", smry.InstanceId), P("@n", smry.ItemName),
                        P("@s", smry.NewestDate > start ? smry.NewestDate : start), P("@e", end));
                    var recs = new ReportDATA { InstanceId = smry.InstanceId };
                    foreach (var r in rows)
                    {
                        // Value stays null when item_value is NULL and for every event-log row.
                        var rec = new ReportRecord
                        {
                            RecTime = Convert.ToDateTime(r[0]),
                            Value = r[1] == null ? (double?)null : Convert.ToDouble(r[1]),
                            Message = r[2] as string
                        };
                        // Only event-log records at or before LastTime are skipped here. With
                        // LastTime and NewestDate both at 06:01, the 06:01 record is read again by
                        // the inclusive bound and dropped here. Value records are kept, and
                        // SummaryDATA.Sampling later leaves out intervals up to LastTime.
                        if (smry.Tag is EventLog && smry.LastTime.HasValue && rec.RecTime <= smry.LastTime.Value)
                        {
                            continue;
                        }
                        recs.Add(rec);
                    }
                    // Records is replaced, not extended, on each call.
                    smry.Records = recs;
                }
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The names of the archive's monitor items.
        /// </summary>
        public override bool GetMonitorItemList(ref List<string> items)
        {
            try
            {
                // DISTINCT lists a name used by several instances once. The names are appended to
                // the caller's list in name order.
                items.AddRange(Query("SELECT DISTINCT item_name FROM MonitorItems ORDER BY item_name").Select(r => (string)r[0]));
                return true;
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return false;
            }
        }
    }
}

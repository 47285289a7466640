using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReportETLConfigure.DB
{
    /// <summary>
    /// A term of the report database: TermId 0 until it is stored.
    /// </summary>
    public class TermDATA
    {
        public int TermId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ExeDate { get; set; }
        public string InventoryTableName { get; set; }
    }

    /// <summary>
    /// A monitored instance; equal when all its values are equal.
    /// </summary>
    public class BomInstanceDATA
    {
        public BomInstanceDATA(int instanceId, string instanceName, string hostName, string instanceType)
        {
            InstanceId = instanceId; InstanceName = instanceName; HostName = hostName; InstanceType = instanceType;
        }
        public BomInstanceDATA(BomInstanceDATA source) : this(source.InstanceId, source.InstanceName, source.HostName, source.InstanceType) { }
        public int InstanceId { get; private set; }
        public string InstanceName { get; private set; }
        public string HostName { get; private set; }
        public string InstanceType { get; private set; }

        public override bool Equals(object obj)
        {
            var o = obj as BomInstanceDATA;
            return o != null && o.InstanceId == InstanceId && o.InstanceName == InstanceName && o.HostName == HostName && o.InstanceType == InstanceType;
        }

        public override int GetHashCode()
        {
            return InstanceId.GetHashCode();
        }
    }

    /// <summary>
    /// One system-information row of an instance, its values in the order of Columns.
    /// </summary>
    public class InventoryDATA
    {
        public static readonly string[] Columns =
        {
            "instance_setup_id", "archive_time", "instance_name", "product_code", "instance_type", "machine_name",
            "os_name", "sp_name", "InstallDate", "SerialNumber", "Manufacturer", "Model", "SystemType",
            "IdentifyingNumber", "CpuName", "Organization", "RegisteredUser", "VisibleMemorySize", "VirtualMemorySize"
        };

        public InventoryDATA(object[] values)
        {
            Values = values;
        }

        public object[] Values { get; private set; }
        public int InstanceId { get { return Convert.ToInt32(Values[0]); } }
        public DateTime ArchiveTime { get { return Convert.ToDateTime(Values[1]); } }
    }

    /// <summary>
    /// A record of a data table: a value (sampled, with its increment) or an event-log message.
    /// </summary>
    public class ReportRecord
    {
        public DateTime RecTime { get; set; }
        public double? Value { get; set; }
        public double? Increment { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// The new records of one instance, in time order.
    /// </summary>
    public class ReportDATA : List<ReportRecord>
    {
        public int InstanceId { get; set; }
        public long NewRecordCount { get { return Count; } }
    }

    /// <summary>
    /// The progress of one term, instance and item: its data table, the time to read on from
    /// (NewestDate), and the time and value of the last record written (LastTime, LastValue).
    /// Equal when term, instance and item are equal.
    /// </summary>
    public class SummaryDATA
    {
        public SummaryDATA(int termId, int instanceId, string itemName, DateTime start)
        {
            TermId = termId;
            InstanceId = instanceId;
            ItemName = itemName;
            TableName = TableNameOf(itemName, start);
            NewestDate = start;
            Records = new ReportDATA { InstanceId = instanceId };
        }

        public static string TableNameOf(string itemName, DateTime start)
        {
            return itemName + "_" + start.ToString("yyyyMM");
        }

        public static List<string> TableNames(DateTime start, List<string> itemNames)
        {
            return itemNames.Select(r => TableNameOf(r, start)).ToList();
        }

        /// <summary>
        /// The start of the interval a time falls in, counted from midnight.
        /// </summary>
        public static DateTime BucketStart(DateTime time, int intervalMinutes)
        {
            return time.Date.AddMinutes(Math.Floor(time.TimeOfDay.TotalMinutes / intervalMinutes) * intervalMinutes);
        }

        public int TermId { get; private set; }
        public int InstanceId { get; private set; }
        public string ItemName { get; private set; }
        public string TableName { get; set; }
        public object Tag { get; set; }
        public TransformationItem TrsItem { get; set; }
        public ReportDATA Records { get; set; }
        public DateTime NewestDate { get; set; }
        public DateTime? LastTime { get; set; }
        public double? LastValue { get; set; }

        /// <summary>
        /// Drops the records of the interval the newest record falls in: it may still be filling.
        /// </summary>
        public void ExceptLastSample(int intervalMinutes)
        {
            if (Records.Count == 0)
            {
                return;
            }
            DateTime last = BucketStart(Records.Max(r => r.RecTime), intervalMinutes);
            Records.RemoveAll(r => r.RecTime >= last);
        }

        /// <summary>
        /// Averages the records per interval (time = interval start) and keeps the result as the
        /// Records; intervals up to LastTime were written before and are left out.
        /// </summary>
        public ReportDATA Sampling(int intervalMinutes)
        {
            var smp = new ReportDATA { InstanceId = Records.InstanceId };
            foreach (var g in Records.Where(r => r.Value.HasValue).GroupBy(r => BucketStart(r.RecTime, intervalMinutes)).OrderBy(g => g.Key))
            {
                if (LastTime.HasValue && g.Key <= LastTime.Value)
                {
                    continue;
                }
                smp.Add(new ReportRecord { RecTime = g.Key, Value = g.Average(r => r.Value.Value) });
            }
            Records = smp;
            return smp;
        }

        /// <summary>
        /// Gives each value record its increment over the previous value (the first one over
        /// LastValue, none without it), and moves LastTime and LastValue to the newest record.
        /// </summary>
        public void CalcurateIncrementalValue()
        {
            if (Records.Count == 0)
            {
                return;
            }
            if (!(Tag is EventLog))
            {
                double? prev = LastValue;
                foreach (var r in Records)
                {
                    r.Increment = (prev.HasValue && r.Value.HasValue) ? r.Value - prev : null;
                    if (r.Value.HasValue)
                    {
                        prev = r.Value;
                    }
                }
                LastValue = prev;
            }
            LastTime = Records.Last().RecTime;
        }

        public override bool Equals(object obj)
        {
            var o = obj as SummaryDATA;
            return o != null && o.TermId == TermId && o.InstanceId == InstanceId && o.ItemName == ItemName;
        }

        public override int GetHashCode()
        {
            return TermId ^ InstanceId ^ (ItemName ?? string.Empty).GetHashCode();
        }
    }
}

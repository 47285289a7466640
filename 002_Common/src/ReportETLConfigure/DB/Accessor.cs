using ReportETLConfigure.ETL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ReportETLConfigure.DB
{
    // SKELETON (to be completed by the ReportETL work): signatures as the programs call them.

    public delegate void ExecuteReadCallback(SqlDataReader reader, ref List<object> records);

    public abstract class Accessor : IDisposable
    {
        protected Accessor(ConnectionInfo connectInfo)
        {
            ConnectInfo = connectInfo;
        }

        protected ConnectionInfo ConnectInfo { get; private set; }
        protected SqlConnection Connection { get; set; }
        public string LastErrorMsg { get; protected set; }
        public bool IsOpen { get { return Connection != null && Connection.State == System.Data.ConnectionState.Open; } }

        public void Dispose()
        {
            if (Connection != null)
            {
                Connection.Dispose();
                Connection = null;
            }
        }
    }

    public abstract class ArchiveAccessor : Accessor
    {
        protected ArchiveAccessor(ConnectionInfo connectInfo) : base(connectInfo) { ExtInstances = new List<BomInstanceDATA>(); }
        public List<BomInstanceDATA> ExtInstances { get; protected set; }
        public virtual bool Open() { throw new NotImplementedException(); }
        public virtual void Close() { throw new NotImplementedException(); }
        public virtual bool GetInstances(DateTime start, DateTime end, ref List<BomInstanceDATA> instances) { throw new NotImplementedException(); }
        public virtual bool CreateSummaries(ref List<BomInstanceDATA> instances, int termId, DateTime start, TargetItem item, ref Dictionary<int, List<SummaryDATA>> summaries) { throw new NotImplementedException(); }
        public virtual bool GetInventory(DateTime start, DateTime end, ref Dictionary<int, List<InventoryDATA>> inventory) { throw new NotImplementedException(); }
        public virtual bool GetData(DateTime start, DateTime end, ref List<SummaryDATA> summaries) { throw new NotImplementedException(); }
        public virtual bool GetMonitorItemList(ref List<string> items) { throw new NotImplementedException(); }
    }

    public class Bom6Archive : ArchiveAccessor
    {
        public Bom6Archive(ConnectionInfo connectInfo) : base(connectInfo) { }
    }

    public abstract class ReportAccessor : Accessor
    {
        protected ReportAccessor(DateTime requestTime, ConnectionInfo connectInfo) : base(connectInfo) { RequestTime = requestTime; }
        protected DateTime RequestTime { get; private set; }
        public virtual bool Open(bool conEnsure) { throw new NotImplementedException(); }
        public virtual void Close(bool isConnectRelease) { throw new NotImplementedException(); }
        public virtual bool IsEnviromentChange(Extraction et, Loading ld) { throw new NotImplementedException(); }
        public virtual void EnviromentChange(Extraction et, Loading ld) { throw new NotImplementedException(); }
        public virtual bool CreateTermList(ref List<TermDATA> terms) { throw new NotImplementedException(); }
        public virtual bool GetTermList(ref List<TermDATA> terms) { throw new NotImplementedException(); }
        public virtual void DeleteTermLists(ref List<TermDATA> terms) { throw new NotImplementedException(); }
        public virtual int SetTermData(TermDATA term) { throw new NotImplementedException(); }
        public virtual bool GetInstances(int termId, ref List<BomInstanceDATA> instances) { throw new NotImplementedException(); }
        public virtual void SetBomInstances(int termId, List<BomInstanceDATA> instances) { throw new NotImplementedException(); }
        public virtual void GetSummary(TermDATA term, ref Dictionary<int, List<SummaryDATA>> summaries) { throw new NotImplementedException(); }
        public virtual bool SetSummary(SummaryDATA summary) { throw new NotImplementedException(); }
        public virtual bool GetDataTableList(DateTime start, ref List<string> tables) { throw new NotImplementedException(); }
        public virtual bool CreateTables(List<string> tables) { throw new NotImplementedException(); }
        public virtual bool CreateInventoryTable(DateTime start, string tableName) { throw new NotImplementedException(); }
        public virtual bool SetInventory(DateTime start, string tableName, ref Dictionary<int, List<InventoryDATA>> inventory) { throw new NotImplementedException(); }
        public virtual bool SetData(string tableName, ReportDATA records) { throw new NotImplementedException(); }
        public virtual bool Begin(string transactionName) { throw new NotImplementedException(); }
        public virtual void Commit() { throw new NotImplementedException(); }
        public virtual void RollBack(string transactionName) { throw new NotImplementedException(); }
        public virtual bool ExecuteRead(string sql, ExecuteReadCallback reader, ref List<object> records) { throw new NotImplementedException(); }
        public virtual void SetItemDefinition(string name, string unit) { throw new NotImplementedException(); }
    }

    public class Bom6Report : ReportAccessor
    {
        public Bom6Report(DateTime requestTime, ConnectionInfo connectInfo) : base(requestTime, connectInfo) { }
    }

    public class TermDATA
    {
        public int TermId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ExeDate { get; set; }
        public string InventoryTableName { get; set; }
    }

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
    }

    public class InventoryDATA { }

    public class ReportRecord
    {
        public DateTime RecTime { get; set; }
    }

    public class ReportDATA : List<ReportRecord>
    {
        public long NewRecordCount { get { return Count; } }
    }

    public class SummaryDATA
    {
        public static List<string> TableNames(DateTime start, List<string> itemNames) { throw new NotImplementedException(); }
        public string TableName { get; set; }
        public object Tag { get; set; }
        public TransformationItem TrsItem { get; set; }
        public ReportDATA Records { get; set; }
        public DateTime NewestDate { get; set; }
        public void ExceptLastSample(int intervalMinutes) { throw new NotImplementedException(); }
        public ReportDATA Sampling(int intervalMinutes) { throw new NotImplementedException(); }
        public void CalcurateIncrementalValue() { throw new NotImplementedException(); }
    }
}

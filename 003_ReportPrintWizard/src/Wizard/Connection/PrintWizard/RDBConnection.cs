/*
 * Adds report database queries to the connection inherited from ReportDBConnection, all run
 * through its reportDB accessor, so the base DbConnect must have succeeded first. Each public
 * method forwards to a static helper that calls the accessor and turns a false result into an
 * InvalidOperationException carrying LastErrorMsg. The helper logs and rethrows, then the public
 * wrapper logs again and rethrows, so callers see either true or an exception. Term and instance
 * lists come straight from the accessor. System basic info is read with a hand-built query against
 * a per-date view and reduced to one row per instance setup.
 */
using ReportETLConfigure.DB;
using ReportETLConfigure.Log;
using ReportPrintWizard.WizardSequence;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Wizard.Connection;

namespace Wizard.Connection.PrintWizard
{
    public class RDBConnection : ReportDBConnection
    {
        /// <summary>
        /// Reads through the inherited reportDB, so the base DbConnect must have opened it first.
        /// </summary>
        public bool DbGetTermList(ref List<TermDATA> tds)
        {
            bool ret = true;
            try
            {
                ret = DbGetTermList(ref reportDB, ref tds);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                ret = false;
                throw;
            }
            return ret;
        }

        public bool DbGetInstanceList(int tid, ref List<BomInstanceDATA> bids)
        {
            bool ret = true;
            try
            {
                // tid is passed unchanged to the accessor's GetInstances; any filtering by term
                // happens there.
                ret = DbGetTermInstanceList(ref reportDB, tid, ref bids);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                ret = false;
                throw;
            }
            return ret;
        }

        /// <summary>
        /// isNewDate chooses which row survives for each instance setup: true keeps the latest Time
        /// and false keeps the earliest.
        /// </summary>
        public bool DbGetInstanceSystemBasicList(string shortDate, ref List<SystemBasicInfo> sbis, bool isNewDate = true)
        {
            bool ret = true;
            try
            {
                ret = DbGetInstanceSystemBasicList(ref reportDB, shortDate, ref sbis, isNewDate);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                ret = false;
                throw;
            }
            return ret;
        }

        #region STATIC
        private static bool DbGetTermList(ref ReportAccessor ra, ref List<TermDATA> tds)
        {
            bool ret = false;
            try
            {
                ret = ra.GetTermList(ref tds);
                if (!ret)
                {
                    throw new InvalidOperationException(ra.LastErrorMsg);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                throw;
            }
            return ret;
        }

        private static bool DbGetTermInstanceList(ref ReportAccessor ra, int tid, ref List<BomInstanceDATA> bids)
        {
            bool ret = false;
            try
            {
                ret = ra.GetInstances(tid, ref bids);
                if (!ret)
                {
                    throw new InvalidOperationException(ra.LastErrorMsg);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                throw;
            }
            return ret;
        }

        private static bool DbGetInstanceSystemBasicList(ref ReportAccessor ra, string shortDate, ref List<SystemBasicInfo> sbis, bool isNewDate)
        {
            bool ret = false;
            // The reader callback fills this with one SystemBasicInfo per row, held as object to
            // fit the record list that ExecuteRead takes.
            List<object> outVal = new List<object>();
            StringBuilder SQL = new StringBuilder();
            SQL.Append(" SELECT ");
            // The trailing numbers only mark column positions. The reader callback looks columns
            // up by name, so reordering this list does not change what it reads.
            SQL.Append("   [instance_setup_id] ");                   //0
            SQL.Append("   ,[archive_time] ");                       //1
            SQL.Append("   ,[instance_name] ");                       //2
            SQL.Append("   ,[product_code] ");                        //3
            SQL.Append("   ,[instance_type] ");                       //4
            SQL.Append("   ,[machine_name] ");                        //5
            SQL.Append("   ,[os_name] ");                             //6
            SQL.Append("   ,[sp_name] ");                               //7
            SQL.Append("   ,[InstallDate] ");                             //8
            SQL.Append("   ,[SerialNumber] ");                          //9
            SQL.Append("   ,[Manufacturer] ");                         //10
            SQL.Append("   ,[Model] ");                                 //11
            SQL.Append("   ,[SystemType] ");                          //12
            SQL.Append("   ,[IdentifyingNumber] ");                 //13
            SQL.Append("   ,[CpuName] ");                              //14
            SQL.Append("   ,[Organization] ");                          //15
            SQL.Append("   ,[RegisteredUser] ");                     //16
            SQL.Append("   ,[VisibleMemorySize] ");               //17
            SQL.Append("   ,[VirtualMemorySize] ");               //18
            // The view name is the prefix plus shortDate, bracket-quoted with each ] doubled so
            // the value cannot end the identifier early. For shortDate "x]y" the name becomes
            // [v_SystemBasicInfoBase_x]]y]. A null shortDate gives the bare prefix name.
            SQL.Append(" FROM [dbo].[v_SystemBasicInfoBase_" + (shortDate ?? string.Empty).Replace("]", "]]") + "];");
            try
            {
                // ExecuteRead runs the query and hands its reader to getInstanceSystemBasicList,
                // which appends to outVal.
                ret = ra.ExecuteRead(SQL.ToString(), getInstanceSystemBasicList, ref outVal);
                if (!ret)
                {
                    throw new InvalidOperationException(ra.LastErrorMsg);
                }

                // Keyed by InstanceSetupId so each instance setup appears once in the result.
                Dictionary<int, SystemBasicInfo> obids = new Dictionary<int, SystemBasicInfo>();
                foreach (object ob in outVal)
                {
                    SystemBasicInfo bi = ob as SystemBasicInfo;
                    if (!obids.ContainsKey(bi.InstanceSetupId))
                    {
                        obids.Add(bi.InstanceSetupId, bi);
                    }
                    else
                    {
                        // Take two rows with the same id and Times of 10:00 and 12:00: with
                        // isNewDate true the 12:00 row replaces the 10:00 one, and with false the
                        // 10:00 row stays. On equal times the first row read is kept, because both
                        // comparisons are strict.
                        if (isNewDate == true)
                        {
                            if (obids[bi.InstanceSetupId].Time < bi.Time)
                            {
                                obids[bi.InstanceSetupId] = bi;
                            }
                        }
                        else
                        {
                            if (obids[bi.InstanceSetupId].Time > bi.Time)
                            {
                                obids[bi.InstanceSetupId] = bi;
                            }
                        }
                    }
                }
                // sbis is assigned only here, after all rows are merged; if an exception is thrown
                // first, it keeps what the caller passed in. Its order follows dictionary
                // enumeration, not the row order of the query.
                sbis = obids.Values.ToList<SystemBasicInfo>();
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Reads every remaining row and copies each column, as text, into a new SystemBasicInfo.
        /// ToString turns a database NULL (DBNull) into an empty string, so a NULL column never
        /// leaves a field null.
        /// </summary>
        private static void getInstanceSystemBasicList(SqlDataReader reader, ref List<object> records)
        {
            while (reader.Read())
            {
                string instance_setup_id = reader["instance_setup_id"].ToString();
                string archive_time = reader["archive_time"].ToString();
                string instance_name = reader["instance_name"].ToString();
                string product_code = reader["product_code"].ToString();
                string instance_type = reader["instance_type"].ToString();
                string machine_name = reader["machine_name"].ToString();
                string os_name = reader["os_name"].ToString();
                string sp_name = reader["sp_name"].ToString();
                string InstallDate = reader["InstallDate"].ToString();
                string SerialNumber = reader["SerialNumber"].ToString();
                string Manufacturer = reader["Manufacturer"].ToString();
                string Model = reader["Model"].ToString();
                string SystemType = reader["SystemType"].ToString();
                string IdentifyingNumber = reader["IdentifyingNumber"].ToString();
                string CpuName = reader["CpuName"].ToString();
                string Organization = reader["Organization"].ToString();
                string RegisteredUser = reader["RegisteredUser"].ToString();
                string VisibleMemorySize = reader["VisibleMemorySize"].ToString();
                string VirtualMemorySize = reader["VirtualMemorySize"].ToString();
                SystemBasicInfo sbi = new SystemBasicInfo();
                sbi.instance_setup_id = instance_setup_id;
                sbi.archive_time = archive_time;
                sbi.instance_name = instance_name;
                sbi.product_code = product_code;
                sbi.instance_type = instance_type;
                sbi.machine_name = machine_name;
                sbi.os_name = os_name;
                sbi.sp_name = sp_name;
                sbi.InstallDate = InstallDate;
                sbi.SerialNumber = SerialNumber;
                sbi.Manufacturer = Manufacturer;
                sbi.Model = Model;
                sbi.SystemType = SystemType;
                sbi.IdentifyingNumber = IdentifyingNumber;
                sbi.CpuName = CpuName;
                sbi.Organization = Organization;
                sbi.RegisteredUser = RegisteredUser;
                sbi.VisibleMemorySize = VisibleMemorySize;
                sbi.VirtualMemorySize = VirtualMemorySize;
                records.Add(sbi);
            }
        }
        #endregion

    }
}

/*
 * Keeps one archive accessor per instance and drives it through connect, query and disconnect.
 * DbConnect builds and opens a Bom6Archive only when no open accessor is held, and otherwise
 * reuses the one it has. DbGetMonitorItemList reads through that same field, so it must follow a
 * successful DbConnect. Accessor calls that report false become an InvalidOperationException
 * carrying LastErrorMsg, which is logged and rethrown, while DbDisconnect logs close errors and
 * swallows them.
 */
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;
using System;
using System.Collections.Generic;

namespace Wizard.Connection
{
    public class ArchiveDBConnection
    {
        /// <summary>
        /// Shared by all methods. It is null until the first DbConnect and stays in place after
        /// DbDisconnect, so a later connect finds it closed and replaces it.
        /// </summary>
        protected ArchiveAccessor archiveDB;
        private bool IsConnectRelease { get; set; } = false;
        public bool IsOpen
        {
            get
            {
                // False before any connect; after that the value follows the accessor's own open
                // state.
                bool ret = archiveDB != null;
                if (ret)
                {
                    ret = archiveDB.IsOpen;
                }
                return ret;
            }
        }

        public ArchiveDBConnection()
        {
            archiveDB = null;
        }

        public bool DbConnect(DbConnectInfo conInfo)
        {
            bool ret = true;
            try
            {
                ret = DbConnect(ref archiveDB, conInfo);
                IsConnectRelease = ret;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                ret = false;
                throw;
            }
            return ret;
        }

        public void DbDisconnect()
        {
            try
            {
                // Close errors are rethrown by the static helper and stop here, so disconnecting
                // does not raise them to the caller.
                DbDisconnect(ref archiveDB);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
            }
        }

        /// <summary>
        /// アーカイブの監視項目名の一覧を取得します。失敗はLastErrorMsgの例外になります。
        /// </summary>
        public bool DbGetMonitorItemList(ref List<string> items)
        {
            bool ret = false;
            try
            {
                // Needs archiveDB created by DbConnect; with the field still null, the call fails
                // inside the try and the exception is logged and rethrown.
                ret = archiveDB.GetMonitorItemList(ref items);
                if (!ret)
                {
                    throw new InvalidOperationException(archiveDB.LastErrorMsg);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                throw;
            }
            return ret;
        }

        private static bool DbConnect(ref ArchiveAccessor aa, ConnectionInfo conInfo)
        {
            bool ret = false;
            // An accessor that is already open is reused as is, and the method returns true
            // without reading conInfo.
            if (aa == null || !aa.IsOpen)
            {
                try
                {
                    // A new instance replaces any closed accessor left over from an earlier
                    // disconnect.
                    aa = new Bom6Archive(conInfo);
                    ret = aa.Open();
                    if (!ret)
                    {
                        // Turning false into an exception means this helper either returns true or
                        // throws.
                        throw new InvalidOperationException(aa.LastErrorMsg);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex.Message);
                    throw;
                }
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        private static void DbDisconnect(ref ArchiveAccessor aa)
        {
            // Closing is skipped for a null or already closed accessor, so repeated disconnects do
            // nothing.
            if (aa != null && aa.IsOpen)
            {
                Logger.Instance.Trace(string.Empty);
                try
                {
                    aa.Close();
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex.Message);
                    throw;
                }
            }
        }
    }
}

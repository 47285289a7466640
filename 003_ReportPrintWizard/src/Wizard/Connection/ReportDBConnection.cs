/*
 * Owns one report accessor through connect and disconnect. DbConnect creates a Bom6Report stamped
 * with the current time, but only when none exists and the connection info is enabled; it then
 * opens the accessor and records success in IsConnectRelease. DbDisconnect passes that flag to
 * Close, then disposes and clears the accessor. A connect that fails, or that is disabled, runs
 * DbDisconnect at once, so no half-open accessor is kept.
 */
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;
using System;

namespace Wizard.Connection
{
    public class ReportDBConnection
    {
        protected ReportAccessor reportDB;
        /// <summary>
        /// True only after this object's DbConnect has succeeded. It is passed to Close as the
        /// release argument and reset once DbDisconnect completes.
        /// </summary>
        private bool IsConnectRelease { get; set; } = false;

        public bool IsOpen
        {
            get
            {
                bool ret = reportDB != null;
                if (ret)
                {
                    ret = reportDB.IsOpen;
                }
                return ret;
            }
        }

        public ReportDBConnection()
        {
        }

        public bool DbConnect(DbConnectInfo conInfo)
        {
            bool ret = true;
            try
            {
                ret = DbConnect(ref reportDB, conInfo);
                IsConnectRelease = ret;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                IsConnectRelease = false;
                ret = false;
                throw;
            }
            finally
            {
                // Runs both for a false return and for a thrown exception, since the catch sets
                // ret to false before rethrowing.
                if (!ret)
                {
                    DbDisconnect();
                }
            }
            return ret;
        }

        public void DbDisconnect()
        {
            try
            {
                DbDisconnect(ref reportDB, IsConnectRelease);
                IsConnectRelease = false;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
            }
        }
        #region STATIC
        protected static bool DbConnect(ref ReportAccessor ra, DbConnectInfo conInfo, bool conEnsure = true)
        {
            bool ret = false;
            if (ra == null)
            {
                // When IsEnable is not true, no accessor is created: ra stays null and the method
                // returns false without throwing.
                if (conInfo.IsEnable == true)
                {
                    try
                    {
                        ra = new Bom6Report(DateTime.Now, conInfo);
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Exception(ex.Message);
                        throw;
                    }
                }
            }
            if (ra != null)
            {
                // Open is called on every connect, including on an accessor kept from before;
                // conEnsure is passed through unchanged.
                ret = ra.Open(conEnsure);
                if (!ret)
                {
                    throw new InvalidOperationException(ra.LastErrorMsg);
                }
            }
            return ret;
        }

        private static void DbDisconnect(ref ReportAccessor ra, bool isConnectRelease = true)
        {
            if (ra != null)
            {
                Logger.Instance.Trace(string.Empty);
                try
                {
                    ra.Close(isConnectRelease);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex.Message);
                    throw;
                }
                finally
                {
                    // Disposal and clearing happen even when Close throws, so the next DbConnect
                    // builds a fresh accessor instead of reusing a disposed one.
                    if (ra != null)
                    {
                        ra.Dispose();
                        ra = null;
                    }
                }
            }
        }
        #endregion

    }
}

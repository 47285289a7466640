/*
 * Wraps one report database accessor so callers can test a connection, open one for the wizard's
 * use, read term and instance lists, and close it. The instance methods delegate to private static
 * helpers that take the accessor by reference, so a helper can create it on connect and set it to
 * null after disposal. IsConnectRelease records whether the last real connect succeeded and is
 * passed to Close; a completed disconnect resets it. Failures are logged and rethrown. The list
 * methods return true whenever they return, but connect can return false without throwing when no
 * accessor was created.
 */
using System;
using System.Collections.Generic;
using ReportETLConfigure.Log;
using ReportETLConfigure.ETL;
using ReportETLConfigure.DB;
using ReportETLConfigure.LIB;

namespace Wizard.Connection
{
    /// <summary>
    /// レポートデータベースへの接続機能を提供します。
    /// </summary>
    public class ReportDBConnection
    {
        /// <summary>
        /// Null until a connect creates it and again after DbDisconnect disposes it; IsOpen treats
        /// null as closed.
        /// </summary>
        private ReportAccessor reportDB;
        private bool IsConnectRelease { get; set; }

        /// <summary>
        /// 接続中かどうかを取得します。
        /// </summary>
        public bool IsOpen
        {
            get {
                return null == reportDB ? false : reportDB.IsOpen;
            }
        }
        public ReportDBConnection()
        {
        }

        /// <summary>
        /// 接続試行を行う
        /// </summary>
        /// <returns>成功:true 失敗:false</returns>
        public bool DbTryConnect(DbConnectInfo conInfo)
        {
            bool ret = true;
            try
            {
                // Opens with conEnsure false and disconnects in finally whatever happens, so a
                // trial leaves no accessor behind. IsConnectRelease is not set here, so Close gets
                // whatever value the last real connect left.
                ret = DbConnect(ref reportDB, conInfo, false);//データベースオープン
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
                ret = false;
                throw;
            }
            finally
            {
                this.DbDisconnect();
            }
            return ret;
        }

        /// <summary>
        /// 「指定したレポートデータベース」に設定されたデータベースへ接続を行う
        /// </summary>
        /// <returns>成功:true 失敗:false</returns>
        public bool DbConnect(DbConnectInfo conInfo)
        {
            bool ret = true;
            try
            {
                ret = DbConnect(ref reportDB, conInfo);//データベースオープン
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
                // Only a failed or throwing connect is torn down here; on success the accessor
                // stays open until DbDisconnect is called.
                if (!ret)
                {
                    this.DbDisconnect();
                }
            }

            return ret;
        }

        /// <summary>
        /// データベースを切断する.
        /// </summary>
        public void DbDisconnect()
        {
            try
            {
                // If Close throws, the error is logged and swallowed and IsConnectRelease keeps
                // its value, but the helper's finally has already disposed and cleared the
                // accessor.
                DbDisconnect(ref reportDB, IsConnectRelease);//データベースクローズ
                IsConnectRelease = false;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex.Message);
            }
        }

        /// <summary>
        /// ターム一覧の取得
        /// </summary>
        /// <param name="tds">ターム一覧</param>
        /// <returns>成功:true 失敗:false</returns>
        public bool DbGetTermList(ref List<TermDATA> tds)
        {
            bool ret = true;
            try
            {
                // Call this after DbConnect has succeeded, because the helper uses the accessor
                // directly.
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

        /// <summary>
        /// インスタンス一覧の取得
        /// </summary>
        /// <param name="tid">ターム番号</param>
        /// <param name="bids">インスタンス一覧</param>
        /// <returns>成功:true 失敗:false</returns>
        public bool DbGetInstanceList(int tid, ref List<BomInstanceDATA> bids)
        {
            bool ret = true;
            try
            {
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

        #region static

        /// <summary>
        /// 「指定したレポートデータベース」に設定されたデータベースへ接続を行う
        /// </summary>
        /// <param name="ra">データベースアクセサ</param>
        /// <param name="conInfo">登録先レポートDB情報</param>
        ///  <param name="conEnsure">接続不在時再接続を行うか</param>
        /// <returns>成功:true 失敗:false</returns>
        private static bool DbConnect(ref ReportAccessor ra, DbConnectInfo conInfo, bool conEnsure = true)
        {
            bool ret = false;

            // An accessor is built only when none exists, the connection info is enabled and the
            // product version is BOMW6 or BOMW7. Otherwise ra stays null and the method returns
            // false without opening anything.
            if (null == ra)
            {
                string version = Product.GetVersion();
                Logger.Instance.Trace(version);
                if (conInfo.IsEnable)
                {
                    if (version.Equals("BOMW6") || version.Equals("BOMW7"))
                    {
                        try
                        {
                            ra = new Bom6Report(DateTime.Now, conInfo);//V6に対するレポート作成機能も提供しているので、問題なし
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.Exception(ex.Message);
                            throw;
                        }
                    }
                }
            }

            // An existing accessor is reopened as it is. A failed Open becomes an
            // InvalidOperationException that carries the accessor's last error message.
            if (null != ra)
            {
                ret = ra.Open(conEnsure);//データベースオープン
                if (!ret)
                {
                    throw new InvalidOperationException(ra.LastErrorMsg);
                }
            }

            return ret;
        }

        /// <summary>
        /// データベースを切断する
        /// </summary>
        /// <param name="ra">データベースアクセサ</param>
        /// <param name="isConnectRelease">接続を解放するかどうか.True:解放する </param>
        private static void DbDisconnect(ref ReportAccessor ra, bool isConnectRelease = true)
        {
            if(null != ra)
            {
                Logger.Instance.Trace("");
                try
                {
                    ra.Close(isConnectRelease);//データベースクローズ
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex.Message);
                    throw;
                }
                finally
                {
                    // Disposal and clearing run even when Close throws, so the next DbConnect
                    // builds a new accessor.
                    if (null != ra)
                    {
                        ra.Dispose();
                        ra = null;
                    }
                }
            }
        }

        /// <summary>
        /// ターム一覧の取得
        /// </summary>
        /// <param name="ra">データベースアクセサ</param>
        /// <param name="tds">ターム一覧</param>
        /// <returns>成功:true 失敗:false</returns>
        private static bool DbGetTermList(ref ReportAccessor ra, ref List<TermDATA> tds)
        {
            bool ret = false;

            try
            {
                ret = ra.GetTermList(ref tds);
                // A false result is turned into an exception with the accessor's message, so the
                // method returns true whenever it returns.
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

        /// <summary>
        /// インスタンス一覧の取得
        /// </summary>
        /// <param name="ra">データベースアクセサ</param>
        /// <param name="tid">ターム番号</param>
        /// <param name="bids">インスタンス一覧</param>
        /// <returns>成功:true 失敗:false</returns>
        private static bool DbGetTermInstanceList(ref ReportAccessor ra, int tid, ref List<BomInstanceDATA> bids)
        {
            bool ret = false;

            try
            {
                // Same rule as the term list: a false result becomes an exception.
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
        #endregion
    }
}

/*
 * Delegate signatures for wizard steps: closing, opening a database connection, and filling lists
 * passed by ref with instances, terms or system info, returning success.
 */
using System;
using System.Windows.Forms;

using Common;
using ReportETLConfigure.DB;
using ReportETLConfigure.ETL;
using System.Collections.Generic;

namespace ReportPrintWizard.WizardSequence
{
    public delegate void Close();

    public delegate bool Open(DbConnectInfo di);

    public delegate bool GetInstanceList(int tid, ref List<BomInstanceDATA> bids);
    public delegate bool GetTermList(ref List<TermDATA> tds);
    public delegate bool GetInstanceSystemInfoList(String shortDate, ref List<SystemBasicInfo> bids, bool isNewDate = true);
}

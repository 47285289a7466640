using System.Collections.Generic;
using ReportETLConfigure.ETL;

namespace ReportSetting.WizardSequence
{
    /// <summary>
    /// 接続を切断します。
    /// </summary>
    public delegate void Close();

    /// <summary>
    /// 指定したDB情報で接続します。成功:true
    /// </summary>
    public delegate bool Open(DbConnectInfo di);

    /// <summary>
    /// アーカイブの監視項目名の一覧を取得します。成功:true
    /// </summary>
    public delegate bool GetMonitorItemList(ref List<string> items);
}

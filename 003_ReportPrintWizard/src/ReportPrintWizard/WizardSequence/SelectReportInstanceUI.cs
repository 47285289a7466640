/*
 * Instance selection step of the wizard. The constructor builds FormSelectReportInstance, chains
 * SelectReportSheetsUI, and sets TryGetInstance and TryGetSystemBasic. The instance-list delegate
 * is forwarded to the form, and the system-info delegate is kept in BasicMethod. Validation
 * records the select-all flag. For each selected instance it builds an output file name from
 * Settings.Default.FileNameRule and the term. When overwriting is off it adds a sequence number
 * that avoids names on disk and names already given in this pass, then stores instance id → file
 * name in Prop.InstanceSetupIds. It returns false when nothing is selected.
 */
using ReportETLConfigure.DB;
using ReportETLConfigure.Log;
using ReportPrintWizard.Arguments;
using ReportPrintWizard.Properties;
using ReportPrintWizard.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace ReportPrintWizard.WizardSequence
{
    /// <summary>
    /// Instance選択UIクラス
    /// </summary>
    public class SelectReportInstanceUI : UISequence
    {

        /// <summary>
        /// フォーム
        /// </summary>
        private FormSelectReportInstance Form
        {
            get
            {
                return this.Fm as FormSelectReportInstance;
            }
            set
            {
                this.Fm = value;
            }

        }


        /// <summary>
        /// Null until SetSystemBasicList is called; Validation throws InvalidOperationException if
        /// it is still null.
        /// </summary>
        private event GetInstanceSystemInfoList BasicMethod;

        public SelectReportInstanceUI(Sequence prev)
            : base(prev, null)
        {
            Logger.Instance.Debug("");
            // フォームを初期化
            this.Form = new FormSelectReportInstance();
            // 次のシーケンスを初期化
            this.Next = new SelectReportSheetsUI (this);
            // インスタンスリストを取得
            this.TryGetInstance = true;
            this.TryGetSystemBasic = true;
        }

        /// <summary>
        /// 妥当性チェック
        /// </summary>
        /// <returns>妥当性チェック結果</returns>
        public override bool Validation()
        {
            // Six digits, year then month. The same string is used for the system-info query and
            // as the file name suffix.
            string term = Prop.OutputTermS.ToString("yyyyMM");
            List<SystemBasicInfo> sysBasicList = new List<SystemBasicInfo>();
            if (this.BasicMethod == null)
            {
                throw new System.InvalidOperationException("TryGetSystemBasic Property not True");
            }
            // The delegate fills sysBasicList by ref. If it leaves the list empty, every machine
            // name below falls back to the instance name.
            if (this.BasicMethod(term, ref sysBasicList, true))
            {

            }
            bool ret = false;

            // Recorded even when nothing is selected and the method returns false.
            this.Prop.InstanceAll = this.Form.IsInstanceSelectAll;
            // １つ以上が選択されていれば
            if (!this.Form.SelectedInstance.Count.Equals(0))
            {
                Logger.Instance.Debug("SelectedInstance:" + this.Form.SelectedInstance.Count.ToString());
                // 選択した追加処理
                this.Prop.InstanceSetupIds.Clear();
                // InstanceSetupIds is cleared only when at least one row is selected, so on a
                // false return the earlier mapping is kept.
                foreach (var row in this.Form.SelectedInstance)
                {
                    var id = row.InstanceId;
                    // FirstOrDefault yields null when no system-info row has this id; the machine
                    // name then falls back to the instance name.
                    var data = sysBasicList.Where(r => r.InstanceSetupId.Equals(id)).FirstOrDefault();
                    //---------------
                    // 出力ファイル名　 
                    //---------------
                    string tempFileName = Settings.Default.FileNameRule; // 出力ファイル名テンプレート
                    // Backslashes and spaces become underscores, e.g. "SRV\SQL 1" becomes
                    // "SRV_SQL_1".
                    string instanceName = row.InstanceName.Replace("\\", "_").Replace(" ", "_");
                    // Replace swaps every occurrence of the placeholder, not just the first.
                    if (tempFileName.Contains(FileRuleInstance))
                    {
                        //Instance名
                        tempFileName = tempFileName.Replace(FileRuleInstance, instanceName);
                    }
                    if (tempFileName.Contains(FileRuleMachine))
                    {
                        //Hostname(Systeminfo)
                        string machinename = string.Empty;
                        if (data != null)
                        {
                            // Cleaned the same way as the instance name. A missing row or an empty
                            // machine_name both lead to the fallback below.
                            machinename = data.machine_name.Replace("\\", "_").Replace(" ", "_");
                        }
                        if (string.IsNullOrEmpty(machinename))
                        {
                            machinename = instanceName;
                        }
                        tempFileName = tempFileName.Replace(FileRuleMachine, machinename);
                    }
                    //----------  
                    // 日付追加 
                    //----------
                    tempFileName = tempFileName + "_" + term;
#region 連番
                    //----------  
                    // 連番 
                    //----------
                    FileNameComparer comparer = new FileNameComparer ();
                    // Numbering only applies when overwriting is off. With overwrite on, two
                    // selected instances can get the same file name.
                    if (!Settings.Default.FileOverwrite)
                    {
                        int no, max;
                        no= 2;
                        // A NumberingMax below 2 means no limit. For example, 0 gives int.MaxValue
                        // and 10 gives 10. The loops below try numbers from 2 up to max − 1.
                        max = Settings.Default.NumberingMax < no ? int.MaxValue : Settings.Default.NumberingMax;
                        Logger.Instance.Trace("NumberingMax=>" + Settings.Default.NumberingMax.ToString() + ":" + max.ToString());
                        // Any other mode gives "", and Path.GetExtension returns "" for files
                        // without an extension, so only those files are then compared.
                        string ext = this.Prop.Mode.Equals(Common.Property.OUTPUTMODE.PDF) ? ".pdf" :
                            this.Prop.Mode.Equals(Common.Property.OUTPUTMODE.EXCELX) ? ".xlsx" :
                            this.Prop.Mode.Equals(Common.Property.OUTPUTMODE.MHTML) ? ".mht" :"";
                        //既存の同名ファイル
                        List<string> list = Directory.GetFiles(this.Prop.OutPath).
                            Where((r) => Path.GetExtension(r).Equals(ext)).
                            Select((r) => Path.GetFileName(r)).ToList();
                        // The list holds the names of files in OutPath with this extension.
                        // Directory.GetFiles throws if OutPath does not exist. Equality is decided
                        // by FileNameComparer, not by plain string comparison.
                        if (list.Contains(tempFileName + ext, comparer))
                        {
                            no = 2;
                            // Tries SetNo with 2, 3, … and takes the first numbered name with no
                            // matching file. If every number below max is taken, the name stays
                            // unnumbered and no ends equal to max.
                            while (no < max)
                            {
                                //ファイル名生成
                                string name = comparer.SetNo(tempFileName, no);
                                if (list.Contains(name + ext, comparer))
                                {
                                    //Extension付きの同じやつがあれば次
                                }
                                else
                                {
                                    //無ければ抜け
                                    tempFileName = name;
                                    break;
                                }
                                no++;
                            }
                            //重複許可しない場合、限界まで抜けっぱなしとなる
                        }
                        //同一filename(拡張子なし)があるか
                        List<string> list2 = this.Prop.InstanceSetupIds.Values.ToList();
                        // Second pass against names already given to earlier instances in this
                        // loop and the files on disk. no carries over from the disk pass, so
                        // numbering continues from where that pass stopped.
                        if (list2.Contains(tempFileName, comparer))
                        {
                            while (no < max)
                            {
                                string name = comparer.SetNo(tempFileName, no);
                                //追加済みのファイル
                                if (list2.Contains(name, comparer) || list.Contains(name + ext, comparer))
                                {
                                    //過去に追加済み
                                }
                                else
                                {
                                    //無ければ抜け
                                    tempFileName = name;
                                    break;
                                }
                                no++;
                            }
                            //重複許可しない場合、限界まで抜けっぱなしとなる
                        }
                        // Both loops ran out on a name still taken. The limit number is applied
                        // without any further check against existing names.
                        if (no == max && (list.Contains(tempFileName + ext, comparer) || list2.Contains(tempFileName, comparer)))
                        {
                            // For example, with NumberingMax 5 the numbers 2 to 4 are tried and,
                            // if all are taken, the name receives number 5.
                            tempFileName = comparer.SetNo(tempFileName, no);
                        }
                    }
#endregion 連番
                    // If the same id appears twice in the selection, only the first name is kept
                    // and a warning is logged. The duplicate still ran the numbering above.
                    if (!this.Prop.InstanceSetupIds.ContainsKey(id))
                    {
                        this.Prop.InstanceSetupIds.Add(id, tempFileName);
                    }
                    else
                    {
                        Logger.Instance.Warn(Resources.MsgWarnSelectInstanceDuplicate);
                    }
                }

                // 正常
                ret = true;
            }

            // True whenever at least one instance was selected, even if duplicate warnings were
            // logged.
            return ret;
        }

        /// <summary>
        /// バージョン情報を画面に反映する
        /// </summary>
        public override void SetVersionInfo()
        {
            this.Form.SetVersionInfoString(ModuleVersion, ExpireDate);
        }
        /// <summary>
        /// Instance取得delegateを設定
        /// </summary>
        /// <param name="method"></param>
        public override void SetInstanceList(GetInstanceList method)
        {
            // The delegate goes straight to the form and is not kept in this sequence.
            this.Form.SetGetInstanceList(method);
        }
        public override void SetSystemBasicList(GetInstanceSystemInfoList method)
        {
            this.BasicMethod = method;
        }
        /// <summary>
        /// 次の画面引継ぎデータのセット
        /// </summary>
        /// <param name="prop">引継ぎデータ</param>
        /// <param name="isDbCon">DBに接続されているか</param>
        public override void SetProperty(WizardProperty prop, Point location, bool isDbCon)
        {
            // 画面に情報を反映
            this.Form.TermId = prop.HistoryId;
            // The previously chosen ids and the select-all flag preselect rows when the screen is
            // shown again.
            this.Form.PropSelected = prop.InstanceSetupIds.Keys.ToList();
            this.Form.IsInstanceSelectAll = prop.InstanceAll;
            base.SetProperty(prop, location, isDbCon);
        }

        /// <summary>
        /// 実行
        /// </summary>
        /// <returns>次のシーケンス</returns>
        public override UISequence Run()
        {
            Logger.Instance.Trace("");

            // バージョン情報の設定
            this.SetVersionInfo();
            return base.Run();
        }

    }
}

/*
 * Static checks used by wizard pages: whether a license key may be added, whether report DB
 * connection fields are filled in, and whether the user confirms cancelling. Each check returns
 * false at the first failed test and writes the matching resource message to errMsg; on success
 * errMsg is left as it was.
 */
namespace ReportSetting.WizardSequence
{
    using System.Linq;
    using System.Windows.Forms;
    using ReportETLConfigure;
    using ReportETLConfigure.ETL;

    /// <summary>
    /// ウィザードシーケンスで実行する処理をまとめた静的クラスです。
    /// </summary>
    public static class WizardSeqAction
    {
        /// <summary>
        /// 入力したライセンスキーが使用可能か判定します。
        /// </summary>
        /// <param name="lis">追加済ライセンスキーリスト</param>
        /// <param name="li">入力したライセンスキー</param>
        /// <param name="errMsg">エラーメッセージ</param>
        /// <returns>使用可能の場合true</returns>
        public static bool IsEnableLicense(System.Collections.Generic.List<LicenseInfo> lis, LicenseInfo li, ref string errMsg)
        {
            // Tests run in order: the key is valid, it is a report license, and then whether it is
            // new or already registered. A new regular key always passes. A new evaluation key
            // passes only if no evaluation key is registered, so a second evaluation key gets the
            // "evaluation used" message.
            bool ret = false;
            if (li.Enable)
            {
                if (li.IsReportLicense == true)
                {
                    if (!lis.Contains(li))
                    {
                        if (li.IsEvaluationVersion())
                        {
                            if (lis.Where(r => r.IsEvaluationVersion()).Count().Equals(0))
                            {
                                ret = true;
                            }
                            else
                            {
                                errMsg = Properties.Resources.MsgErrLicenseKeyUsedEvaluation;
                            }
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        // For a key already in the list, the registered copy is found by its key
                        // text and accepted only while its expiration is still in the future.
                        LicenseInfo added = lis.Where(r => r.LicenseKey.Equals(li.LicenseKey)).First();
                        if (System.DateTime.Now < added.GetExpirationDate())
                        {
                            ret = true;
                        }
                        else
                        {
                            errMsg = Properties.Resources.MsgErrLicenseKeyUsed;
                        }
                    }
                }
                else
                {
                    errMsg = Properties.Resources.MsgErrLicenseKeyNotReport;
                }
            }
            else
            {
                errMsg = Properties.Resources.MsgErrLicenseKeyInvalid;
            }

            return ret;
        }

        /// <summary>
        /// 入力したDB情報が使用可能か判定します。
        /// </summary>
        /// <param name="info">DB情報</param>
        /// <param name="errMsg">エラーメッセージ</param>
        /// <returns>使用可能の場合true</returns>
        public static bool IsEnableDbInfo(ConnectionInfo info, ref string errMsg)
        {
            // Checks the server, then the database name, then the user name; the first empty field
            // sets the message. The password is not checked.
            bool ret = false;
            if (!string.IsNullOrEmpty(info.Server))
            {
                if (!string.IsNullOrEmpty(info.Name))
                {
                    if (!string.IsNullOrEmpty(info.UserPlain))
                    {
                        ret = true;
                    }
                    else
                    {
                        errMsg = Properties.Resources.MsgErrDBUserEmpty;
                    }
                }
                else
                {
                    errMsg = Properties.Resources.MsgErrDBNameEmpty;
                }
            }
            else
            {
                errMsg = Properties.Resources.MsgErrDBServerNameEmpty;
            }

            return ret;
        }

        /// <summary>
        /// キャンセルボタン押下時の処理を提供します。
        /// </summary>
        /// <param name="owner">メッセージボックスのオーナー</param>
        /// <returns>中止する場合Cancel、それ以外はNone</returns>
        public static DialogResult CancelButtonClick(IWin32Window owner)
        {
            // OK returns Cancel, meaning the user chose to stop. Any other answer returns None,
            // the WinForms value that keeps a form open when assigned to its DialogResult.
            DialogResult ret = DialogResult.Cancel;

            DialogResult result = MessageBox.Show(owner, Properties.Resources.MsgWarnCancel, Properties.Resources.Type_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result != DialogResult.OK)
            {
                ret = DialogResult.None;
            }

            return ret;
        }
    }
}

/*
 * Loads the ETL settings through BomETLConfigure and exposes them as Extraction, Transformation
 * and Loading objects. It also exposes the archive and report database connections derived from
 * those objects. The TrySet methods serialize one part back into the configuration. A missing
 * configuration (KeyNotFoundException) falls back to empty elements and a default Loading, so Et,
 * Trs and Ld are always built; other load errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ReportETLConfigure;
using ReportETLConfigure.ETL;
using ReportETLConfigure.Log;

namespace ReportSetting.Configure
{
    /// <summary>
    /// ReportSettingの設定項目(ReportETL.xml)をまとめたクラスです。
    /// </summary>
    public class ConfigureProperty
    {
        /// <summary>
        /// 設定ファイル
        /// </summary>
        private BomETLConfigure conf;

        /// <summary>
        /// 設定ファイルを読み込みます。ファイルが無い場合は既定値になります。
        /// </summary>
        public ConfigureProperty()
        {
            conf = new BomETLConfigure();
            XElement param = null;
            try
            {
                conf.Load();
                // Only the first element of the ETL parameters is used; if there is none, param
                // stays null and the empty ParamRoot element below is used.
                param = conf.GetETLParam().OfType<XElement>().FirstOrDefault();
            }
            catch (KeyNotFoundException e)
            {
                // 未設定(初回起動)
                Logger.Instance.Info(e.Message);
            }
            param = param ?? new XElement(BomETLConfigure.ParamRoot);

            // A missing child element is replaced by an empty one, so both constructors always
            // receive an element.
            Et = new Extraction(param.Element(BomETLConfigure.PExtraction) ?? new XElement(BomETLConfigure.PExtraction));
            Trs = new Transformation(param.Element(BomETLConfigure.PTransformation) ?? new XElement(BomETLConfigure.PTransformation));
            Loading ld;
            Ld = conf.TryGetLoading(out ld) ? ld : new Loading();

            // ADB is null if ConnectInfo returns something other than a DbConnectInfo.
            ADB = Et.ConnectInfo() as DbConnectInfo;
            RDB = new DbConnectInfo(Ld);
        }

        /// <summary>
        /// 登録済みライセンス
        /// </summary>
        public List<LicenseInfo> Licenses
        {
            // Read through conf on each access; nothing is cached here.
            get { return conf.GetLicenseList(); }
        }

        /// <summary>
        /// 有効なライセンス(無い場合null)
        /// </summary>
        public LicenseInfo EnableLicenceInfo
        {
            get { return conf.GetActiveLicense(); }
        }

        /// <summary>
        /// アーカイブDB
        /// </summary>
        public DbConnectInfo ADB { get; private set; }

        /// <summary>
        /// レポートDB
        /// </summary>
        public DbConnectInfo RDB { get; private set; }

        public Extraction Et { get; set; }

        public Transformation Trs { get; private set; }

        public Loading Ld { get; private set; }

        /// <summary>
        /// ライセンスキーを有効にして設定ファイルに保存します。
        /// </summary>
        public bool ActivateLicenseKey(string key)
        {
            return conf.ActivateLicenseKey(key);
        }

        /// <summary>
        /// Extractionを設定ファイルに保存します。
        /// </summary>
        public bool TrySetExtraction(ref Extraction et, DbConnectInfo adb)
        {
            // Only the configuration is written; the Et and ADB properties keep the values loaded
            // in the constructor.
            return TrySet(et.Serialize(adb));
        }

        /// <summary>
        /// Transformationを設定ファイルに保存します。項目は選択した監視項目に合わせます。
        /// </summary>
        public bool TrySetTransformation(ref Transformation trs)
        {
            // Rebuilds the items to follow Et.TargetItems in order, reusing the first defined item
            // with the same name (ordinal match) or adding an empty one. E.g. targets A, B, C with
            // defined B, D give A, B, C; B keeps its value and D is dropped, and trs is changed in
            // place.
            List<TransformationItem> defined = trs.Items.ToList();
            List<TransformationItem> items = Et.TargetItems
                .Select(r => defined.FirstOrDefault(t => t.Name.Equals(r.Name)) ?? new TransformationItem(r.Name, string.Empty)).ToList();
            trs.Items.Clear();
            trs.Items.AddRange(items);
            return TrySet(trs.Serialize());
        }

        /// <summary>
        /// Loadingを設定ファイルに保存します。
        /// </summary>
        public bool TrySetLoading(ref Loading ld, DbConnectInfo rdb)
        {
            return TrySet(ld.Serialize(rdb));
        }

        private bool TrySet(XElement part)
        {
            bool ret = false;
            try
            {
                // Any exception is logged and reported as false, so callers see the same result as
                // a refused write.
                ret = conf.SetETLParam(part);
            }
            catch (Exception e)
            {
                Logger.Instance.Exception(e.Message);
            }
            return ret;
        }
    }
}

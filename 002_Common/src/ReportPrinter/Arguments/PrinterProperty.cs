/*
 * Prepares the printer-side options. The constructor passes the product from Product.GetVersion
 * and the resource message formats, then loads only folder paths from the configuration, leaving
 * no active licence. Once the base parse succeeds, the l value must be a report licence, which
 * becomes the active licence, and exactly one instance id must have been given.
 */
namespace ReportPrinter.Arguments
{
    using Common;
    using ReportETLConfigure;
    using ReportETLConfigure.LIB;
    using ReportPrinter.Properties;
    using System;
    using System.Linq;

    public class PrinterProperty : Common.Property
    {
        private BomETLConfigure conf;
        public PrinterProperty()
            : base(Product.GetVersion(), Resources.PARAMETER_INVALID, Resources.PARAMETER_NOT_SPECIFIED)
        {
            LoadConf();
        }

        #region parse args
        public override bool ParseArgument(string[] args)
        {
            bool ret = base.ParseArgument(args);

            if (ret)
            {
                var licinfo = new LicenseInfo(LicenceKey);
                if (!licinfo.IsReportLicense)
                {
                    string msg = ReportPrinter.Properties.Resources.MsgErrLicenseKeyInvalid;
                    ErrorMessages.Add(Property.PARAM_LICENSE_KEY, msg);
                    ret = false;
                }
                else
                {
                    this.LicenceKeys.Add(licinfo);
                    this.EnableLicenceInfo = licinfo;
                }

                // InstanceAll (-1) leaves no keys, so it is rejected here, as are two or more ids.
                // A single id is copied into InstanceSetupId.
                if (!InstanceSetupIds.Count.Equals(1))
                {
                    string msg = string.Format(ReportPrinter.Properties.Resources.PARAMETER_MULTIPLE, Property.PARAM_INSTANCE_SETUP_ID);
                    ErrorMessages.Add(Property.PARAM_INSTANCE_SETUP_ID, msg);
                    ret = false;
                }
                else
                {
                    InstanceSetupId = InstanceSetupIds.First().Key;
                }
            }

            return ret;
        }
        #endregion parse args

        /// <summary>
        /// It never calls Load on the configuration, so RDB keeps the value from the constructor:
        /// for products other than BOMW6, the connection of an empty Loading.
        /// </summary>
        public override bool LoadConf()
        {
            // When the constructor calls this, IsPR is still its default of true, since
            // ParseArgument has not run yet.
            conf = new BomETLConfigure(Product.GetVersion(), IsPR);

            //パス定義
            this.InstallPath = conf.InstLocation;
            this.BFDRootPath = conf.BFDConfRoot;
            this.DesignDir = conf.DesignerRoot;

            return true;
        }

    }
}

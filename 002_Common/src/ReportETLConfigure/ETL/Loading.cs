using System.Xml.Linq;

namespace ReportETLConfigure.ETL
{
    /// <summary>
    /// The Loading settings: the report database and how many finished terms are kept.
    /// </summary>
    public class Loading
    {
        private const int DefaultSaveUnit = 12;
        private readonly DbConnectInfo connection;

        public Loading()
        {
            connection = new DbConnectInfo(DbConnectInfo.ReportDataSource);
            SaveUnit = DefaultSaveUnit;
        }

        public Loading(XElement element)
        {
            XElement con = element.Element("Connection");
            connection = con == null ? new DbConnectInfo(DbConnectInfo.ReportDataSource) : new DbConnectInfo(con);
            SaveUnit = (int?)element.Attribute("SaveUnit") ?? DefaultSaveUnit;
        }

        public int SaveUnit { get; set; }

        public ConnectionInfo ConnectInfo()
        {
            return connection;
        }

        /// <summary>
        /// The Loading element with the given report database.
        /// </summary>
        public XElement Serialize(ConnectionInfo rdb)
        {
            var con = new XElement("Connection");
            rdb.Serialize(ref con);
            return new XElement(BomETLConfigure.PLoading, new XAttribute("SaveUnit", SaveUnit), con);
        }
    }
}

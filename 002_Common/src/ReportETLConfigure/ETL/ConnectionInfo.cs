/*
 * Holds a SQL Server login, builds its connection string and moves it to and from XML. Only
 * UserPlain and PassPlain hold credentials. User and Pass are computed on each read as Base64 of
 * their UTF-8 text, and setting them decodes the value back. Serialize writes either the plain or
 * the Base64 forms depending on IsSavePlain, and Deserialize accepts either. DbConnectInfo sets
 * the plain fields to empty strings first, then fills them from a Loading or an XML element.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Linq;

namespace ReportETLConfigure.ETL
{
    /// <summary>
    /// A SQL Server login. User and Pass are the stored (encoded) forms of UserPlain and
    /// PassPlain; setting either form sets the other.
    /// </summary>
    public class ConnectionInfo
    {
        public string Server { get; set; }
        public string Name { get; set; }
        public string UserPlain { get; set; }
        public string PassPlain { get; set; }
        public bool AuthWindows { get; set; }
        public string DesignDataSource { get; set; }
        public bool IsEnable { get; set; }
        public bool IsSavePlain { get; set; }

        public string User
        {
            get { return ToStored(UserPlain); }
            set { UserPlain = ToPlain(value); }
        }

        public string Pass
        {
            get { return ToStored(PassPlain); }
            set { PassPlain = ToPlain(value); }
        }

        public string ConnectionString
        {
            // With AuthWindows set, the user and password are left out in favour of integrated
            // security. Null fields are passed as empty strings.
            get
            {
                var builder = new SqlConnectionStringBuilder();
                builder.DataSource = Server ?? string.Empty;
                builder.InitialCatalog = Name ?? string.Empty;
                if (AuthWindows)
                {
                    builder.IntegratedSecurity = true;
                }
                else
                {
                    builder.UserID = UserPlain ?? string.Empty;
                    builder.Password = PassPlain ?? string.Empty;
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Writes the login into the element; the user and password in clear text only when
        /// IsSavePlain is set.
        /// </summary>
        public void Serialize(ref XElement element)
        {
            // Only one form of each credential is written, chosen by IsSavePlain; Deserialize
            // reads back either form.
            element.Add(new XElement("Server", Server ?? string.Empty),
                new XElement("Name", Name ?? string.Empty),
                IsSavePlain ? new XElement("UserPlain", UserPlain ?? string.Empty) : new XElement("User", User),
                IsSavePlain ? new XElement("PassPlain", PassPlain ?? string.Empty) : new XElement("Pass", Pass),
                new XElement("AuthWindows", AuthWindows),
                new XElement("DesignDataSource", DesignDataSource ?? string.Empty),
                new XElement("IsEnable", IsEnable),
                new XElement("IsSavePlain", IsSavePlain));
        }

        protected void Deserialize(XElement element)
        {
            Server = (string)element.Element("Server") ?? string.Empty;
            Name = (string)element.Element("Name") ?? string.Empty;
            // A UserPlain element takes precedence. Otherwise User is decoded from Base64, a
            // missing element gives an empty string, and text that is not valid Base64 throws
            // FormatException.
            UserPlain = element.Element("UserPlain") != null ? (string)element.Element("UserPlain") : ToPlain((string)element.Element("User"));
            PassPlain = element.Element("PassPlain") != null ? (string)element.Element("PassPlain") : ToPlain((string)element.Element("Pass"));
            AuthWindows = (bool?)element.Element("AuthWindows") ?? false;
            // DesignDataSource keeps its current value when the element is absent, unlike the
            // other fields, which fall back to empty or false.
            DesignDataSource = (string)element.Element("DesignDataSource") ?? DesignDataSource;
            IsEnable = (bool?)element.Element("IsEnable") ?? false;
            IsSavePlain = (bool?)element.Element("IsSavePlain") ?? false;
        }

        private static string ToStored(string plain)
        {
            // A reversible encoding, Base64 of the UTF-8 bytes, with null treated as empty.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plain ?? string.Empty));
        }

        private static string ToPlain(string stored)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(stored ?? string.Empty));
        }
    }

    /// <summary>
    /// A login with the name of the report design's data source it is used for.
    /// </summary>
    public class DbConnectInfo : ConnectionInfo
    {
        public const string ReportDataSource = "Bom6Report";

        public DbConnectInfo(string name)
        {
            DesignDataSource = name;
            Server = string.Empty;
            Name = string.Empty;
            UserPlain = string.Empty;
            PassPlain = string.Empty;
        }

        /// <summary>
        /// The report database of a Loading, enabled when the Loading names a server.
        /// </summary>
        public DbConnectInfo(Loading loading)
            : this(ReportDataSource)
        {
            // Every login field is copied, DesignDataSource stays the report data source, and
            // IsEnable depends only on whether a server is named.
            ConnectionInfo source = loading.ConnectInfo();
            Server = source.Server;
            Name = source.Name;
            UserPlain = source.UserPlain;
            PassPlain = source.PassPlain;
            AuthWindows = source.AuthWindows;
            IsSavePlain = source.IsSavePlain;
            IsEnable = !string.IsNullOrEmpty(Server);
        }

        public DbConnectInfo(XElement element)
            : this(string.Empty)
        {
            // Deserialize overwrites the empty defaults. DesignDataSource stays empty when the XML
            // has no such element.
            Deserialize(element);
        }
    }
}

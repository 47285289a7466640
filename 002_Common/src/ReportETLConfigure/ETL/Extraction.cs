using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ReportETLConfigure.ETL
{
    /// <summary>
    /// The Extraction settings: the archive database, the base date and months per term, the
    /// monitor items to collect and the sampling interval taken from the Transformation.
    /// </summary>
    public class Extraction
    {
        private const string DateFormat = "yyyy-MM-dd";
        private readonly DbConnectInfo connection;

        public Extraction(XElement element)
        {
            XElement con = element.Element("Connection");
            connection = con == null ? new DbConnectInfo(ArchiveDataSource) : new DbConnectInfo(con);
            XElement bd = element.Element("BaseDate");
            BD = new BaseDateSetting();
            BD.Date = bd == null ? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)
                : DateTime.ParseExact(bd.Value, DateFormat, CultureInfo.InvariantCulture);
            BD.TermOfMonths = bd == null ? 1 : (int?)bd.Attribute("TermOfMonths") ?? 1;
            TargetItems = element.Elements("TargetItems").Elements("Item").Select(r => new TargetItem((string)r.Attribute("Name"))).ToList();
            TargetPCs = element.Elements("TargetPCs").Elements("PC").Select(r => r.Value).ToList();
        }

        public const string ArchiveDataSource = "Bom6Archive";

        public BaseDateSetting BD { get; private set; }
        public DateTime BaseDate { get { return BD.Date; } }
        public List<TargetItem> TargetItems { get; private set; }
        public List<string> TargetPCs { get; private set; }
        public int? Interval { get; private set; }

        public ConnectionInfo ConnectInfo()
        {
            return connection;
        }

        /// <summary>
        /// Takes the sampling interval, and each target item's definition, from the Transformation.
        /// </summary>
        public void SetParam(Transformation trs)
        {
            Interval = trs.Interval.Value;
            foreach (TargetItem item in TargetItems)
            {
                item.TrsItem = trs.Items.FirstOrDefault(r => r.Name.Equals(item.Name));
            }
        }

        /// <summary>
        /// The Extraction element with the given archive database.
        /// </summary>
        public XElement Serialize(ConnectionInfo adb)
        {
            var con = new XElement("Connection");
            adb.Serialize(ref con);
            return new XElement(BomETLConfigure.PExtraction, con,
                new XElement("BaseDate", new XAttribute("TermOfMonths", BD.TermOfMonths), BD.Date.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XElement("TargetItems", TargetItems.Select(r => new XElement("Item", new XAttribute("Name", r.Name)))),
                new XElement("TargetPCs", TargetPCs.Select(r => new XElement("PC", r))));
        }
    }

    /// <summary>
    /// The first day of the first term and the number of months a term lasts.
    /// </summary>
    public class BaseDateSetting
    {
        public DateTime Date { get; set; }
        public int TermOfMonths { get; set; }
    }

    /// <summary>
    /// A monitor item of the archive to collect.
    /// </summary>
    public class TargetItem
    {
        public TargetItem(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The item's definition from the Transformation, or null.</summary>
        public TransformationItem TrsItem { get; set; }
    }
}

using ReportETLConfigure.DB;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ReportETLConfigure.ETL
{
    /// <summary>
    /// The Transformation settings: the sampling interval and the definitions of the items.
    /// </summary>
    public class Transformation
    {
        public Transformation(XElement element)
        {
            int? minutes = (int?)element.Element("SamplingInterval");
            Interval = minutes.HasValue ? new SamplingInterval(minutes.Value) : SamplingInterval.DefaultInterval;
            Items = element.Elements("Items").Elements("Item")
                .Select(r => new TransformationItem((string)r.Attribute("Name"), (string)r.Attribute("Unit") ?? string.Empty)).ToList();
        }

        public SamplingInterval Interval { get; private set; }
        public List<TransformationItem> Items { get; private set; }

        public XElement Serialize()
        {
            return new XElement(BomETLConfigure.PTransformation,
                new XElement("SamplingInterval", Interval.Value),
                new XElement("Items", Items.Select(r => new XElement("Item", new XAttribute("Name", r.Name), new XAttribute("Unit", r.Unit)))));
        }
    }

    /// <summary>
    /// The sampling interval in minutes.
    /// </summary>
    public class SamplingInterval
    {
        public SamplingInterval(int value)
        {
            Value = value;
        }

        public static SamplingInterval DefaultInterval { get { return new SamplingInterval(60); } }

        public int Value { get; set; }
    }

    /// <summary>
    /// The definition of an item: its name and unit.
    /// </summary>
    public class TransformationItem
    {
        public TransformationItem(string name, string unit)
        {
            Name = name;
            Unit = unit;
        }

        public string Name { get; private set; }
        public string Unit { get; private set; }

        /// <summary>
        /// Writes the item's definition into the report database.
        /// </summary>
        public void Prepare(ReportAccessor ra)
        {
            ra.SetItemDefinition(Name, Unit);
        }
    }

    /// <summary>
    /// Marks a summary of event-log records, which are loaded as they are, without sampling.
    /// </summary>
    public class EventLog
    {
    }
}

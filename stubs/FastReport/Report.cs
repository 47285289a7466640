// Stands in for the FastReport report engine (namespace FastReport): only the members ReportPrinter
// calls. A design (.frx) is read as plain XML; no database is connected.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Design;
using FastReport.Export;

namespace FastReport
{
    /// <summary>The root of the report objects.</summary>
    public class Base : Component
    {
        public string Name { get; set; }
    }

    public class ReportSettings
    {
        public bool ShowProgress { get; set; }
    }

    public class EnvironmentSettings : Component
    {
        private readonly ReportSettings reportSettings = new ReportSettings();
        private readonly DesignerSettings designerSettings = new DesignerSettings();

        public ReportSettings ReportSettings { get { return reportSettings; } }
        public DesignerSettings DesignerSettings { get { return designerSettings; } }

        public event OpenSaveDialogEventHandler CustomOpenDialog;
        public event OpenSaveDialogEventHandler CustomSaveDialog;
    }

    /// <summary>
    /// A report: the design's connections, parameters and pages of text objects, and the prepared
    /// pages (each a list of text lines) that Export writes.
    /// </summary>
    public class Report : Base
    {
        private static readonly Regex Expression = new Regex(@"\[([^\[\]]+)\]");

        private readonly List<MsSqlDataConnection> connections = new List<MsSqlDataConnection>();
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly List<List<string>> designPages = new List<List<string>>();
        private readonly List<List<string>> preparedPages = new List<List<string>>();

        /// <summary>
        /// Reads a design: its MsSqlDataConnection and Parameter entries and, per ReportPage, the
        /// Text of its TextObjects in document order. Prepared pages are kept.
        /// </summary>
        public void Load(string fileName)
        {
            XElement root = XElement.Load(fileName);
            connections.Clear();
            parameters.Clear();
            designPages.Clear();

            foreach (XElement c in root.Descendants("MsSqlDataConnection"))
            {
                connections.Add(new MsSqlDataConnection { Name = (string)c.Attribute("Name"), ConnectionString = (string)c.Attribute("ConnectionString") ?? string.Empty });
            }
            foreach (XElement p in root.Descendants("Parameter"))
            {
                parameters[(string)p.Attribute("Name")] = null;
            }
            foreach (XElement page in root.Elements("ReportPage"))
            {
                designPages.Add(page.Descendants("TextObject").Select(t => (string)t.Attribute("Text") ?? string.Empty).ToList());
            }
        }

        public void SetParameterValue(string complexName, object value)
        {
            if (!parameters.ContainsKey(complexName))
            {
                throw new ArgumentException("Parameter not found: " + complexName);
            }
            parameters[complexName] = value;
        }

        /// <summary>The named connection of the design, or null.</summary>
        public Base FindObject(string name)
        {
            return connections.FirstOrDefault(c => c.Name == name);
        }

        public bool Prepare()
        {
            return Prepare(false);
        }

        /// <summary>
        /// Fills each text's [name] expressions with the parameter values. With append the pages
        /// are added to the ones prepared before; without it they replace them.
        /// </summary>
        public bool Prepare(bool append)
        {
            if (!append)
            {
                preparedPages.Clear();
            }
            foreach (List<string> page in designPages)
            {
                preparedPages.Add(page.Select(Fill).ToList());
            }
            return true;
        }

        private string Fill(string text)
        {
            return Expression.Replace(text, m =>
            {
                object value;
                if (!parameters.TryGetValue(m.Groups[1].Value, out value))
                {
                    return m.Value;
                }
                return value == null ? string.Empty : value.ToString();
            });
        }

        public void Export(ExportBase export, string fileName)
        {
            export.Write(preparedPages, fileName);
        }
    }
}

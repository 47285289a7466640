// Stands in for the FastReport report engine (namespaces FastReport.Export, .Pdf, .OoXML, .Mht):
// the exports write a report's prepared text lines as a plain PDF, a plain .xlsx (one row per
// line) or a MIME HTML file.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace FastReport.Export
{
    public abstract class ExportBase : Base
    {
        /// <summary>Writes the prepared pages, each a list of text lines, to the file.</summary>
        internal abstract void Write(List<List<string>> pages, string fileName);
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>An uncompressed PDF, one page per prepared page, the lines in Helvetica.</summary>
    public class PDFExport : ExportBase
    {
        internal override void Write(List<List<string>> pages, string fileName)
        {
            if (pages.Count == 0)
            {
                pages = new List<List<string>> { new List<string>() };
            }
            var objects = new List<string>();
            string kids = string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R"));
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 11 Tf 14 TL 50 800 Td\n");
                foreach (string line in pages[i])
                {
                    content.Append("(").Append(Escape(line)).Append(") Tj T*\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(fileName, pdf.ToString(), Encoding.ASCII);
        }

        /// <summary>Characters outside printable ASCII, which Helvetica here cannot show, become '?'.</summary>
        private static string Escape(string line)
        {
            var sb = new StringBuilder();
            foreach (char c in line)
            {
                if (c == '\\' || c == '(' || c == ')')
                {
                    sb.Append('\\');
                }
                // Text outside printable ASCII, such as accented letters, is lost in this stub,
                // whereas FastReport's PDFExport can embed the report's fonts and keep that text.
                sb.Append(c < 32 || c > 126 ? '?' : c);
            }
            return sb.ToString();
        }
    }
}

namespace FastReport.Export.OoXML
{
    /// <summary>An Office Open XML workbook with one sheet, one row per text line.</summary>
    public class Excel2007Export : ExportBase
    {
        /// <summary>
        /// Wysiwyg is stored but never read by Write in this stub; in FastReport it controls how
        /// closely the exported sheet follows the report's page layout.
        /// </summary>
        public bool Wysiwyg { get; set; }

        internal override void Write(List<List<string>> pages, string fileName)
        {
            var rows = new StringBuilder();
            int r = 0;
            // Each text line becomes one cell in column A, so this stub does not reproduce
            // FastReport's placement of report objects across rows and columns.
            foreach (string line in pages.SelectMany(p => p))
            {
                r++;
                rows.AppendFormat("<row r=\"{0}\"><c r=\"A{0}\" t=\"inlineStr\"><is><t xml:space=\"preserve\">{1}</t></is></c></row>", r, SecurityElement.Escape(line));
            }
            const string Decl = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n";
            const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            File.Delete(fileName);
            using (ZipArchive zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                Add(zip, "[Content_Types].xml", Decl + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Add(zip, "_rels/.rels", Decl + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + Rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add(zip, "xl/workbook.xml", Decl + "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + Rel + "\">"
                    + "<sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels", Decl + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + Rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Add(zip, "xl/worksheets/sheet1.xml", Decl + "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>"
                    + rows + "</sheetData></worksheet>");
            }
        }

        private static void Add(ZipArchive zip, string name, string text)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write(text);
            }
        }
    }
}

namespace FastReport.Export.Mht
{
    /// <summary>A multipart/related MIME file with one text/html part, a paragraph per line.</summary>
    public class MHTExport : ExportBase
    {
        /// <summary>
        /// As with Excel2007Export, this stub's Write ignores Wysiwyg, unlike FastReport, where it
        /// affects how faithfully the export keeps the report's layout.
        /// </summary>
        public bool Wysiwyg { get; set; }

        internal override void Write(List<List<string>> pages, string fileName)
        {
            const string Boundary = "----=_NextPart_000_0000";
            string body = string.Join("<hr/>\r\n", pages.Select(p => string.Concat(p.Select(l => "<p>" + WebUtility.HtmlEncode(l) + "</p>\r\n"))));
            var mht = new StringBuilder();
            mht.Append("MIME-Version: 1.0\r\n");
            mht.Append("Content-Type: multipart/related; type=\"text/html\"; boundary=\"" + Boundary + "\"\r\n\r\n");
            mht.Append("--" + Boundary + "\r\n");
            mht.Append("Content-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: 8bit\r\nContent-Location: file:///report.html\r\n\r\n");
            mht.Append("<html><head><meta charset=\"utf-8\"/></head><body>\r\n" + body + "</body></html>\r\n");
            mht.Append("--" + Boundary + "--\r\n");
            File.WriteAllText(fileName, mht.ToString(), new UTF8Encoding(false));
        }
    }
}

// Stand-in for Microsoft.Reporting.WinForms.LocalReport of the Microsoft ReportViewer runtime.
namespace Microsoft.Reporting.WinForms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    /// <summary>
    /// Opens a stream for one rendered page.
    /// </summary>
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    /// <summary>
    /// Lays out a report definition (RDLC) with its data into pages: the page header's textboxes
    /// on every page, then the rows of the body's table, the detail row once a data row.
    /// </summary>
    public sealed class LocalReport : IDisposable
    {
        /// <summary>
        /// The expressions the reader evaluates: "=Fields!Name.Value" of the current row and
        /// "=First(Fields!Name.Value, ...)" of the first row. Other values are literal text.
        /// </summary>
        private static readonly Regex fieldRegex = new Regex(@"^=(First\()?Fields!(\w+)\.Value");

        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        private XDocument definition;

        /// <summary>
        /// The name of the definition's resource; the caller loads it (LoadReportDefinition).
        /// </summary>
        public string ReportEmbeddedResource { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return this.dataSources; }
        }

        public void LoadReportDefinition(Stream report)
        {
            this.definition = XDocument.Load(report);
        }

        /// <summary>
        /// Renders each page as an EMF metafile into its own stream from createStream.
        /// </summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            var report = this.definition;
            var ns = report.Root.Name.Namespace;
            var device = XElement.Parse(deviceInfo);
            var pageWidth = inches(device.Element("PageWidth").Value);
            var pageHeight = inches(device.Element("PageHeight").Value);
            var left = inches(device.Element("MarginLeft").Value);
            var top = inches(device.Element("MarginTop").Value);
            var bottom = pageHeight - inches(device.Element("MarginBottom").Value);

            var pageHeader = report.Descendants(ns + "PageHeader").FirstOrDefault();
            var tablix = report.Descendants(ns + "Tablix").First();
            var dataSetName = tablix.Element(ns + "DataSetName").Value;
            var data = ((IEnumerable)this.dataSources.First(s => s.Name == dataSetName).Value).Cast<object>().ToList();
            // The n-th row of the table belongs to the n-th member of its row hierarchy; a member
            // with a Group is the detail row, the others are static rows such as captions.
            var members = tablix.Element(ns + "TablixRowHierarchy").Element(ns + "TablixMembers").Elements(ns + "TablixMember").ToList();
            var bands = tablix.Descendants(ns + "TablixRow").Select((row, i) => new
            {
                Height = inches(row.Element(ns + "Height").Value),
                Textbox = row.Descendants(ns + "Textbox").First(),
                Detail = members[i].Element(ns + "Group") != null,
                Repeat = (string)members[i].Element(ns + "RepeatOnNewPage") == "true"
            }).ToList();
            var bodyTop = top + (pageHeader == null ? 0 : inches(pageHeader.Element(ns + "Height").Value));
            var tableLeft = left + inches(tablix.Element(ns + "Left").Value);

            var next = 0;
            var pageNumber = 0;
            do
            {
                pageNumber++;
                var page = new EmfPage(pageWidth, pageHeight);
                if (pageHeader != null)
                {
                    foreach (var textbox in pageHeader.Descendants(ns + "Textbox"))
                    {
                        drawTextbox(page, textbox, data, null,
                                    left + inches(textbox.Element(ns + "Left").Value),
                                    top + inches(textbox.Element(ns + "Top").Value));
                    }
                }
                var y = bodyTop + inches(tablix.Element(ns + "Top").Value);
                foreach (var band in bands)
                {
                    if (band.Detail)
                    {
                        for (; next < data.Count && y + band.Height <= bottom; next++, y += band.Height)
                        {
                            drawTextbox(page, band.Textbox, data, data[next], tableLeft, y);
                        }
                    }
                    else if (pageNumber == 1 || band.Repeat)
                    {
                        drawTextbox(page, band.Textbox, data, null, tableLeft, y);
                        y += band.Height;
                    }
                }
                page.Save(createStream("Page" + pageNumber, "emf", null, "image/emf", false));
            }
            while (next < data.Count);
            warnings = new Warning[0];
        }

        /// <summary>
        /// Lets go of the definition and the data.
        /// </summary>
        public void Dispose()
        {
            this.definition = null;
            this.dataSources.Clear();
        }

        /// <summary>
        /// Draws the text run of a textbox with its font.
        /// </summary>
        private static void drawTextbox(EmfPage page, XElement textbox, IList<object> data, object row, float x, float y)
        {
            var ns = textbox.Name.Namespace;
            var run = textbox.Descendants(ns + "TextRun").First();
            var style = run.Element(ns + "Style") ?? new XElement(ns + "Style");
            page.DrawText(evaluate(run.Element(ns + "Value").Value, data, row),
                          (string)style.Element(ns + "FontFamily") ?? "Arial",
                          inches((string)style.Element(ns + "FontSize") ?? "10pt"),
                          (string)style.Element(ns + "FontWeight") == "Bold",
                          x, y);
        }

        private static string evaluate(string value, IList<object> data, object row)
        {
            var match = fieldRegex.Match(value);
            if (!match.Success)
            {
                return value;
            }
            var source = match.Groups[1].Success ? data.FirstOrDefault() : row;
            return source == null ? string.Empty
                                  : Convert.ToString(source.GetType().GetProperty(match.Groups[2].Value).GetValue(source, null), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A size such as "8.5in" or "9pt" in inches.
        /// </summary>
        private static float inches(string size)
        {
            var number = float.Parse(size.Substring(0, size.Length - 2), CultureInfo.InvariantCulture);
            return size.EndsWith("pt", StringComparison.Ordinal) ? number / 72 : number;
        }
    }
}

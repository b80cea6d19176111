/*
 * Renders an edit script into a localized letter-size report and sends it either to a printer or
 * to a print preview dialog. Each public entry point first stores the resource service in a static
 * property. It then builds a Printer, whose constructor loads the embedded report definition,
 * replaces "::key::" text values with localized strings and attaches the diff data. export renders
 * each page as an EMF metafile into in-memory streams, and the PrintPage handler draws them one
 * page at a time in order. The resource service must be set before construction, because both
 * localization and the data source read it.
 */
namespace ProjectComparerTool.Reporting
{
    using Syritia.Components;
    using Syritia.ProjectCompare;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    internal sealed class Printer : IDisposable
    {
        /// <summary>
        /// Matches a text value made up entirely of a key between double colons and captures the
        /// key; for "::Title::" the captured key is "Title".
        /// </summary>
        private static readonly Regex localizeRegex = new Regex("^::(.+)::$", RegexOptions.Compiled);

        /// <summary>
        /// A single dialog instance is shared by every preview call; its Document is replaced on
        /// each call.
        /// </summary>
        private static readonly PrintPreviewDialog previewDialog = new PrintPreviewDialog
        {
            Width = 425,
            Height = 500,
            ShowIcon = false
        };

        private readonly LocalReport report;

        private readonly string deviceInfo;

        /// <summary>
        /// Holds one stream per rendered page, in render order; every one is closed in Dispose.
        /// </summary>
        private readonly List<Stream> streams = new List<Stream>();

        /// <summary>
        /// Index of the next page stream to draw; the PrintPage handler advances it and the
        /// preview's EndPrint handler resets it.
        /// </summary>
        private int currentPageIndex;

        private Printer(EditScript script, string header)
        {
            this.report = new LocalReport();
            this.report.ReportEmbeddedResource = "ProjectComparerTool.Reporting.DiffReport.rdlc";
            // Localizing swaps the embedded resource for an in-memory definition, so it runs
            // before the data source is added and before rendering.
            localizeReport(this.report);
            this.report.DataSources.Add(new ReportDataSource("ReportDataSource", 
                                            new DiffReportData(script, header, Resources)));
            // Asks the image renderer for EMF pages of 8.5 by 11 inches with quarter-inch margins
            // on every side.
            var setup = new StringBuilder();
            setup.Append("<DeviceInfo>")
                .Append("<OutputFormat>EMF</OutputFormat>")
                .Append("<PageWidth>8.5in</PageWidth>")
                .Append("<PageHeight>11in</PageHeight>")
                .Append("<MarginTop>0.25in</MarginTop>")
                .Append("<MarginLeft>0.25in</MarginLeft>")
                .Append("<MarginRight>0.25in</MarginRight>")
                .Append("<MarginBottom>0.25in</MarginBottom>")
                .Append("</DeviceInfo>");
            this.deviceInfo = setup.ToString();
        }

        public static void Print(EditScript script, string header, ICommonResourceService2 resources)
        {
            // Stored statically because the constructor and localizeReport read it, so it has to
            // be assigned before printCore builds a Printer.
            Resources = resources;
            printCore(script, header, false);
        }

        public static void PrintQuick(EditScript script, string header, ICommonResourceService2 resources)
        {
            Resources = resources;
            printCore(script, header, true);
        }

        public static void PrintPreview(EditScript script, string header, ICommonResourceService2 resources)
        {
            Resources = resources;
            previewCore(script, header);
        }

        private static void localizeReport(LocalReport report)
        {
            XDocument doc = null;
            // GetCallingAssembly is resolved from the code calling this method, which lives in the
            // assembly that holds the rdlc resource.
            using (var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(report.ReportEmbeddedResource))
            {
                doc = XDocument.Load(XmlReader.Create(stream));
                var textValues = doc.Descendants()
                                    .Where(d => d.Name.LocalName == "TextRun")
                                    .Select(e => e.Elements().FirstOrDefault(s => s.Name.LocalName == "Value"))
                                    .Where(e => e != null)
                                    .ToList();
                foreach (var textValue in textValues)
                {
                    // Only values that consist entirely of "::key::" are replaced; all other text
                    // runs keep their text.
                    if (localizeRegex.IsMatch(textValue.Value))
                    {
                        var key = localizeRegex.Match(textValue.Value).Groups[1].Value;
                        var value = Resources.GetString(key);
                        textValue.SetValue(value);
                    }
                }
            }

            using (var stream = new MemoryStream())
            {
                doc.Save(new StreamWriter(stream, Encoding.UTF8));
                stream.Flush();
                // Rewinds the stream so LoadReportDefinition reads the saved document from its
                // start.
                stream.Position = 0;
                // Clearing the resource name leaves the localized stream as the report's only
                // definition.
                report.ReportEmbeddedResource = null;
                report.LoadReportDefinition(stream);
            }
        }

        private static ICommonResourceService2 Resources { get; set; }

        /// <summary>
        /// Render calls this once per page; each returned stream is kept so the page can be drawn
        /// later.
        /// </summary>
        private Stream createStreamCallback(string name, 
                                            string ex,
                                            System.Text.Encoding enc, 
                                            string mimeType, 
                                            bool willSeek)
        {
            var stream = new MemoryStream();
            this.streams.Add(stream);
            return stream;
        }

        private void export()
        {
            Warning[] warnings;
            this.report.Render("Image", this.deviceInfo, this.createStreamCallback, out warnings);
            // Rewinds every page stream so that Metafile reads each one from its start.
            this.streams.ForEach(s => s.Position = 0);
        }

        private void print(bool doQuickPrint)
        {
            using (var doc = new PrintDocument())
            {
                var printerName = string.Empty;
                if (doQuickPrint)
                {
                    // Quick print takes the printer named by fresh PrinterSettings and skips the
                    // dialog.
                    printerName = new PrinterSettings().PrinterName;
                }
                else
                {
                    using (var dialog = new PrintDialog { UseEXDialog = true })
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            printerName = dialog.PrinterSettings.PrinterName;
                        }
                        else
                        {
                            // A cancelled dialog prints nothing; the empty name would name the
                            // default printer.
                            return;
                        }
                    }
                }
                doc.PrinterSettings.PrinterName = printerName;
                // If the printer name is not valid, nothing is printed and no error is raised.
                if (doc.PrinterSettings.IsValid)
                {
                    doc.PrintPage += this.printDoc_PrintPage;
                    doc.Print();
                }
            }
        }

        private void preview()
        {
            using(var doc = new PrintDocument())
            {
                doc.PrintPage += this.printDoc_PrintPage;
                // The preview dialog can run the document more than once, for example once to
                // preview and again when printing from the dialog. Resetting the index and the
                // stream positions lets each pass start again from page one.
                doc.EndPrint += (s, e) =>
                                    {
                                        this.currentPageIndex = 0;
                                        this.streams.ForEach(st => st.Position = 0);
                                    };
                previewDialog.Document = doc;
                previewDialog.ShowDialog();
            }
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws the current page's metafile scaled to the full page bounds, then advances the
            // index. With three streams, indexes 0, 1 and 2 are printed, and HasMorePages becomes
            // false after the third.
            using (var metafile = new Metafile(this.streams[this.currentPageIndex++]))
            {
                e.Graphics.DrawImage(metafile, e.PageBounds);
            }
            e.HasMorePages = this.currentPageIndex < this.streams.Count;
        }

        private static void printCore(EditScript script, string header, bool doQuickPrint)
        {
            if (script == null) { throw new ArgumentNullException("script"); }
            using (var printer = new Printer(script, header))
            {
                // export has to run before print or preview, because the PrintPage handler indexes
                // the streams it fills.
                printer.export();
                printer.print(doQuickPrint);
            }
        }

        private static void previewCore(EditScript script, string header)
        {
            if (script == null) { throw new ArgumentNullException("script"); }
            using (var printer = new Printer(script, header))
            {
                printer.export();
                printer.preview();
            }
        }

        /// <summary>
        /// Disposes the report and closes every page stream; the shared preview dialog is not
        /// disposed here.
        /// </summary>
        public void Dispose()
        {
            if (this.report != null) { this.report.Dispose(); }
            this.streams.ForEach(s => s.Close());
        }
    }
}

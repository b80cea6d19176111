/*
 * Checks the comparer's printed report and its print commands. The printer and the report rows are
 * internal types of the ToolMediator assembly and are reached by reflection. Both are given the
 * common resource service from a component framework set up once for the class. Pages draws each
 * page of a print job into an 850 by 1100 bitmap, and Ink tests a band of pixel rows for dark
 * pixels, so the layout is checked without a printer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using ProjectComparerTool;
using Syritia.Components;
using Syritia.ProjectCompare;
using Xunit;

namespace Syritia.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Finds members whatever their access and whether static or not, as the printer and row
        /// types need.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static readonly Assembly Library = typeof(ToolMediator).Assembly;

        /// <summary>
        /// Built once and shared by every test; Pages also puts it into the printer's static
        /// Resources property.
        /// </summary>
        private static readonly ICommonResourceService2 Resources = new SyritiaComponentFramework(ComparerSession.ProgramConfiguration).GetService<ICommonResourceService2>();

        /// <summary>
        /// 60 rows: 49 fit on the first US Letter page below the header and the caption, 11 go to
        /// the second. Pages are drawn at 100 pixels an inch; a row is 20 pixels high from 95, an
        /// entry's text starts left of 55, its child's right of it.
        /// </summary>
        [Fact]
        public void PrintJobRendersEveryPageWithHeaderCaptionAndRows()
        {
            // Each of the 30 entries has one detail child, which makes 60 rows.
            var script = new EditScript();
            for (int i = 0; i < 30; i++)
            {
                script.Add(Entry("Entry " + i, Entry("Detail " + i)));
            }

            var pages = Pages(script, "Compared project 'a' to 'b'.");

            Assert.Equal(2, pages.Count);
            // The bands 25 to 45 and 65 to 80 hold the header and the caption.
            Assert.All(pages, page => Assert.True(Ink(page, 25, 45) && Ink(page, 65, 80), "Header and caption on every page."));
            // Row n begins at 95 + 20 × (n - 1), so row 1 begins at 95 and row 49 at 1055.
            Assert.True(Ink(pages[0], 95, 110, 55) && Ink(pages[0], 1055, 1070), "First and 49th row on page 1.");
            Assert.False(Ink(pages[0], 115, 130, 55), "A detail row is indented further than its entry.");
            // Page 2 holds rows 50 to 60. Its 11th row begins at 95 + 10 × 20 = 295, and nothing
            // is drawn from 315 down.
            Assert.True(Ink(pages[1], 295, 310));
            Assert.False(Ink(pages[1], 315, 1100));
        }

        [Fact]
        public void PrintCommandsAreInvisibleUntilACompare()
        {
            var commands = new[] { "File.Print", "File.PrintQuick", "File.PrintPreview" };
            using (var session = new ComparerSession())
            {
                var manager = session.Framework.GetService<ISyritiaCommandManager>();
                // Before any compare, all three commands are invisible; after one, they are
                // enabled.
                Assert.All(commands, c => Assert.Equal(CommandStates.Invisible, ComparerSession.Ui(() => manager.QueryState(c, null, null))));

                session.Compare(Path.Combine(ComparerSession.Projects, "ref/Plant.plcproj"), Path.Combine(ComparerSession.Projects, "new/Plant2.plcproj"));

                Assert.All(commands, c => Assert.Equal(CommandStates.Enabled, ComparerSession.Ui(() => manager.QueryState(c, null, null))));
            }
        }

        [Fact]
        public void ReportRowsIndentByDepthAndCollapseRepeatedChildlessSiblings()
        {
            var script = new EditScript();
            // Under A, B appears three times without children, once not next to the other two.
            script.Add(Entry("A", Entry("B"), Entry("B"), Entry("C"), Entry("B")));
            script.Add(Entry("D"));
            script.Add(Entry("B"));
            script.Add(Entry("D"));
            script.Add(Entry("E", Entry("F")));
            script.Add(Entry("E", Entry("F")));

            var rows = ((IEnumerable)Activator.CreateInstance(Library.GetType("ProjectComparerTool.Reporting.DiffReportData"), script, "Head", Resources)).Cast<object>().ToList();

            // Depth is the number of leading tabs divided by six. Repeated childless siblings
            // merge into one row, at the first occurrence, with a count, even when they are not
            // adjacent (B under A, and D at the top). E has a child, so both E rows and their F
            // rows are kept.
            Assert.Equal(
                new[] { "1A", "2B (3 times)", "2C", "1D (2 times)", "1B", "1E", "2F", "1E", "2F" },
                rows.Select(r => (string)Property(r, "Description")).Select(d => (d.Length - d.TrimStart('\t').Length) / 6 + d.TrimStart('\t')));
            Assert.All(rows, r => Assert.Equal("Head", Property(r, "Header")));
        }

        private static EditScript Entry(string description, params EditScript[] entries)
        {
            // EditScript holds its child entries as a list, so AddRange puts them under the new
            // entry.
            var script = new EditScript { Description = description };
            script.AddRange(entries);
            return script;
        }

        private static object Property(object target, string name)
        {
            return target.GetType().GetProperty(name).GetValue(target, null);
        }

        /// <summary>
        /// The pages of a print job as its PrintPage handler draws them. The printer's members are
        /// reached by reflection: its public calls end in a print dialog or a printer.
        /// </summary>
        private static List<Bitmap> Pages(EditScript script, string header)
        {
            var type = Library.GetType("ProjectComparerTool.Reporting.Printer");
            type.GetProperty("Resources", Members).SetValue(null, Resources, null);
            var pages = new List<Bitmap>();
            // The constructor is non-public and takes the script and the header text.
            using (var printer = (IDisposable)Activator.CreateInstance(type, Members, null, new object[] { script, header }, null))
            {
                // export is called once, before any page is drawn.
                type.GetMethod("export", Members).Invoke(printer, null);
                PrintPageEventArgs args;
                do
                {
                    var page = new Bitmap(850, 1100);
                    using (var graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        // Margins of 25 pixels leave an 800 by 1050 area, and no page settings are
                        // passed.
                        args = new PrintPageEventArgs(graphics, new Rectangle(25, 25, 800, 1050), new Rectangle(0, 0, 850, 1100), null);
                        // The handler gets a null sender and sets HasMorePages while another page
                        // follows; each page is drawn on a fresh white bitmap.
                        type.GetMethod("printDoc_PrintPage", Members).Invoke(printer, new object[] { null, args });
                    }

                    pages.Add(page);
                }
                while (args.HasMorePages);
            }

            return pages;
        }

        /// <summary>
        /// Scans pixel rows top to bottom - 1 and columns 0 to right - 1. A pixel counts as ink
        /// when its brightness is below 0.5.
        /// </summary>
        private static bool Ink(Bitmap page, int top, int bottom, int right = 850)
        {
            return Enumerable.Range(top, bottom - top).Any(y => Enumerable.Range(0, right).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5f));
        }
    }
}

/*
 * Drives the ProjectComparer application through ComparerSession. It covers the start-up layout,
 * comparing the projects under ComparerSession.Projects, and the boxes shown for identical or
 * changed projects. It also covers the about box, the UI culture read from ini files, and the
 * dialog shown for a component error. UI state is read through ComparerSession.Ui, and modal boxes
 * are read and answered through ComparerSession.AnswerDialog with the button to press. Commands
 * that open a modal box are posted with BeginInvoke, so the posting call returns before the box
 * opens.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ProjectComparer;
using Syritia.Components;
using Xunit;

namespace Syritia.Tests
{
    public class ProjectComparerTests
    {
        private static string Project(string name)
        {
            // Resolves a project relative to the shared projects folder; the test that edits files
            // uses a copy instead.
            return Path.Combine(ComparerSession.Projects, name);
        }

        [Fact]
        public void StartShowsMenuDifferencesWindowAndStatusBarAndClosingTerminates()
        {
            var session = new ComparerSession();
            var menus = ComparerSession.Ui(() => session.MainForm.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToList());
            // The main menu has these six top-level items, in this order.
            Assert.Equal(new[] { "File", "Edit", "View", "ProjectComparer", "Window", "Help" }, menus);
            Assert.Equal("Differences", ComparerSession.Ui(() => session.UIFramework.ControlBarFrameDictionary["DifferencesWindow"].Caption));
            Assert.True(ComparerSession.Ui(() => session.MainForm.Controls.OfType<StatusStrip>().Single().Visible));

            session.Dispose();
            // Disposing the session ends the application, after which Terminated is true.
            Assert.True(session.Terminated);
        }

        [Fact]
        public void CompareShowsDifferencesTitleAndStatus()
        {
            using (var session = new ComparerSession())
            {
                // The reference project is passed first and the new one second.
                session.Compare(Project("ref/Plant.plcproj"), Project("new/Plant2.plcproj"));

                var root = ComparerSession.Ui(() => session.Mediator.RootScript);
                Assert.Equal(
                    new[]
                    {
                        "Updating Code worksheet 'Main'",
                        "Updating Code worksheet 'Valve'",
                        "Updating Code worksheet 'Lamp'",
                        "Renaming Project from 'Plant' to 'Plant2'",
                        "Renaming Code worksheet from 'Pump' to 'PumpLogic'",
                        "Deleting Program organization unit 'Old'",
                        "Inserting Function block 'New' to Folder 'Logical Elements'",
                        "Inserting Folder 'Hardware' to Project 'Plant2'",
                        "SDIO changes",
                    },
                    root.Entries.Select(e => e.Description));
                Assert.Equal(
                    new[] { "SDIO module 2 changed", "Channel 4: filter time 3 ms -> 5 ms", "SDIO module 5 inserted" },
                    root.Entries.Last().Descendants().Skip(1).Select(e => e.Description));
                Assert.Equal(root, session.DifferencesWindow.Differences);
                // The title names the new project before the reference one, and so does the status
                // text, although Compare received the reference first.
                Assert.StartsWith("Plant2 <---> Plant", ComparerSession.Ui(() => session.MainForm.Text));
                Assert.Equal(
                    string.Format("Compared project '{0}' to '{1}'.", Project("new/Plant2.plcproj"), Project("ref/Plant.plcproj")),
                    ComparerSession.Ui(() => session.UIFramework.StatusText));
            }
        }

        [Fact]
        public void IdenticalProjectsOfTheSameNameShowTheIdenticalBox()
        {
            using (var session = new ComparerSession())
            {
                // Both projects are named Plant and compare as identical, so a box says so and no
                // differences are listed.
                ComparerSession.Ui(() => session.Mediator.CompareSolutions(Project("ref/Plant.plcproj"), Project("same/Plant.plcproj")));

                Assert.StartsWith("Projects are identical|Projects are identical", ComparerSession.AnswerDialog("OK"));
                Assert.Empty(session.Differences);
            }
        }

        [Fact]
        public void MissingOrOtherFilesAreIgnored()
        {
            using (var session = new ComparerSession())
            {
                // A .txc file is refused as either side, and so is a reference project that does
                // not exist.
                var other = Path.Combine(ComparerSession.Projects, "new/Plant2/Hardware/AdditionalCompareResults.txc");
                ComparerSession.Ui(() => session.Mediator.CompareSolutions(Project("ref/Missing.plcproj"), Project("new/Plant2.plcproj")));
                ComparerSession.Ui(() => session.Mediator.CompareSolutions(other, Project("new/Plant2.plcproj")));
                ComparerSession.Ui(() => session.Mediator.CompareSolutions(Project("ref/Plant.plcproj"), other));
                // DoEvents handles the messages queued so far, so any work the three calls posted
                // has run before the checks.
                Application.DoEvents();

                Assert.Null(ComparerSession.Ui(() => session.Mediator.RootScript));
                Assert.Empty(ComparerSession.Ui(() => session.UIFramework.StatusText));
            }
        }

        [Fact]
        public void ChangedProjectFileAsksToCompareAgain()
        {
            // Uses a copy of the projects because this test edits a worksheet of the new project.
            var projects = ComparerSession.CopyProjects();
            using (var session = new ComparerSession())
            {
                session.Compare(Path.Combine(projects, "ref/Plant.plcproj"), Path.Combine(projects, "new/Plant2.plcproj"));
                var worksheet = Path.Combine(projects, "new/Plant2/Logical Elements/Pump.pou/Pump.var");

                // Appending one space changes the file and raises a prompt to compare again;
                // answering No leaves the old result.
                File.AppendAllText(worksheet, " ");
                var prompt = ComparerSession.AnswerDialog("No");
                Assert.Contains("Do you want to restart comparison?", prompt);
                Assert.Contains("Compare again?", prompt);

                File.AppendAllText(worksheet, " ");
                // Answering Yes to the second change starts a new comparison, which then reports
                // the changed variable worksheet.
                ComparerSession.AnswerDialog("Yes");
                ComparerSession.WaitFor(() => session.Differences.Contains("Updating Variable worksheet 'Pump'"));

                // A change whose prompt is queued when a new comparison replaces the watcher asks nothing.
                ComparerSession.Ui(() =>
                {
                    // watcher and promptBlocked are private, so they are read by reflection. The
                    // wait ends once the change has been seen and its prompt is held back, with
                    // promptBlocked at 1, and only then does the new comparison replace the
                    // watcher.
                    var watcher = session.Mediator.GetType().GetField("watcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.Mediator);
                    File.AppendAllText(worksheet, " ");
                    ComparerSession.WaitFor(() => (int)watcher.GetType().GetField("promptBlocked", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(watcher) == 1);
                    session.Mediator.CompareSolutions(Path.Combine(projects, "ref/Plant.plcproj"), Path.Combine(projects, "new/Plant2.plcproj"));
                });
                // Nor does a change of the additional compare results.
                File.AppendAllText(Path.Combine(projects, "new/Plant2/Hardware/AdditionalCompareResults.txc"), " ");
                // Two seconds give either change time to show a prompt before the check for modal
                // forms.
                Thread.Sleep(2000);
                Assert.False(ComparerSession.Ui(() => Application.OpenForms.OfType<Form>().Any(f => f.Modal)), "A prompt of the replaced watcher or of the compare results.");
            }
        }

        [Fact]
        public void HelpInfoShowsTheSettingsTexts()
        {
            using (var session = new ComparerSession())
            {
                ComparerSession.Ui(() => session.MainForm.BeginInvoke(new Action(() => session.Framework.GetService<ISyritiaCommandManager>().Execute("Help.Info", null, null))));

                var about = ComparerSession.AnswerDialog("OK");
                Assert.Contains("Copyright (c) the authors of ProjectComparer", about);
                Assert.Contains("See README.md", about);
            }
        }

        [Theory]
        [InlineData("049", "de-DE")]
        [InlineData("001", "en-US")]
        [InlineData("044", null)]
        public void UICultureComesFromTheIniFiles(string language, string culture)
        {
            // Each case gets a fresh folder under the temp path as ALLUSERSPROFILE, so only its
            // own UISettings.ini is read.
            var allUsers = Path.Combine(Path.GetTempPath(), "allusers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(allUsers, "Vendor", "Comparer"));
            File.WriteAllText(Path.Combine(allUsers, "Vendor", "Comparer", "UISettings.ini"), "[ProjectComparer]\nLanguage=" + language + "\n");
            var ini = Path.Combine(Application.StartupPath, "ProjectComparer.ini");
            // ProjectComparer.ini beside the application gives the settings folder relative to
            // ALLUSERSPROFILE; together the two files lead to UISettings.ini and its Language
            // value.
            File.WriteAllText(ini, "[ApplicationData]\nPath=Vendor\\Comparer\n");
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", allUsers);
            try
            {
                // ReadUICultureFromIniFile is private and static; it returns a CultureInfo, or
                // null.
                var read = typeof(UnexpectedExceptionHandling).Assembly.GetType("ProjectComparer.Program")
                    .GetMethod("ReadUICultureFromIniFile", BindingFlags.NonPublic | BindingFlags.Static);
                var result = (CultureInfo)read.Invoke(null, null);
                // Language 049 gives de-DE, 001 gives en-US, and 044 gives no culture.
                Assert.Equal(culture, result == null ? null : result.Name);
            }
            finally
            {
                // The ini file beside the application is removed even when the assert fails.
                File.Delete(ini);
            }
        }

        [Fact]
        public void ComponentErrorReachesTheDialog()
        {
            using (var session = new ComparerSession())
            {
                // The handler is announced to the framework first, so that an error inside
                // Framework.Run reaches its dialog.
                ComparerSession.Ui(() => new UnexpectedExceptionHandling().AnnounceComponentFramework(session.Framework));
                ComparerSession.Ui(() => session.MainForm.BeginInvoke(new Action(() => session.Framework.Run(() => { throw new InvalidOperationException("broken"); }, "Command failed."))));

                // The dialog asks whether to shut down and shows the text passed to Run together
                // with the exception message; it is answered No.
                var dialog = ComparerSession.AnswerDialog("No");
                Assert.Contains("Shutdown?", dialog);
                Assert.Contains("Command failed.", dialog);
                Assert.Contains("broken", dialog);
            }
        }
    }
}

/*
 * Drives the comparer's main window and framework from xUnit tests through one background STA
 * thread that owns a hidden form and runs a message loop, and the Ui helpers marshal work onto it.
 * Each session's constructor clears two static fields by reflection, builds the main form and the
 * framework from the config file beside the test assembly, and shows the form. Dispose closes that
 * form. Tests call Compare, which starts a compare and polls until the status text changes, then
 * read Differences or use AnswerDialog, which polls through WaitFor. Parallel tests are disabled
 * for the assembly because sessions share those statics and the single UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ProjectComparerTool;
using Syritia.Components;
using Syritia.ProjectCompare;
using Syritia.StandardUI;
using Syritia.UIFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syritia.Tests
{
    /// <summary>
    /// The comparer program as Program.Main joins it: a main window and the framework with the
    /// program's configuration, created on one UI thread that runs a message loop for all tests.
    /// </summary>
    internal sealed class ComparerSession : IDisposable
    {
        /// <summary>
        /// Built once, when the class is first used. Its handle belongs to the UI thread, so Invoke
        /// on it runs delegates there. It is never shown.
        /// </summary>
        private static readonly Form uiThread = StartUiThread();

        public ComparerSession()
        {
            // The whole setup runs on the UI thread, so the forms it creates are served by that
            // thread's message loop.
            Ui(() =>
            {
                // The main window and the compare result are static: one a program.
                typeof(StandardUIFramework).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                // Clearing these statics means each session starts without the values the previous
                // session left in them.
                typeof(ToolMediator).GetField("rootScript", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                this.MainForm = StandardUIFramework.GetMainForm();
                this.Framework = new SyritiaComponentFramework(ProgramConfiguration);
                // The handler is attached before Init, so a Terminated event raised during Init is
                // also recorded.
                this.Framework.Terminated += (s, e) => this.Terminated = true;
                this.Framework.Init();
                this.MainForm.Show();
            });
        }

        public static string Folder
        {
            // The folder of the built test assembly. The config file and the data folders are
            // found relative to it.
            get { return Path.GetDirectoryName(typeof(ComparerSession).Assembly.Location); }
        }

        /// <summary>
        /// The sample project pairs under tests/data.
        /// </summary>
        public static string Projects
        {
            get { return Path.Combine(Folder, "data", "projects"); }
        }

        public static XmlElement ProgramConfiguration
        {
            get
            {
                var document = new XmlDocument();
                // The file is read again on every get, so each call returns an element of a new
                // document. The indexer gives the first child element named syritia.
                document.Load(Path.Combine(Folder, "ProjectComparer.exe.config"));
                return document.DocumentElement["syritia"];
            }
        }

        public Form MainForm { get; private set; }

        public SyritiaComponentFramework Framework { get; private set; }

        public bool Terminated { get; private set; }

        public IUIFramework2 UIFramework
        {
            get { return this.Framework.GetService<IUIFramework2>(); }
        }

        public ToolMediator Mediator
        {
            // The cast needs the registered IProjectComparerService to be the ToolMediator. Any
            // other object throws InvalidCastException.
            get { return (ToolMediator)this.Framework.GetService<IProjectComparerService>(); }
        }

        public IDifferenceView DifferencesWindow
        {
            get { return (IDifferenceView)this.UIFramework.ControlBarFrameDictionary["DifferencesWindow"].Control; }
        }

        /// <summary>
        /// The texts of the differences window, indented by depth.
        /// </summary>
        public List<string> Differences
        {
            get
            {
                // Skip(1) drops the first descendant listed. Depth counts parent links from the
                // root, so an entry at depth 1 gets no indent and one at depth 3 gets two spaces.
                // No result gives an empty list.
                return Ui(() => this.DifferencesWindow.Differences == null
                    ? new List<string>()
                    : this.DifferencesWindow.Differences.Descendants().Skip(1).Select(e => new string(' ', Depth(e) - 1) + e.Description).ToList());
            }
        }

        /// <summary>
        /// A copy of a sample project pair folder under tests/data, so a test may change it.
        /// </summary>
        public static string CopyProjects()
        {
            return HostProcess.CopyData("projects");
        }

        public static void Ui(Action action)
        {
            // Invoke blocks the test thread until the action has run on the UI thread, and it
            // rethrows any exception raised there.
            uiThread.Invoke(action);
        }

        public static T Ui<T>(Func<T> function)
        {
            // Invoke returns object, so the result is cast back to T.
            return (T)uiThread.Invoke(function);
        }

        /// <summary>
        /// Compares as the command line does and waits until the compare has been published.
        /// </summary>
        public void Compare(string project, string compareTo, Func<bool> done = null)
        {
            // This is the baseline: by default the wait ends at the first change of the status
            // text. A compare that leaves the same text times out unless done is given.
            var status = Ui(() => this.UIFramework.StatusText);
            Ui(() => this.Mediator.CompareSolutions(project, compareTo));
            // The condition runs on the test thread and reads the status through Ui, so the UI
            // thread's loop keeps processing the compare while this waits.
            WaitFor(done ?? (() => Ui(() => this.UIFramework.StatusText) != status));
        }

        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            // Polls every 50 ms, so the default 20 seconds allows about 400 checks.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The condition is checked before the deadline, so a condition that turns true on
                // the last poll still passes. Otherwise the test fails with "Timed out.".
                Assert.True(DateTime.Now < end, "Timed out.");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for a dialog, returns its caption and text and closes it with the button of the
        /// text given.
        /// </summary>
        public static string AnswerDialog(string button, int seconds = 20)
        {
            string text = null;
            // The lambda returns null until a modal form is open, so WaitFor keeps polling. The
            // first non-null result ends the wait and stays in text.
            WaitFor(() => (text = Ui(() =>
            {
                var dialog = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                {
                    return null;
                }

                // If the dialog's type has a private field msgbox_text, its value is the text.
                // Otherwise the texts of all nested controls, depth first, are joined with "|".
                // For example, caption "Error" with field text "Failed" gives "Error|Failed".
                var message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                var result = dialog.Text + "|" + (message != null ? message.GetValue(dialog) : string.Join("|", Controls(dialog).Select(c => c.Text)));
                var control = Controls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == button);
                if (control != null)
                {
                    control.PerformClick();
                }
                else
                {
                    // When no button carries that text, the text is parsed as a DialogResult name
                    // such as "Cancel" and set directly, which closes a modal form. A name that is
                    // not a member throws ArgumentException, which Invoke rethrows.
                    dialog.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), button);
                }

                return result;
            })) != null, seconds);
            return text;
        }

        public void Dispose()
        {
            Ui(() => this.MainForm.Close());
        }

        private static IEnumerable<Control> Controls(Control control)
        {
            // Preorder: each control comes first, followed by all of its descendants.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static int Depth(EditScript script)
        {
            // The root has depth 0, and each parent link adds one.
            return script.Parent == null ? 0 : Depth(script.Parent) + 1;
        }

        private static Form StartUiThread()
        {
            Form form = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                form = new Form();
                // CreateControl and reading Handle make the window handle exist on this thread,
                // and Invoke needs a handle. The ready signal comes only after that, so no caller
                // invokes too early.
                form.CreateControl();
                var handle = form.Handle;
                ready.Set();
                // Application.Run without a form runs the message loop for the rest of the
                // thread's life.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread lets the test process exit without stopping this loop.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return form;
        }
    }
}

/*
 * Drives the shared main window from configuration. Initialize creates the static MainForm if
 * needed, reads the editor configurations and puts a frame for each configured control bar into
 * the left panel. Menus wait until the component framework reports startup complete. Editors from
 * OpenEditor are tracked at once, but appear only after their frame's EndInit puts them in shown,
 * and Arrange rebuilds the right panel from shown as tab pages or equal rows. The marquee, status
 * and ISynchronizeInvoke members all forward to the one form, so it must exist before they are
 * used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syritia.Components;
using Syritia.Documents;
using Syritia.ProjectCompare;
using Syritia.UIFramework;

namespace Syritia.StandardUI
{
    /// <summary>
    /// The UI framework component behind the main window. Program.Main gets the window through
    /// GetMainForm before the framework creates this component from its configuration.
    /// </summary>
    public class StandardUIFramework : SyritiaComponent, IUIFramework2, IMarqueeService, ISynchronizeInvoke
    {
        /// <summary>
        /// Static, so every instance and the nested WaitCursor share one form; GetMainForm creates
        /// it on first call.
        /// </summary>
        private static MainForm mainForm;

        /// <summary>
        /// Keyed by the configured Name; Dictionary.Add throws if two control bars share a name.
        /// </summary>
        private readonly Dictionary<string, IFrameworkWindow2> controlBars = new Dictionary<string, IFrameworkWindow2>();

        /// <summary>
        /// Every open editor frame, whether or not it is displayed yet.
        /// </summary>
        private readonly List<Frame> editors = new List<Frame>();

        /// <summary>
        /// The editors whose EndInit has run, in display order; Arrange lays out only this list.
        /// </summary>
        private readonly List<Frame> shown = new List<Frame>();

        /// <summary>
        /// Filled by Initialize, so OpenEditor needs Initialize to have run first.
        /// </summary>
        private List<WindowConfiguration> editorWindows;

        private string solutionName;

        private bool tabbed = true;

        public event CancelEventHandler ApplicationClosing;

        public static Form GetMainForm()
        {
            return mainForm ?? (mainForm = new MainForm());
        }

        public override void Initialize()
        {
            GetMainForm();
            this.editorWindows = this.ReadWindows("StandardUI.Editors").ToList();
            foreach (var window in this.ReadWindows("StandardUI.ControlBars"))
            {
                // Control-bar frames have no document type and no document.
                var frame = new Frame(this.CreateControl(window), this.ComponentFramework.Localize(window.Caption), null, null);
                this.controlBars.Add(window.Name, frame);
                mainForm.Split.Panel1.Controls.Add(frame);
            }

            mainForm.Split.Panel2.Controls.Add(mainForm.EditorTabs);
            mainForm.FormClosing += this.mainForm_FormClosing;
            // Once the form is closed, the whole component framework is terminated.
            mainForm.FormClosed += (sender, e) => ((SyritiaComponentFramework)this.ComponentFramework).Terminate();
            // Menus are built later because they need the commands of every component.
            this.ComponentFramework.StartupCompleted += this.ComponentFramework_StartupCompleted;
        }

        public override IEnumerable Commands
        {
            get
            {
                // Each command is enabled only in the layout it switches away from and invisible
                // otherwise. Since menu items show only when Enabled, exactly one of the two
                // appears.
                yield return new GlobalSyritiaCommand("Window.UnTabbed", () => this.Tabbed = false, () => this.tabbed ? CommandStates.Enabled : CommandStates.Invisible);
                yield return new GlobalSyritiaCommand("Window.Tabbed", () => this.Tabbed = true, () => this.tabbed ? CommandStates.Invisible : CommandStates.Enabled);
            }
        }

        public IDictionary<string, IFrameworkWindow2> ControlBarFrameDictionary
        {
            get { return this.controlBars; }
        }

        public IEnumerable<IEditorFrame2> Editors
        {
            // A snapshot, so a caller may pass it to CloseEditors, which removes from the live
            // list.
            get { return this.editors.ToArray(); }
        }

        public IFrameworkWindow2 FocusedFrameworkWindow
        {
            // Only editors are searched, not control bars; null when the focus lies elsewhere.
            get { return this.editors.FirstOrDefault(frame => frame.ContainsFocus); }
        }

        public string SolutionName
        {
            get
            {
                return this.solutionName;
            }

            set
            {
                this.solutionName = value;
                // "Plant" shows as "Plant - " plus the product name; null or empty shows the
                // product name alone.
                mainForm.Text = string.IsNullOrEmpty(value) ? Application.ProductName : value + " - " + Application.ProductName;
            }
        }

        public string StatusText
        {
            get { return mainForm.Status.Text; }
            set { mainForm.Status.Text = value; }
        }

        public IWin32Window UIParent
        {
            get { return mainForm; }
        }

        public bool InvokeRequired
        {
            get { return mainForm.InvokeRequired; }
        }

        /// <summary>
        /// Tabbed shows each shown editor on a tab page; untabbed shows them all, one below the
        /// other.
        /// </summary>
        private bool Tabbed
        {
            set
            {
                this.tabbed = value;
                this.Arrange();
            }
        }

        public IEditorFrame2 OpenEditor(string documentType)
        {
            return this.OpenEditor(documentType, null);
        }

        /// <summary>
        /// A frame with a document runs the IEditorInitializer components on it.
        /// </summary>
        public IEditorFrame2 OpenEditor(string documentType, Uri document)
        {
            // The first configuration with this document type wins; an unconfigured type throws.
            var window = this.editorWindows.FirstOrDefault(w => w.DocumentType == documentType);
            if (window == null)
            {
                throw new InvalidOperationException("No editor is registered for the document type '" + documentType + "'.");
            }

            var editorDocument = document == null ? null : this.GetService<IDocumentHandler>().OpenDocument(documentType, document, false);
            // The caption falls back to the document type when the configuration has none, and is
            // localized either way.
            var frame = new Frame(this.CreateControl(window), this.ComponentFramework.Localize(window.Caption ?? documentType), documentType, editorDocument);
            frame.Initialized += (sender, e) =>
            {
                // The check keeps a second EndInit from adding the frame twice.
                if (!this.shown.Contains(frame))
                {
                    this.shown.Add(frame);
                    this.Arrange();
                }
            };
            this.editors.Add(frame);
            if (editorDocument != null)
            {
                // Initializers run only for frames with a document, before the frame is shown, so
                // they can add services to it.
                foreach (var initializer in this.ComponentFramework.Components.OfType<IEditorInitializer>())
                {
                    initializer.Initialize(frame);
                }
            }

            return frame;
        }

        public void CloseEditors(IEnumerable<IEditorFrame2> editors)
        {
            // Frames are copied first because the loop removes from editors. Frames that are not
            // Frame instances are skipped, and a vetoed frame stays open while the rest go on.
            foreach (var frame in editors.OfType<Frame>().ToList())
            {
                if (frame.QueryClose())
                {
                    this.editors.Remove(frame);
                    // A frame never shown is disposed without a relayout; Dispose raises its
                    // Closed event.
                    bool wasShown = this.shown.Remove(frame);
                    frame.Dispose();
                    if (wasShown)
                    {
                        this.Arrange();
                    }
                }
            }
        }

        public IDisposable DisplayWaitCursor()
        {
            return new WaitCursor();
        }

        public void Begin()
        {
            // Begin and End are not counted: one End hides the bar after any number of Begins.
            mainForm.Marquee.Visible = true;
        }

        public void End()
        {
            mainForm.Marquee.Visible = false;
        }

        public void SetMessage(string message)
        {
            mainForm.MarqueeText.Text = message;
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return mainForm.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return mainForm.EndInvoke(result);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return mainForm.Invoke(method, args);
        }

        private IEnumerable<WindowConfiguration> ReadWindows(string key)
        {
            return this.GetService<ISyritiaConfigurationService>().ReadConfigurationList(key).Cast<WindowConfiguration>();
        }

        private Control CreateControl(WindowConfiguration window)
        {
            // Type.GetType with true throws on an unknown type name, and the cast throws if the
            // created object is not a Control.
            return (Control)Activator.CreateInstance(Type.GetType(window.Type, true));
        }

        private void Arrange()
        {
            // Frames are detached first, because disposing a tab page or table panel disposes its
            // child controls too.
            this.shown.ForEach(f => f.Parent = null);
            while (mainForm.EditorTabs.TabPages.Count > 0)
            {
                // Disposing a page removes it from the collection, so the loop keeps taking index
                // 0 until none is left.
                mainForm.EditorTabs.TabPages[0].Dispose();
            }

            mainForm.Split.Panel2.Controls.OfType<TableLayoutPanel>().ToList().ForEach(t => t.Dispose());
            // Clear also removes EditorTabs, which only the tabbed branch adds back.
            mainForm.Split.Panel2.Controls.Clear();
            if (this.tabbed)
            {
                mainForm.Split.Panel2.Controls.Add(mainForm.EditorTabs);
                foreach (var frame in this.shown)
                {
                    var page = new TabPage(frame.Caption);
                    page.Controls.Add(frame);
                    mainForm.EditorTabs.TabPages.Add(page);
                    // Each page is selected in turn, so the last shown frame ends up selected.
                    mainForm.EditorTabs.SelectedTab = page;
                }
            }
            else
            {
                var tiles = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
                foreach (var frame in this.shown)
                {
                    // Every row gets an equal share: with three frames each row gets 33.3 percent.
                    // With no frames the panel stays empty.
                    tiles.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / this.shown.Count));
                    tiles.Controls.Add(frame);
                }

                mainForm.Split.Panel2.Controls.Add(tiles);
            }
        }

        /// <summary>
        /// Builds the menu from the commands once every component exists: "Group.Name" goes to
        /// the menu "Group", captioned with the resource text of the name (or the words of the
        /// name without its group); other menus stand
        /// between View and Window.
        /// </summary>
        private void ComponentFramework_StartupCompleted(object sender, EventArgs e)
        {
            var commandManager = this.GetService<ISyritiaCommandManager>();
            // Groups not in this list map to the index of the empty string, 3, so "Compare" sorts
            // between View (2) and Window (4). OrderBy is stable, so such groups keep their
            // first-seen order.
            var order = new[] { "File", "Edit", "View", string.Empty, "Window", "Help" };
            foreach (var group in commandManager.Commands.GroupBy(c => c.Name.Split('.')[0])
                .OrderBy(g => Array.IndexOf(order, Array.IndexOf(order, g.Key) < 0 ? string.Empty : g.Key)))
            {
                var menu = new ToolStripMenuItem(this.ComponentFramework.Localize(group.Key));
                foreach (var command in group)
                {
                    var name = command.Name;
                    var caption = this.ComponentFramework.Localize(name);
                    // Localize returning the name unchanged means no resource text.
                    // "Window.UnTabbed" then becomes "Un Tabbed"; a name without a dot keeps its
                    // whole name, since IndexOf gives -1.
                    if (caption == name)
                    {
                        caption = Regex.Replace(name.Substring(name.IndexOf('.') + 1), "(?<=[a-z])(?=[A-Z])", " ");
                    }

                    var item = new ToolStripMenuItem(caption) { Tag = name };
                    // Selection is read at click time, and the command runs through the
                    // framework's Run with a failure message.
                    item.Click += (s, args) => ((SyritiaComponentFramework)this.ComponentFramework).Run(() => commandManager.Execute(name, null, this.Selection), "Command '" + name + "' failed.");
                    menu.DropDownItems.Add(item);
                }

                menu.DropDownOpening += (s, args) =>
                {
                    // Rechecked on each opening; every state other than Enabled hides the item.
                    foreach (ToolStripMenuItem item in menu.DropDownItems)
                    {
                        item.Visible = commandManager.QueryState((string)item.Tag, null, this.Selection) == CommandStates.Enabled;
                    }
                };
                mainForm.Menu.Items.Add(menu);
            }
        }

        /// <summary>
        /// The command parameter: the selected difference of the window that has the focus.
        /// </summary>
        private object Selection
        {
            get
            {
                Control control = mainForm;
                // Follows the ActiveControl chain down to the innermost focused control.
                while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                {
                    control = ((ContainerControl)control).ActiveControl;
                }

                // Then walks up to the nearest frame whose control is an IDifferenceView; if none
                // encloses the focus, the result is null.
                while (control != null && !(control is Frame && ((Frame)control).Control is IDifferenceView))
                {
                    control = control.Parent;
                }

                return control == null ? null : ((IDifferenceView)((Frame)control).Control).SelectedDifference;
            }
        }

        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form's current Cancel is passed in, so handlers see an earlier cancellation and
            // their answer is written back.
            var args = new CancelEventArgs(e.Cancel);
            this.ApplicationClosing?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private class WaitCursor : IDisposable
        {
            public WaitCursor()
            {
                // UseWaitCursor covers the form's controls, while Cursor.Current changes the
                // cursor at once; Dispose sets both back to the default.
                mainForm.UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }

            public void Dispose()
            {
                mainForm.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

/*
 * Builds the bare main window: a menu strip, a split container and a status strip. The status
 * strip holds a status text, a marquee message and a hidden marquee progress bar. Each part is
 * exposed as a property that StandardUIFramework fills and drives; EditorTabs is created here but
 * placed by that class.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Syritia.StandardUI
{
    /// <summary>
    /// The main window: menu, control bars on the left, editors on the right, status bar.
    /// </summary>
    internal class MainForm : Form
    {
        public MainForm()
        {
            this.Text = Application.ProductName;
            this.Size = new Size(1200, 800);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Split.Dock = DockStyle.Fill;
            this.Marquee.Style = ProgressBarStyle.Marquee;
            this.Marquee.Visible = false;
            // Spring makes the status text take all free width, pushing the marquee text and bar
            // to the right end.
            this.Status.Spring = true;
            this.Status.TextAlign = ContentAlignment.MiddleLeft;
            this.StatusBar.Items.AddRange(new ToolStripItem[] { this.Status, this.MarqueeText, this.Marquee });
            // Split is added first so it is docked last, filling the space left between the menu
            // and the status strip.
            this.Controls.Add(this.Split);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.Menu);
            this.MainMenuStrip = this.Menu;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Set on load rather than in the constructor, so the left panel gets a third of the
            // width the form actually has; a client width of 1200 gives 400.
            this.Split.SplitterDistance = this.ClientSize.Width / 3;
        }

        /// <summary>
        /// Declared with new, so it hides Form.Menu.
        /// </summary>
        public new MenuStrip Menu { get; } = new MenuStrip();

        public SplitContainer Split { get; } = new SplitContainer();

        public StatusStrip StatusBar { get; } = new StatusStrip();

        public ToolStripStatusLabel Status { get; } = new ToolStripStatusLabel();

        public ToolStripStatusLabel MarqueeText { get; } = new ToolStripStatusLabel();

        public ToolStripProgressBar Marquee { get; } = new ToolStripProgressBar();

        public TabControl EditorTabs { get; } = new TabControl { Dock = DockStyle.Fill };
    }
}

namespace ProjectComparerTool
{
    using System;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;

    /// <summary>
    /// A modal progress bar with a text, shown while a work runs. The work runs on the UI thread,
    /// because it may use UI-thread services; each progress call repaints the form.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom };

        private readonly Label textLabel = new Label { Dock = DockStyle.Fill, AutoEllipsis = true };

        private readonly Action<Action<int, string>> work;

        private ExceptionDispatchInfo error;

        private ProgressForm(Action<Action<int, string>> work, string title)
        {
            this.work = work;
            this.Text = title;
            this.ClientSize = new Size(360, 64);
            this.Padding = new Padding(12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.progressBar);
            this.Shown += this.onShown;
        }

        public static void Run(Action<Action<int, string>> work)
        {
            Run(work, string.Empty);
        }

        /// <summary>
        /// Returns when the work is done; an exception of the work is rethrown here after the form
        /// has closed.
        /// </summary>
        public static void Run(Action<Action<int, string>> work, string title)
        {
            ExceptionDispatchInfo error;
            using (var form = new ProgressForm(work, title))
            {
                form.ShowDialog();
                error = form.error;
            }

            if (error != null)
            {
                error.Throw();
            }
        }

        private void onShown(object sender, EventArgs e)
        {
            try
            {
                this.work(this.report);
            }
            catch (Exception ex)
            {
                this.error = ExceptionDispatchInfo.Capture(ex);
            }

            this.Close();
        }

        private void report(int percent, string text)
        {
            this.progressBar.Value = percent;
            this.textLabel.Text = text;
            Application.DoEvents();
        }
    }
}

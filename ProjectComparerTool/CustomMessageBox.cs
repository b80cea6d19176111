namespace ProjectComparerTool
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A modal question with two buttons of given texts: the first returns OK, the second
    /// Cancel. One box at a time can be open; Cancel closes it.
    /// </summary>
    public static class CustomMessageBox
    {
        private static Form openBox;

        /// <summary>
        /// The title may span several lines: its first line is the caption, the whole title is
        /// shown above the prompt.
        /// </summary>
        public static DialogResult Show(string prompt, string title, string yesText, string noText)
        {
            var yesButton = new Button { Text = yesText, DialogResult = DialogResult.OK, AutoSize = true };
            var noButton = new Button { Text = noText, DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            buttons.Controls.Add(noButton);
            buttons.Controls.Add(yesButton);
            var text = new Label { Dock = DockStyle.Fill, Padding = new Padding(12), Text = title + Environment.NewLine + Environment.NewLine + prompt };

            using (var box = new Form())
            {
                box.Text = title.Split('\r', '\n')[0];
                box.ClientSize = new Size(380, 130);
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterParent;
                box.MaximizeBox = false;
                box.MinimizeBox = false;
                box.ShowInTaskbar = false;
                box.AcceptButton = yesButton;
                box.CancelButton = noButton;
                box.Controls.Add(text);
                box.Controls.Add(buttons);
                openBox = box;
                try
                {
                    return box.ShowDialog();
                }
                finally
                {
                    openBox = null;
                }
            }
        }

        /// <summary>
        /// Closes the open box, if any, so that its Show returns Cancel. May be called from any
        /// thread.
        /// </summary>
        public static void Cancel()
        {
            var box = openBox;
            if (box != null)
            {
                if (box.InvokeRequired)
                {
                    box.BeginInvoke(new Action(box.Close));
                }
                else
                {
                    box.Close();
                }
            }
        }
    }
}

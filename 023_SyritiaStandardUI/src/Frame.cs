using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syritia.UIFramework;

namespace Syritia.StandardUI
{
    /// <summary>
    /// A control bar or editor window: a caption line above the window's control.
    /// </summary>
    internal class Frame : Panel, IEditorFrame2
    {
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public Frame(Control control, string caption, string documentType, IEditorDocument document)
        {
            this.Control = control;
            this.DocumentType = documentType;
            this.Document = document;
            this.Dock = DockStyle.Fill;
            control.Dock = DockStyle.Fill;
            this.Controls.Add(control);
            this.Controls.Add(this.captionLabel);
            this.Caption = caption;
        }

        public event CancelEventHandler Closing;

        public event EventHandler Initialized;

        public string Caption
        {
            get { return this.captionLabel.Text; }
            set { this.captionLabel.Text = value; }
        }

        public Control Control { get; private set; }

        public string DocumentType { get; private set; }

        public string IconName { get; set; }

        public IEditorDocument Document { get; private set; }

        public void EndInit()
        {
            this.Initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the Closing handlers; true when none cancels.
        /// </summary>
        public bool QueryClose()
        {
            var e = new CancelEventArgs();
            this.Closing?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}

/*
 * Hosts an editor or control-bar control under a caption label, filling its parent, and carries
 * the frame's lifecycle through three events. EndInit raises Initialized, QueryClose lets Closing
 * handlers veto a close, and disposing raises Closed. Services added to the frame go into a
 * private ServiceContainer, and GetService answers from that container. Document and DocumentType
 * are fixed when the frame is constructed, and Caption reads and writes the label's text directly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Syritia.UIFramework;

namespace Syritia.StandardUI
{
    /// <summary>
    /// A control bar or editor window: a caption line above the window's control.
    /// </summary>
    internal class Frame : Panel, IEditorFrame2, IServiceContainer
    {
        /// <summary>
        /// Docked to the top with a fixed height of 20 pixels, so the hosted control gets the rest
        /// of the frame.
        /// </summary>
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        /// <summary>
        /// The frame's own service store; it starts empty and has no parent container.
        /// </summary>
        private readonly ServiceContainer services = new ServiceContainer();

        public Frame(Control control, string caption, string documentType, IEditorDocument document)
        {
            this.Control = control;
            this.DocumentType = documentType;
            this.Document = document;
            this.Dock = DockStyle.Fill;
            control.Dock = DockStyle.Fill;
            // The control is added before the label because WinForms docks the last-added control
            // first: the label takes the top strip and the Fill control takes only what is left.
            // In the other order the label would overlap the control.
            this.Controls.Add(control);
            this.Controls.Add(this.captionLabel);
            this.Caption = caption;
        }

        public event CancelEventHandler Closing;

        public event EventHandler Initialized;

        public event EventHandler Closed;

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
        /// The services added to the frame, e.g. by editor initializers.
        /// </summary>
        public new object GetService(Type serviceType)
        {
            // Declared with new, so it hides Component.GetService rather than overriding it; a
            // caller holding the frame typed as Control or Component gets the base lookup, not
            // this container.
            return this.services.GetService(serviceType);
        }

        public void AddService(Type serviceType, object serviceInstance)
        {
            this.services.AddService(serviceType, serviceInstance);
        }

        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            this.services.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            this.services.AddService(serviceType, callback);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            this.services.AddService(serviceType, callback, promote);
        }

        public void RemoveService(Type serviceType)
        {
            this.services.RemoveService(serviceType);
        }

        public void RemoveService(Type serviceType, bool promote)
        {
            this.services.RemoveService(serviceType, promote);
        }

        /// <summary>
        /// Asks the Closing handlers; true when none cancels.
        /// </summary>
        public bool QueryClose()
        {
            // Cancel starts false and every handler gets the same args. So with no handlers, or
            // none that sets Cancel, the result is true.
            var e = new CancelEventArgs();
            this.Closing?.Invoke(this, e);
            return !e.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // Closed fires only on an explicit Dispose, not from a finalizer, and before base
            // disposal, so handlers still see a live frame and control.
            if (disposing)
            {
                this.Closed?.Invoke(this, EventArgs.Empty);
            }

            base.Dispose(disposing);
        }
    }
}

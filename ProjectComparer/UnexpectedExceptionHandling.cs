/*
 * Catches exceptions that escape normal handling from three sources: the application domain, the
 * Windows Forms UI thread and the component framework. Each handler first writes the exception and
 * the list of loaded process modules to the shared trace source, then shows a message box.
 * Domain-level exceptions get an OK-only notice marked as terminating. The other two sources ask
 * whether to shut down, and Yes exits the process with code 1. A static flag blocks further
 * dialogs once that exit has begun, and the framework source is hooked up only through
 * AnnounceComponentFramework.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Syritia.Components;

namespace ProjectComparer
{
    public class UnexpectedExceptionHandling
    {
        /// <summary>
        /// Handlers are attached to process-wide static events, so they stay active for the life of
        /// the process; each extra instance attaches another set.
        /// </summary>
        public UnexpectedExceptionHandling()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            /* Add the event handler for handling UI thread exceptions to the event. */
            Application.ThreadException += Application_ThreadException;
            /* Force CLR to load ConfigurationManager to prevent a FileNotFoundException */
            ConfigurationManager.GetSection("DoesNotExist");
        }

        /// <summary>
        /// Throws ArgumentNullException for null; otherwise adds this instance's handler, which
        /// shows the framework-supplied message instead of the exception's own.
        /// </summary>
        public void AnnounceComponentFramework(SyritiaComponentFramework componentFramework)
        {
            if (componentFramework == null)
                throw new ArgumentNullException("componentFramework");

            componentFramework.UnexpectedException += componentFramework_UnexpectedException;
        }

        /// <summary>
        /// Passes willTerminate as true because the runtime raises this event for exceptions no
        /// handler caught. ExceptionObject is typed as object and may not derive from Exception.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TraceException(e.ExceptionObject);
            ShowDialog(true, e.ExceptionObject, null);
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            TraceException(e.Exception);
            ShowDialog(false, e.Exception, null);
        }

        private void componentFramework_UnexpectedException(object sender,
                                                  SyritiaComponentFramework.UnexpectedExceptionEventArgs e)
        {
            TraceException(e.Exception);
            ShowDialog(false, e.Exception, e.Message);
        }

        /// <summary>
        /// Builds the text, picks an owner window and shows either an OK notice or a Yes/No prompt.
        /// When message is null, it falls back to the exception's Message, or to a fixed
        /// native-exception text if the object is not an Exception.
        /// </summary>
        private static void ShowDialog(bool willTerminate, object exception, string message)
        {
            // Once Yes has triggered Environment.Exit, exceptions raised during shutdown return
            // here without showing another dialog.
            if (exit)
                return;

            if (message == null)
            {
                var ex = exception as Exception;
                if (ex != null)
                {
                    message = ex.Message;
                }
                else
                {
                    message = "Native exception occured.";
                }
            }

            var dialogResult = DialogResult.None;
            Form messageBoxParentWindow = null;
            // Uses the last TopMost form in OpenForms order as the owner; if there is none, the
            // box is shown without an owner.
            foreach(Form form in Application.OpenForms)
            {
                if (form.TopMost)
                    messageBoxParentWindow = form;
            }

            if (willTerminate)
            {
                var messageText = "Unhandled Exception. The application will shutdown.\n\n" + message +
                                  "\nDetails:\n" +
                                  exception.ToString();

                // The domain handler can run on a worker thread. When the owner belongs to another
                // thread, the box is shown through Invoke on the owner's thread and its result is
                // passed back.
                if (messageBoxParentWindow != null && messageBoxParentWindow.InvokeRequired)
                {
                    dialogResult = (DialogResult) messageBoxParentWindow.Invoke(new Func<DialogResult>(() =>
                                          MessageBox.Show(messageBoxParentWindow,
                                                          messageText,
                                                          "Internal Error")));
                }
                else
                {
                    dialogResult = MessageBox.Show(messageBoxParentWindow,
                                                   messageText,
                                                   "Internal Error");
                }
            }
            else
            {
                var messageText = "Unhandled Exception. Shutdown?\n\n" + message +
                                  "\nDetails:\n" +
                                  exception.ToString();
                if (messageBoxParentWindow != null && messageBoxParentWindow.InvokeRequired)
                {
                    dialogResult = (DialogResult) messageBoxParentWindow.Invoke(new Func<DialogResult>(() =>
                                          MessageBox.Show(messageBoxParentWindow,
                                                          messageText,
                                                          "Internal Error",
                                                          MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Hand)));
                }
                else
                {
                    dialogResult = MessageBox.Show(messageBoxParentWindow,
                                                   messageText,
                                                   "Internal Error",
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Hand);
                }
            }

            // No, or any result for a terminating exception, returns to the caller, so the
            // application keeps running or the runtime finishes terminating.
            if ((dialogResult == DialogResult.Yes) && (!willTerminate))
            {
                // prevent reopening loop
                exit = true;
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Writes records in a fixed order: a header, the exception's ToString, a second header,
        /// then one line per loaded module.
        /// </summary>
        private static void TraceException(object exception)
        {
            Tracing.SyritiaException.TraceInformation("Unexpected Exception:");
            Tracing.SyritiaException.TraceInformation(exception.ToString());
            Tracing.SyritiaException.TraceInformation("Loaded Assemblies:");

            // Process.Modules lists every module mapped into the process, native DLLs included, so
            // the trace covers more than managed assemblies.
            Process currentprocess = Process.GetCurrentProcess();
            foreach (ProcessModule module in currentprocess.Modules)
            {
                Tracing.SyritiaException.TraceInformation(module.FileName);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance and handler; it is only ever set to true.
        /// </summary>
        private static bool exit;
    }
}

namespace ProjectComparerTool
{
    using System.Linq;
    using System.Windows.Forms;

    public static class Utilities
    {
        /// <summary>
        /// Restores the main window, the first form opened, if it is minimized and activates it.
        /// Does nothing when no form is open.
        /// </summary>
        public static void BringApplicationToFront()
        {
            var mainForm = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (mainForm != null)
            {
                if (mainForm.WindowState == FormWindowState.Minimized)
                {
                    mainForm.WindowState = FormWindowState.Normal;
                }

                mainForm.BringToFront();
                mainForm.Activate();
            }
        }
    }
}

/*
 * Starts a Windows Forms desktop host around a component framework and can start a solution
 * comparison from the command line. Main sets up crash handling first and gets the main form by
 * reflection from a separately loaded UI assembly. It then subscribes to framework events, applies
 * a UI culture read from two INI files, initialises the framework and runs the message loop. When
 * the framework reports that startup has completed, the stored arguments are searched for a pair
 * of projects to compare; when it reports termination, the message loop ends. The arguments and
 * the framework are kept in static fields so the event handlers can reach them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Syritia.Components;
using ProjectComparerTool;

namespace ProjectComparer
{
    internal static class Program
    {
        private static string[] startupArgs;
        private static SyritiaComponentFramework componentFramework;

        [STAThread]
        static void Main(string[] args)
        {
            // Created before anything else so its domain and UI-thread exception handlers are
            // attached before any later step can throw.
            var unexpected = new UnexpectedExceptionHandling();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.DoEvents();

            componentFramework = new SyritiaComponentFramework();

            startupArgs = args;

            // The UI implementation is resolved at run time by its assembly-qualified name, so
            // there is no compile-time reference to it. GetMainForm must be a public static method
            // that takes no arguments and returns a Form.
            var theStandardUI = Type.GetType("Syritia.StandardUI.StandardUIFramework, Syritia.StandardUIImpl");
            var theMainForm = (Form)theStandardUI.GetMethod("GetMainForm",
                BindingFlags.Public | BindingFlags.Static)
              .Invoke(null, null);

            // Attaching the framework's own unexpected-exception event here sends component
            // failures down the same trace and dialog path.
            unexpected.AnnounceComponentFramework(componentFramework);

            componentFramework.Terminated += componentFramework_Terminated;
            componentFramework.StartupCompleted += componentFramework_StartupCompleted;

            // A null culture leaves the framework's UICulture as it is. The culture is set before
            // Init so startup already uses it.
            var culture = ReadUICultureFromIniFile();
            if (culture != null)
            {
                componentFramework.UICulture = culture;
            }

            componentFramework.Init();
            // Blocks until the main form closes or the Terminated handler calls Application.Exit.
            Application.Run(theMainForm);
        }

        private static void componentFramework_StartupCompleted(object sender, EventArgs e)
        {
            if (startupArgs != null)
            {
                // Each value is the token right after the first case-insensitive match of its
                // flag. For example, the args /PROJECT a.sln /compareto b.sln give a.sln and
                // b.sln. If a flag is absent or is the last token, FirstOrDefault yields null and
                // no comparison starts.
                var projectFile = startupArgs.SkipWhile(arg => string.Compare("/project", arg, StringComparison.OrdinalIgnoreCase) != 0)
                                             .Skip(1)
                                             .FirstOrDefault();
                if (projectFile != null)
                {
                    var compareProjectFile = startupArgs.SkipWhile(arg => string.Compare("/compareto",
                                                                                         arg,
                                                                                         StringComparison.OrdinalIgnoreCase) != 0)
                                                        .Skip(1)
                                                        .FirstOrDefault();
                    if (compareProjectFile != null)
                    {
                        // The service is requested from the framework only after the framework has
                        // signalled that startup has completed.
                        var projectComparerService = componentFramework.GetService<IProjectComparerService>();
                        projectComparerService.CompareSolutions(projectFile, compareProjectFile);
                    }
                }
            }
        }

        private static void componentFramework_Terminated(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Looks up the UI culture in two steps. ProjectComparer.ini beside the executable gives a
        /// folder under ALLUSERSPROFILE, and UISettings.ini in that folder gives a language code. A
        /// missing file or an unrecognised code leaves the result null.
        /// </summary>
        private static CultureInfo ReadUICultureFromIniFile()
        {
            CultureInfo returnValue = null;
            var path = new StringBuilder(1024);
            string iniPath = Application.StartupPath + "\\ProjectComparer.ini";

            if (File.Exists(iniPath))
            {
                NativeMethods.GetPrivateProfileString("ApplicationData",
                                                              "Path",
                                                              "",
                                                              path,
                                                              1024,
                                                              iniPath);
                string UIIniFilePath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE")
                                + "\\"
                                + path
                                + "\\UISettings.ini";

                if (File.Exists(UIIniFilePath))
                {
                    // A capacity of 4 lets the call return three characters plus the terminating
                    // null, which is enough for the codes compared below.
                    var language = new StringBuilder(4);
                    NativeMethods.GetPrivateProfileString("ProjectComparer",
                                                                  "Language",
                                                                  "",
                                                                  language,
                                                                  4,
                                                                  UIIniFilePath);
                    // Only these two exact codes map to a culture; any other value returns null.
                    if (language.ToString().Equals(
                        "001"))
                    {
                        returnValue = new CultureInfo("en-US");
                    }
                    else if (language.ToString().Equals(
                        "049"))
                    {
                        returnValue = new CultureInfo("de-DE");
                    }
                }
            }

            return returnValue;
        }
    }
}

/*
 * Installs a uniquely named copy of SafeLib in the host's plc/FW_LIB and copies the Line project
 * with its reference renamed to match. Each test alters the installed library through a callback,
 * then runs host verbs in the project folder, and the library is deleted afterwards. The theories
 * cover a library nested one storage deeper in both its folders and tmp.sto, libraries that are
 * broken or missing under a build and a background check, and single text edits to SAFE_MAX2.DIT
 * that decide whether that POU loads and how its inputs print. A {0} in a verb stands for the
 * installed library's name.
 */
using System;
using System.IO;
using System.Linq;
using OpenMcdf;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// The user-library build task of Syritia.SafetySTUserLibParserImpl as the host stand-in's build joins it: a copy of
    /// data/userlib/Line references a copy of data/userlib/SafeLib installed in the host's
    /// plc/FW_LIB under a new name.
    /// </summary>
    public class UserLibraryTests
    {

        private static readonly string Data = Path.Combine(ComparerSession.Folder, "data", "userlib");

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BuildMakesLibraryPousKnownToCompilerProjectAndTree(bool nested)
        {
            string project = null;
            var output = Run(
                l =>
                {
                    // The library's folder name is the one Run also gives the temporary project
                    // folder, so this rebuilds the project path used below to read the generated
                    // Code.gs.
                    project = Path.Combine(Path.GetTempPath(), Path.GetFileName(l));
                    if (nested)
                    {
                        // FB\SAFE_LATCH.DIT one storage deeper: FB\Safety\SAFE_LATCH.DIT
                        Directory.CreateDirectory(Path.Combine(l, "FB", "Safety"));
                        // The move on disk and the stream change in tmp.sto go together, so the
                        // storage layout matches the folders.
                        File.Move(Path.Combine(l, "FB", "SAFE_LATCH.DIT"), Path.Combine(l, "FB", "Safety", "SAFE_LATCH.DIT"));
                        using (var root = RootStorage.Open(Path.Combine(l, "tmp.sto"), FileMode.Open))
                        {
                            root.OpenStorage("FB").Delete("SAFE_LATCH.DIT");
                            // The new stream is left empty; the moved .DIT file on disk keeps the
                            // content.
                            root.OpenStorage("FB").CreateStorage("Safety").CreateStream("SAFE_LATCH.DIT").Dispose();
                        }
                    }
                },
                "build Line.plcproj",
                "library {0}",
                "library Iec61131Safety.dll");

            Assert.Contains("Build Build: succeeded", output);
            // Code.gs under the project's POE/Main lists instances tab-separated; latch is the
            // SAFE_LATCH instance.
            var blocks = File.ReadAllText(Path.Combine(project, "POE", "Main", "Code.gs"));
            Assert.Contains("\tSAFE_LATCH\tlatch", blocks);
            Assert.Contains("\tSAFE_MAX2\t", blocks);
            Assert.Contains("Reference syritiaproject:///Line/Line/References/Lib", output);
            Assert.Contains("Reference syritiaproject:///Line/Line/References/Iec61131Safety.dll\n", output);
            // A library POU prints as kind, name and safe, then one indented line per parameter
            // with direction, name, type and address.
            Assert.Contains("FunctionBlock SAFE_LATCH safe\n    Input SET1 : SAFEBOOL %MX0.0\n    Input RESET : SAFEBOOL %MX0.1\n    Output Q1 : SAFEBOOL %MX0.2\n", output);
            Assert.Contains("Function SAFE_MAX2 safe\n    Input IN1 : SAFEINT %MW0.0\n", output);
            Assert.DoesNotContain("STATE", output);
        }

        /// <summary>
        /// Broken files get a header declaring T: CLASS, which DataInstanceFileRules expects to be
        /// refused, and an empty pattern deletes the library folder instead. Breaking only
        /// SAFE_LATCH.DIT still loads the library, with SAFE_MAX2 but without SAFE_LATCH.
        /// </summary>
        [Theory]
        [InlineData("SAFE_LATCH.DIT", false, true)]
        [InlineData("*.DIT", false, false)]
        [InlineData("tmp.sto", false, false)]
        [InlineData("", false, false)]
        [InlineData("", true, false)]
        public void MalformedOrMissingLibraryGivesTasksMessage(string broken, bool background, bool loads)
        {
            var output = Run(
                l =>
                {
                    // GetFiles searches every subfolder, so *.DIT breaks each data instance file
                    // wherever it lies.
                    foreach (var file in broken.Length == 0 ? new string[0] : Directory.GetFiles(l, broken, SearchOption.AllDirectories))
                    {
                        File.WriteAllText(file, "(*\r\nT: CLASS SAFE_X\r\n*)\r\n\r\n");
                    }

                    if (broken.Length == 0)
                    {
                        // Run's cleanup checks that the folder exists, so deleting it here does
                        // not fail there.
                        Directory.Delete(l, true);
                    }
                },
                background ? "check Line.plcproj" : "build Line.plcproj",
                "wait",
                "library {0}");

            // The task's exception line appears exactly when the library fails to load; the error
            // line appears only under build, not under the background check.
            Assert.Equal(!loads, output.Contains("SyritiaBuildExecutionException: Library Lib"));
            Assert.Equal(!loads && !background, output.Contains("Error: An exception occurred while building the ST Instance project (Lib"));
            Assert.Equal(loads, output.Contains("Function SAFE_MAX2 safe"));
            Assert.DoesNotContain("SAFE_LATCH safe", output);
        }

        /// <summary>
        /// Each row replaces text in SAFE_MAX2.DIT, and a null expectation means SAFE_MAX2 is
        /// refused while SAFE_LATCH still loads. Spacing matters: FW:YES V2 loads but FW: YES does
        /// not. REV: A in place of CI#: 0 loads, while CI#: -1 does not, and turning every CRLF
        /// into LF is refused. Replacing \t1\t with \tone\t is refused on its own, and so is QVE: 2
        /// alone, but together they drop only IN1 and IN2 still prints.
        /// </summary>
        [Theory]
        [InlineData("IN1\t1\tVAR_INPUT\t@TYP:48", "IN1\t1\tVAR_INPUT\t@TYP:4", "Function SAFE_MAX2 safe\n    Input IN1 : DINT %MW0.0\n")]
        [InlineData("@TYP:48", "@FB:43", "Input IN1 : SAFEBOOL")]
        [InlineData("@TYP:48", "@FUBYNAME:SAFE_T", "Input IN1 : SAFE_T")]
        [InlineData("@TYP:48", "TYP:48", "Input IN1 : UNDEFINED")]
        [InlineData("T: FUNCTION", "T: PROGRAM", "Program SAFE_MAX2 safe")]
        [InlineData("FW:YES", "FW:NO", "Function SAFE_MAX2 safe")]
        [InlineData("FW:YES", "FW:YES V2", "Function SAFE_MAX2 safe")]
        [InlineData("%MW0.2\t\tR", "", "Input IN2 : SAFEINT \n")]
        [InlineData("QVE: 3\r\n*)\r\n\r\nIN1\t1\t", "QVE: 2\r\n*)\r\n\r\nIN1\tone\t", "Function SAFE_MAX2 safe\n    Input IN2 : SAFEINT %MW0.2\n")]
        [InlineData("CI#: 0", "REV: A", "Function SAFE_MAX2 safe")]
        [InlineData("FW:YES", "FW: YES", null)]
        [InlineData("T: FUNCTION", "T: CLASS", null)]
        [InlineData("CI#: 0", "CI#: -1", null)]
        [InlineData("QVE: 3", "QVE: 2", null)]
        [InlineData("VAR_OUTPUT", "VAR_RESULT", null)]
        [InlineData("\t1\t", "\tone\t", null)]
        [InlineData("\r\n", "\n", null)]
        public void DataInstanceFileRules(string text, string changed, string expected)
        {
            var output = Run(
                l => File.WriteAllText(Path.Combine(l, "SAFE_MAX2.DIT"), File.ReadAllText(Path.Combine(l, "SAFE_MAX2.DIT")).Replace(text, changed)),
                "build Line.plcproj",
                "library {0}");

            Assert.Contains("FunctionBlock SAFE_LATCH safe", output);
            Assert.Equal(expected != null, output.Contains("SAFE_MAX2 safe"));
            // With a null expectation Contains gets an empty string, which any output contains, so
            // only the line above decides.
            Assert.Contains(expected ?? string.Empty, output);
        }

        /// <summary>
        /// Installs a copy of SafeLib as "Lib..." and copies Line referencing it, lets change
        /// alter the library's folder, runs the host's verbs ({0}: the library) in the project's
        /// folder and removes the library; returns what the host printed, with \n line ends.
        /// </summary>
        private static string Run(Action<string> change, params string[] verbs)
        {
            // The N format gives 32 hex digits without hyphens; the fresh Guid keeps each call's
            // installed library and project folder apart from those of any other call.
            var name = "Lib" + Guid.NewGuid().ToString("N");
            var library = Path.Combine(HostProcess.Folder, "plc", "FW_LIB", name);
            var project = Path.Combine(Path.GetTempPath(), name);
            foreach (var file in Directory.GetFiles(Data, "*", SearchOption.AllDirectories))
            {
                // Files under SafeLib go to the installed library folder and all others under the
                // temporary project folder, with their relative paths kept.
                var copy = file.Replace(Path.Combine(Data, "SafeLib"), library).Replace(Data, project);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            var projectFile = Path.Combine(project, "Line.plcproj");
            // Every SafeLib in the project file becomes the installed name, so the project
            // references the copy.
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("SafeLib", name));

            // The callback runs after both copies exist and before the host starts, and it
            // receives the library folder.
            change(library);
            try
            {
                // Verbs without {0} pass through string.Format unchanged; the output's line ends
                // become \n to match the assertions.
                return HostProcess.Run(project, verbs.Select(v => string.Format(v, name)).ToArray()).Replace(Environment.NewLine, "\n");
            }
            finally
            {
                // This runs even when the host call throws, and the existence check covers
                // callbacks that delete the library.
                if (Directory.Exists(library))
                {
                    Directory.Delete(library, true);
                }
            }
        }
    }
}

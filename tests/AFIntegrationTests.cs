/*
 * Runs the engineering host as a separate process on a fresh data folder, feeds it text verbs and
 * checks what it prints. A few tests skip the process and call PlcMediator or the error-list
 * filter directly in this process. Output from Host has blank lines and chatty Info lines removed,
 * so assertions can compare whole lines or the final line. Tests that write files or set
 * attributes do it in their own folder from Copy.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Syritia.AFIntegration;
using Syritia.Components;
using Syritia.Online;
using Syritia.Project;
using Syritia.Project.Implementation;
using Syritia.ST.AFIntegration;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// The integration services of Syritia.AFIntegration as the host stand-in joins them (PlcMediator and
    /// AFIntegrationHelper registered with the framework), on copies of data/safety and
    /// data/afintegration.
    /// </summary>
    public class AFIntegrationTests
    {
        /// <summary>
        /// Project path of Main's code worksheet, used as a target by the write and add-worksheet
        /// verbs.
        /// </summary>
        private const string Code = "/Logical Elements/Main.pou/Code";

        /// <summary>
        /// The worksheet query carries an instance path with %2E, the URL escape of a dot, so the
        /// online context prefix reads Res1.Main.Inst plus a trailing dot.
        /// </summary>
        [Fact]
        public void OpenedEditorGetsContextsAndReloadsChangedWorksheet()
        {
            // The written text holds a backslash-n pair, and editor text shows it back as a CR LF
            // line break.
            var output = Host(Copy(), "editor open Safety.plcproj \"Logical Elements/Main.pou/Code?InstancePath=Res1.Main%2EInst\"",
                "solution write \"" + Code + "\" \"run := start AND_S NOT_S stop;\\nalarm := ok;\"", "editor text", "store-crc Safety.plcproj", "build Safety.plcproj");
            // The compiler context spells the worksheet URI with %20 for the space, unlike the
            // raw-space URIs the solution verbs print.
            Assert.Contains("Compiler context: POU Main, worksheet SyritiaProject:///Safety/Safety/Logical%20Elements/Main.pou/Code", output);
            Assert.Contains("Online context: instance path prefix Res1.Main.Inst.", output);
            Assert.Contains("run := start AND_S NOT_S stop;\r\nalarm := ok;", output);
            // The build result must be the last printed line after trimming.
            Assert.EndsWith("Build Build: succeeded", output.TrimEnd());
        }

        /// <summary>
        /// The edit introduces the unknown name okay. Check compiles the unsaved editor text and
        /// fails. Revert and close then start a second background check, whose success ends the
        /// output.
        /// </summary>
        [Fact]
        public void ClosingEditorWithCompiledUnsavedChangeStartsBackgroundCheck()
        {
            var output = Host(Copy(), "build Safety.plcproj", "editor open Safety.plcproj \"Logical Elements/Main.pou/Code\"", "editor edit \"alarm := ok;\" \"alarm := okay;\"",
                "check Safety.plcproj", "wait", "editor revert", "editor close", "wait");
            Assert.Contains("Unknown variable \"okay\"", output);
            // Both summaries survive Host's filter because it drops only ErrorList Info lines with
            // two spaces after the colon.
            Assert.EndsWith("ErrorList: Info: Build failed." + Environment.NewLine + "ErrorList: Info: Build succeeded.", output.TrimEnd());
        }

        [Fact]
        public void ValuesConvertForEntryAndDisplay()
        {
            // Four verbs give five lines. Entering plain TRUE for a SAFEBOOL prints the warning
            // and then the NotSupportedException. Displaying ??? as SAFEBOOL gives an empty
            // string, and SAFEINT 5 gains its SAFEINT# prefix.
            var output = Host(Copy(), "value from SAFEBOOL SAFEBOOL#TRUE", "value from SAFEBOOL TRUE", "value to SAFEBOOL ???", "value to SAFEINT 5");
            Assert.Equal(
                new[] { "True (Boolean)", "[EngineeringHost] Warning: Wrong csv format", "NotSupportedException: Specified method is not supported.", "\"\" (String)", "\"SAFEINT#5\" (String)" },
                Lines(output));
        }

        /// <summary>
        /// Refused means a NotSupportedException. This happens when exactly one of type and text is
        /// safe, or when a safe text is malformed, as with SAFEINT#x.
        /// </summary>
        [Theory]
        [InlineData("SAFEBOOL", "SAFEBOOL#FALSE", false)]
        [InlineData("BOOL", "TRUE", false)]
        [InlineData("SAFEINT", "7", true)]
        [InlineData("INT", "SAFEINT#7", true)]
        [InlineData("SAFEINT", "SAFEINT#x", true)]
        public void EntryIsRefusedUnlessBothOrNeitherAreSafe(string dataType, string text, bool refused)
        {
            var descriptor = new OnlineItemDescriptor { DataType = dataType };
            // Record.Exception yields null when nothing is thrown, so accepted entries compare as
            // not refused.
            var entry = Record.Exception(() => new PlcMediator().FromString(text, descriptor));
            Assert.Equal(refused, entry is NotSupportedException);
        }

        [Fact]
        public void AdaptableIconsComeFromUtilityTheRestFromProgramResources()
        {
            // Icons without a size come back 32x32, and colours print as ARGB hex. The string
            // resource is the same text the value warning prints.
            var output = Host(Copy(), "resource icon IecSafetyFUIcon@CommonResources.IconsAndImages", "resource icon IecLibraryFUIcon@CommonResources.IconsAndImages 16 16",
                "resource icon FBInstanceIcon@CommonResources.IconsAndImages 32 32", "resource icon FunctionIcon@CommonResources.IconsAndImages", "resource string WrongInputFormat");
            Assert.Equal(new[] { "32x32 ffffd700", "16x16 ff4169e1", "32x32 ff2e8b57", "32x32 ff999999", "Wrong csv format" }, Lines(output));
        }

        [Fact]
        public void SolutionManagerAddsNodesFromTemplateAndSavesCopy()
        {
            var folder = Copy();
            // Copy.plcproj starts as text that is not well-formed XML. The later saveas overwrites
            // it, and the test then loads it as XML.
            File.WriteAllText(Path.Combine(folder, "Copy.plcproj"), "<Project");
            // Adding FunctionBlock twice yields FunctionBlock and FunctionBlock_1. A second Code
            // worksheet becomes Code_1.
            var output = Host(folder, "solution template Copy.plcproj", "solution template Template.plcproj", "solution open Safety.plcproj", "solution open Copy.plcproj",
                "solution add-pou FunctionBlock .st \"/Logical Elements\"", "solution add-pou FunctionBlock .st \"/Logical Elements\"", "solution add-worksheet .st \"" + Code + "\"",
                "solution add-library SafeFw /", "solution write \"/Logical Elements/FunctionBlock.pou/Code\" \"OUT := IN;\"",
                "solution read \"/Logical Elements/FunctionBlock.pou/Variables\"", "solution saveas Safety.plcproj", "solution saveas Copy.plcproj", "solution close");
            Assert.Contains("FunctionBlock.pou syritiaproject:///Safety/Safety/Logical Elements/FunctionBlock.pou", output);
            Assert.Contains("FunctionBlock_1.pou syritiaproject:///Safety/Safety/Logical Elements/FunctionBlock_1.pou", output);
            Assert.Contains("Code_1 syritiaproject:///Safety/Safety/Logical Elements/Main.pou/Code_1", output);
            Assert.Contains("SafeFw syritiaproject:///Safety/Safety/SafeFw", output);
            Assert.Contains("OUT : SAFEBOOL;", output);
            var copy = XDocument.Load(Path.Combine(folder, "Copy.plcproj")).Root;
            Assert.Equal("Copy", (string)copy.Attribute("Name"));
            // In the saved copy, Code_1 is listed ahead of the existing Code and Variables nodes.
            Assert.Equal(new[] { "Code_1", "Code", "Variables" }, copy.Descendants("Node").Single(n => (string)n.Attribute("Name") == "Main.pou").Elements("Node").Select(n => (string)n.Attribute("Name")));
            Assert.Contains(copy.Elements("Node"), n => (string)n.Attribute("Name") == "SafeFw");
            // Worksheet text is stored in a folder named after the saved copy.
            Assert.Equal("OUT := IN;", File.ReadAllText(Path.Combine(folder, "Copy", "Logical Elements", "FunctionBlock.pou", "Code")));
            Assert.EndsWith("Active solution: none", output.TrimEnd());
        }

        /// <summary>
        /// Refusals in turn: a read-only file gives a message, then False. A missing file gives
        /// False. An .fbd file gives False and leaves Safety active. Writing to a POU node throws.
        /// A Program POU or an .ld worksheet adds nothing.
        /// </summary>
        [Theory]
        [InlineData("solution open ReadOnly.plcproj", "[EngineeringHost] Project is opened in read only, cannot proceed further|False")]
        [InlineData("solution open Missing.plcproj", "False")]
        [InlineData("solution open Sheet.fbd", "False|Active solution: ~/Safety.plcproj")]
        [InlineData("solution write \"/Logical Elements/Main.pou\" x", "UnauthorizedAccessException: ")]
        [InlineData("solution add-pou Program .st \"/Logical Elements\"", "none")]
        [InlineData("solution add-worksheet .ld \"/Logical Elements/Main.pou\"", "none")]
        public void SolutionManagerRefuses(string verb, string answer)
        {
            var folder = Copy();
            File.Copy(Path.Combine(folder, "Safety.plcproj"), Path.Combine(folder, "ReadOnly.plcproj"));
            File.SetAttributes(Path.Combine(folder, "ReadOnly.plcproj"), FileAttributes.ReadOnly);
            var output = Host(folder, "solution template Template.plcproj", "solution open Safety.plcproj", verb);
            // In answer, | becomes a line break and ~ the test folder. The first four printed
            // lines are skipped before searching.
            Assert.Contains(answer.Replace("|", Environment.NewLine).Replace("~", folder), string.Join(Environment.NewLine, Lines(output).Skip(4)));
        }

        [Fact]
        public void FbdConversionDoublesLayoutAndGivesEmptyTextForMissingFile()
        {
            // The existing sheet converts to UTF-16-declared XML. The missing file gives empty
            // text, which Lines drops, so the closing FBD tag is still the last line.
            var output = Host(Copy(), "convert-fbd Sheet.fbd", "convert-fbd Missing.fbd");
            var lines = Lines(output);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\" standalone=\"yes\"?><FBD>", lines[0]);
            Assert.Contains("<block localId=\"3\" width=\"40\" height=\"24\" typeName=\"AND_S\">", output);
            Assert.Contains("<relPosition x=\"40\" y=\"8\" />", output);
            Assert.Contains("<contact localId=\"5\" width=\"12\" height=\"8\">" + Environment.NewLine + "    <position x=\"20\" y=\"102\" />", output);
            Assert.Equal("</FBD>", lines.Last());
        }

        [Fact]
        public void ErrorListGetsSyntaxErrorWithItsHelpButNoVerboseTrace()
        {
            var folder = Copy();
            var file = Path.Combine(folder, "Safety", "Logical Elements", "Main.pou", "Code");
            File.WriteAllText(file, File.ReadAllText(file).Replace("alarm := ok;", "alarm := ok ok;"));
            var output = Host(folder, "check Safety.plcproj", "wait");
            // Exactly two lines: the error with its worksheet URI and the failed summary, with no
            // verbose trace in between.
            Assert.Equal(new[] { "ErrorList: Error: Code: Line 6, column 17: ';' expected instead of 'ok'. (SyritiaProject:///Safety/Safety/Logical%20Elements/Main.pou/Code)", "ErrorList: Info: Build failed." }, Lines(output));
        }

        /// <summary>
        /// With Error and Warning configured, Verbose is dropped and Warning passes. Of the Error
        /// rows, a vdp help link on Function.pou is dropped while a lex one passes. An stp link on
        /// FunctionBlockFbd.pou is dropped, while one whose jump target is not in the template
        /// passes.
        /// </summary>
        [Theory]
        [InlineData(MessageSeverity.Verbose, null, null, false)]
        [InlineData(MessageSeverity.Warning, null, null, true)]
        [InlineData(MessageSeverity.Error, "help://StCompiler/vdp/#E1", "/POUs/Function.pou/Code", false)]
        [InlineData(MessageSeverity.Error, "help://StCompiler/lex/#E1", "/POUs/Function.pou/Code", true)]
        [InlineData(MessageSeverity.Error, "help://StCompiler/stp/#E1", "/POUs/FunctionBlockFbd.pou/Code", false)]
        [InlineData(MessageSeverity.Error, "help://StCompiler/stp/#E1", "/POUs/Missing", true)]
        public void FilterPassesConfiguredSeveritiesAndStHelpOfStPous(MessageSeverity severity, string help, string jump, bool passed)
        {
            // The template becomes the active solution and is offered through
            // AFHost.ServiceProvider before the filter runs. The finally block closes it and
            // clears the provider so later tests start without it.
            var solutions = new SolutionManager();
            solutions.ActiveSolution = solutions.OpenSolution(solutions.OpenStorage("FileBased", Path.Combine(Copy(), "Template.plcproj"), FileMode.Open, FileAccess.Read, FileShare.Read));
            var services = new ServiceContainer();
            services.AddService(typeof(ISolutionManagerService), solutions);
            AFHost.ServiceProvider = services;
            var logs = new MessageLogs(null);
            // The filter type is created by name through reflection, wrapping the ErrorList log
            // and given the severities it lets through.
            var filter = (IMessageLog2)Activator.CreateInstance(typeof(PlcMediator).Assembly.GetType("Syritia.AFIntegration.FilterMessageLog", true), logs.GetMessageLog("ErrorList"), new[] { MessageSeverity.Error, MessageSeverity.Warning });
            try
            {
                filter.Message("text", null, jump == null ? null : new Uri("SyritiaProject:///Template/Template" + jump), help == null ? null : new Uri(help), severity);
                // Passed means exactly one message reached ErrorList.
                Assert.Equal(passed, ((MessageLogs.MessageLog)logs.GetMessageLog("ErrorList")).Messages.Count == 1);
            }
            finally
            {
                solutions.ActiveSolution.Close();
                AFHost.ServiceProvider = null;
            }
        }

        private static string[] Lines(string output)
        {
            // RemoveEmptyEntries drops blank lines, so a verb that prints empty text adds nothing.
            return output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Copy()
        {
            return HostProcess.CopyData("safety", "afintegration");
        }

        /// <summary>
        /// Runs the host's verbs in a folder; returns what it printed but the build's Info lines.
        /// </summary>
        private static string Host(string folder, params string[] verbs)
        {
            // The two spaces after "ErrorList: Info:" keep the "ErrorList: Info: Build ..."
            // summaries while dropping the indented detail lines.
            return string.Join(Environment.NewLine, Lines(HostProcess.Run(folder, verbs)).Where(l => !l.StartsWith("Build: Info:", StringComparison.Ordinal) && !l.StartsWith("ErrorList: Info:  ", StringComparison.Ordinal)));
        }
    }
}

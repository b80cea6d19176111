/*
 * Drives the host through text verbs and checks the lines it prints; one theory instead calls
 * StSafetyContext.UpdateParameterFormat on a bare TextEditor. Each host test copies the steditor
 * data with Copy and passes Open as its first verb, so the st verbs that follow work on Main's
 * code worksheet. It then asserts on Host's filtered output, whose lines are joined by \n.
 * Contains checks parts of the run, and EndsWith checks its final lines, so the order of the verbs
 * fixes what the tail must be.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;
using Syritia.AFIntegration;
using Syritia.Text;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// The ST editor add-in (b) with StSafetyContext (Syritia.AFIntegration) as the host stand-in's workbench joins
    /// them: the add-in's view on Main's code worksheet of a copy of data/steditor, whose project
    /// references the user library SafeLib.
    /// </summary>
    public class StEditorAddInTests
    {
        /// <summary>
        /// Every host test in this class passes this verb first, ahead of the st verbs that work on
        /// that worksheet.
        /// </summary>
        private const string Open = "st open Plant.plcproj \"Logical Elements/Main.pou/Code\"";

        /// <summary>
        /// Block drops get a numbered instance with named inputs, and function drops get a call
        /// with positional inputs; typing \z is expected to take back one drop.
        /// </summary>
        [Fact]
        public void DropInsertsBlockAndFunctionCallsAsOneUndoStepEachAndRefusesBusNavigatorData()
        {
            var output = Host(Copy(), Open, "st drop SAFE_LATCH Library/SAFE_LATCH.pt 5 1", "st drop SAFE_LATCH Library/SAFE_LATCH.pt 5 1",
                "st drop SAFE_MAX2 Library/SAFE_MAX2.pt 4 8", "st type 4 1 \\z", "st drop SAFE_MAX2 Library/SAFE_MAX2.pt 4 8 BusNavAddressVersion2");

            Assert.Contains("Line 5: SAFE_LATCH_2(SET1:=(* SAFEBOOL *), RESET:=(* SAFEBOOL *));SAFE_LATCH_1(SET1:=(* SAFEBOOL *), RESET:=(* SAFEBOOL *));", output);
            Assert.Contains("Line 4: run := SAFE_MAX2((* SAFEINT *), (* SAFEINT *))latch.Q1;", output);
            Assert.EndsWith("Line 4: run := latch.Q1;\nDragEnter: None\nLine 4: run := latch.Q1;", output);
        }

        [Fact]
        public void EditBurstIsCheckedOnceAgainstHostsHashAndCheckedStateFollows()
        {
            var output = Host(Copy(), Open, "st hash 2", "st type 2 1 x", "st wait 1500", "st checked", "st type 1 1 a", "st type 1 2 b", "st wait 1500", "st checked");

            Assert.Contains("SetUnchangedTextHashValue: S_OK\nLine 2: xvalve(open := latch.Q1, timer := latch);\nIsObjectChecked: True\n", output);
            Assert.EndsWith("Line 1: ablatch(SET1 := start, RESET := stop);\nST component: unchecked CodeWorksheet\nIsObjectChecked: False", output);
        }

        /// <summary>
        /// A read-only view and a view without write access both refuse a drop at DragEnter; only
        /// once write access is given back does the drop pass all three drag events.
        /// </summary>
        [Fact]
        public void HostSwitchesEditorReadOnlyAndAsksViewState()
        {
            var output = Host(Copy(), Open, "st readonly", "st drop SAFE_MAX2 Library/SAFE_MAX2.pt 4 8", "st writable", "st writeaccess false",
                "st drop SAFE_MAX2 Library/SAFE_MAX2.pt 4 8", "st writeaccess true", "st drop SAFE_MAX2 Library/SAFE_MAX2.pt 4 8", "st viewstate", "st viewstate 3");

            Assert.Contains("SetViewReadOnly: S_OK\nDragEnter: None\nLine 4: run := latch.Q1;\nSetViewWritable: S_OK\nSetWriteAccess: S_OK\nDragEnter: None\n", output);
            // QueryViewState answers S_FALSE without an argument and S_OK with 3.
            Assert.EndsWith("SetWriteAccess: S_OK\nDragEnter: Copy\nDragOver: Copy\nDragDrop: Copy\nLine 4: run := SAFE_MAX2((* SAFEINT *), (* SAFEINT *))latch.Q1;\nQueryViewState: S_FALSE\nQueryViewState: S_OK", output);
        }

        [Fact]
        public void CompileColoursInstancesBySafetyAndMarksParametersOfOtherKind()
        {
            var output = Host(Copy(), Open, "store-crc Plant.plcproj", "build Plant.plcproj", "st marks");

            Assert.EndsWith("Lexem latch SafetyVariable\nLexem timer Variable\nLexem delay SafetyVariable\nLexem valve Variable\nMark SafetyVariable 2:25-2:29 timer\nMark Variable 3:19-3:23 latch", output);
        }

        [Fact]
        public void OnlineDebuggersMessageRefreshesValuesThroughViewsMediator()
        {
            var output = Host(Copy(), Open, "online set run TRUE", "online subscribe run latch.Q1", "st wait 500");

            // Only run, the variable that was set, shows a value after the refresh; latch.Q1 shows
            // ???.
            Assert.EndsWith("RefreshView: S_OK\nView: run=TRUE latch.Q1=???\nView message 1477: 0", output);
        }

        [Fact]
        public void PrintingSetsModeAndDisablesViewAndAddInAnswersKindAndMode()
        {
            // Each print verb is expected with its own print mode, 1 to 3, and the view stays
            // disabled while the five lines print.
            var output = Host(Copy(), Open, "st print preview", "st print", "st print host", "st addin");

            // Only this first print is checked for the view being enabled again once printing
            // ends.
            Assert.Contains("OnPreparePrinting: 1, print mode 1\nPrinting 5 lines, print mode 1, view enabled: False\nPrinted, view enabled: True\n", output);
            Assert.Contains("OnPreparePrinting: 1, print mode 2\nPrinting 5 lines, print mode 2, view enabled: False\n", output);
            Assert.Contains("Printing 5 lines, print mode 3, view enabled: False\n", output);
            Assert.EndsWith("GetKind: S_OK\nGetMode: S_OK\nKind 1, mode 1\nGetKind without a result: 0x80004003", output);
        }

        /// <summary>
        /// A commented-out C gives no placeholder; a FUNCTION collects inputs from both VAR_INPUT
        /// sections in order, skipping the VAR section and the initial value; a lower-case
        /// function_block is still a block; a PROGRAM inserts nothing.
        /// </summary>
        [Theory]
        [InlineData("FUNCTION_BLOCK FB\r\nVAR_INPUT\r\n    A, B : INT; (* C : BOOL; *)\r\nEND_VAR\r\nVAR_OUTPUT\r\n    Q : BOOL;\r\nEND_VAR", "FB_1(A:=(* INT *), B:=(* INT *));")]
        [InlineData("FUNCTION FB : INT\r\nVAR_INPUT X : REAL := 1.0; END_VAR\r\nVAR Y : INT; END_VAR\r\nVAR_INPUT Z : BOOL; END_VAR", "FB((* REAL *), (* BOOL *))")]
        [InlineData("function_block FB\r\nVAR_OUTPUT Q : BOOL; END_VAR", "FB_1();")]
        [InlineData("PROGRAM FB\r\nVAR_INPUT A : INT; END_VAR", "")]
        public void DropStringFollowsKindAndInputsOfDeclaration(string declaration, string text)
        {
            var project = Copy();
            File.WriteAllText(Path.Combine(project, "FB.pt"), declaration);

            Assert.EndsWith("DragDrop: Copy\nLine 5: " + text, Host(project, Open, "st drop FB FB.pt 5 1"));
        }

        /// <summary>
        /// Columns are 1-based and end-inclusive: in valve(open := x, timer := t); timer spans
        /// columns 18 to 22. A timer inside a nested call and a block name missing from the table
        /// get no mark, and valve.ET, not among the lexems, stays unmarked.
        /// </summary>
        [Theory]
        [InlineData("valve(open := x, timer := t);", "SafetyVariable 1:18-1:22")]
        [InlineData("valve(\r\n  timer := t);", "SafetyVariable 2:3-2:7")]
        [InlineData("y := valve.timer.Q + valve.ET;", "SafetyVariable 1:12-1:16")]
        [InlineData("valve(open := f(timer := t), ET := e);", "")]
        [InlineData("timer(timer := t);", "")]
        public void ParametersAreMarkedInTopLevelArgumentsAndDirectUsesWhereTheyAreVariableLexems(string text, string marks)
        {
            var editor = new TextEditor();
            // valve and timer are Variable lexems and t a SafetyVariable lexem, so timer's
            // SafetyVariable kind in the table differs from its lexem.
            foreach (var lexem in new[] { "valve Variable", "timer Variable", "t SafetyVariable" }.Select(l => l.Split(' ')))
            {
                editor.Language.Lexems.Add(new ConfigLexem(lexem[0], string.Empty, FormatType.LiteralBased, false) { FormatName = lexem[1] });
            }

            editor.Language.ResetCaches();
            editor.Text = text;
            // Maps block name to parameter name to parameter kind; only valve has entries.
            var parameters = new Dictionary<string, StringDictionary> { { "valve", new StringDictionary { { "timer", "SafetyVariable" }, { "ET", "Variable" } } } };

            StSafetyContext.UpdateParameterFormat(editor, parameters);

            // Marks are joined by spaces as kind plus start and end line:column, where Y is the
            // line and X the column; no marks give an empty string.
            Assert.Equal(marks, string.Join(" ", editor.BackgroundMarks.Select(m => m.Item1 + " " + m.Item2.Y + ":" + m.Item2.X + "-" + m.Item3.Y + ":" + m.Item3.X)));
        }

        private static string Copy()
        {
            // Returns the folder of a copy of the steditor data, which Host then runs in.
            return HostProcess.CopyData("steditor");
        }

        /// <summary>
        /// Runs the host's verbs in a project folder; returns the lines it printed but the builds'
        /// messages and the opening lines, joined by "\n".
        /// </summary>
        private static string Host(string folder, params string[] verbs)
        {
            // The split drops empty lines, and the prefix tests are ordinal and case-sensitive, so
            // only lines starting exactly with Build, ErrorList or syritiaproject are removed.
            return string.Join("\n", HostProcess.Run(folder, verbs).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => !l.StartsWith("Build", StringComparison.Ordinal) && !l.StartsWith("ErrorList", StringComparison.Ordinal) && !l.StartsWith("syritiaproject", StringComparison.Ordinal)));
        }
    }
}

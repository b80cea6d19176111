/*
 * Runs safety builds through the host process on a fresh copy of the safety project for each test,
 * then inspects the printed log and the files the build writes. A build turns the code worksheet
 * of Main into POE/Main/Code.gs and stores a compile CRC as the last field of Safety.prm. In
 * Code.gs, the sections [TET], [FBS], [FPT] and [LNK] each begin with a line counting their
 * entries. Other cases edit the worksheet or its variables so that each check fails, run the
 * background check with a cancel, and read the build information.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// The safety build as the host stand-in joins it: its build engine, ST compiler and PRM store,
    /// PlcMediator, the code transformer and the build tasks of Syritia.SafetyParserImpl, on a copy of
    /// data/safety.
    /// </summary>
    public class SafetyBuildTests
    {

        /// <summary>
        /// Worksheet paths relative to a copied project.
        /// </summary>
        private static readonly string Code = Path.Combine("Safety", "Logical Elements", "Main.pou", "Code");

        private static readonly string Variables = Path.Combine("Safety", "Logical Elements", "Main.pou", "Variables");

        [Fact]
        public void BuildTransformsWorksheetIntoGsFileAndStoresCompileCrc()
        {
            var project = Copy();
            // The default target runs first, then GenerateGsFile.
            var output = Host(project, "build Safety.plcproj", "build Safety.plcproj GenerateGsFile");
            Assert.Contains("Build Build: succeeded", output);
            Assert.Contains("Build: Info: Generating the STCode worksheets", output);
            Assert.Contains("Build GenerateGsFile: succeeded", output);

            var lines = File.ReadAllLines(Path.Combine(project, "POE", "Main", "Code.gs"));
            // The header indexes of the four sections, followed by the line count as the end of
            // the last section.
            var sections = new[] { "[TET]", "[FBS]", "[FPT]", "[LNK]" }.Select(s => Array.IndexOf(lines, s)).Concat(new[] { lines.Length }).ToArray();
            for (var i = 0; i < 4; i++)
            {
                // A section's count equals the lines between its header and the next header, less
                // the header and the count line. For example, [TET] at 0 and [FBS] at 7 give 5.
                Assert.Equal(sections[i + 1] - sections[i] - 2, int.Parse(lines[sections[i] + 1]));
            }

            Assert.Contains(lines, l => l.EndsWith("\t0\tTON_S\ttimer", StringComparison.Ordinal));
            Assert.Contains(lines, l => l.EndsWith("\t10\t10\t16\t10\t1\tLT\t", StringComparison.Ordinal));
            // After the build, the last tab-separated field of Safety.prm is not 0.
            Assert.NotEqual("0", File.ReadAllText(Path.Combine(project, "Safety.prm")).Split('\t').Last().Trim());
        }

        [Theory]
        [InlineData("    count := count + i;", "    count := count + i; ok := TRUE;", "Only a single statement per line")]
        [InlineData("    alarm := ok;", "    alarm := okay;", "Unknown variable \"okay\".")]
        [InlineData("BY 2 DO", "DO", "Loop operators require a step size.")]
        [InlineData("level > 50", "level > 60", "CRC value of a code worksheet could not be retrieved or does not match its source.")]
        [InlineData("timer : TON_S;", "timer : TOFF_S;", "An exception occurred during the build. No results!")]
        [InlineData("    count := count - 100;", "    count := EXPT(count, 2);", "Could not find variable")]
        public void EachCheckLogsItsMessageAndFailsTheBuild(string text, string changed, string message)
        {
            var project = Copy();
            foreach (var file in new[] { Code, Variables }.Select(f => Path.Combine(project, f)))
            {
                // Replace runs on both files, so each case's text changes wherever it occurs,
                // whether in code or in variables.
                File.WriteAllText(file, File.ReadAllText(file).Replace(text, changed));
            }

            // The background syntax check and the build log the same error, and both fail.
            var output = Host(project, "build Safety.plcproj BackgroundSyntaxCheck", "build Safety.plcproj");
            Assert.Contains("Build: Error: " + message, output);
            Assert.Contains("Build BackgroundSyntaxCheck: failed", output);
            Assert.Contains("Build Build: failed", output);
            Assert.DoesNotContain("{", output);
        }

        [Theory]
        [InlineData("alarm := ok;", "", "4\t5\tok|4\t3\talarm")]
        [InlineData("IF ok THEN\r\n    alarm := TRUE;\r\nEND_IF;", "", "9\t3\tCode__0|10\t4\tCode__0|10\t4\tCode__1")]
        [InlineData("FOR i := 0 TO 10 BY 2 DO\r\n    count := count + i;\r\nEND_FOR;", "LT ADD ADD", "8\t3\tCode__3|4\t5\ti")]
        [InlineData("WHILE ok DO\r\n    ok := FALSE;\r\nEND_WHILE;", "", "4\t5\tok|8\t3\tCode__1")]
        [InlineData("REPEAT\r\n    ok := FALSE;\r\nUNTIL ok\r\nEND_REPEAT;", "", "8\t3\tCode__1")]
        [InlineData("CASE mode OF\r\n    1, 3..5:\r\n        ok := FALSE;\r\nEND_CASE;", "EQ GE LE AND OR", "9\t3\tCode__1")]
        [InlineData("timer(IN := run, PT := T#5s);\r\nalarm := timer.Q;", "TON_S", "4\t5\tT#5s|4\t3\talarm")]
        [InlineData("run := start AND_S NOT_S stop OR_S run;", "NOT_S AND_S OR_S", "4\t3\trun")]
        public void StatementKindsBecomeBlocksAndTexts(string code, string blocks, string texts)
        {
            var project = Copy();
            File.WriteAllText(Path.Combine(project, Code), code + "\r\n");
            // store-crc runs first because a build fails when a worksheet's CRC does not match its
            // source, as the 'level > 60' case shows.
            Assert.Contains("Build Build: succeeded", Host(project, "store-crc Safety.plcproj", "build Safety.plcproj"));

            var lines = File.ReadAllLines(Path.Combine(project, "POE", "Main", "Code.gs")).ToList();
            // FBS lines start after the header and the count line, and their seventh tab field is
            // the block type. An empty blocks string means the statement made no block lines.
            var fbs = lines.Skip(lines.IndexOf("[FBS]") + 2).TakeWhile(l => l != "[FPT]").Select(l => l.Split('\t')[6]);
            Assert.Equal(blocks, string.Join(" ", fbs));
            var tet = lines.Skip(lines.IndexOf("[TET]") + 2).TakeWhile(l => l != "[FBS]").ToList();
            // Each expected text must end some [TET] line; their order is not checked.
            Assert.All(texts.Split('|'), text => Assert.Contains(tet, l => l.EndsWith(text, StringComparison.Ordinal)));
        }

        [Fact]
        public void BackgroundCheckWritesErrorListWhichEachBuildClearsAndCancelStopsIt()
        {
            var project = Copy();
            var file = Path.Combine(project, Code);
            // A long worksheet keeps the first check running while the cancel comes a second later.
            File.WriteAllText(file, File.ReadAllText(file).Replace("alarm := ok;", "alarm := okay;") + string.Concat(Enumerable.Repeat("count := count + 1;\n", 20000)));

            // The second check starts while the first still runs and is cancelled. Then two more
            // checks run to the end before the error list is logged again.
            var output = Host(project, "check Safety.plcproj", "check Safety.plcproj", HostProcess.Pause, "cancel", "wait", "log ErrorList", "check Safety.plcproj", "wait", "check Safety.plcproj", "wait", "log ErrorList");
            // After lines holding ": Info:" or ": Error:" are dropped, exactly one line reports a
            // cancelled build and one a failed build.
            var logs = output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.Contains(": Info:") && !l.Contains(": Error:"));
            Assert.Equal(new[] { "Info: Build cancelled.", "Info: Build failed." }, logs);
        }

        [Fact]
        public void BuildInformationIsTheOpenProjects()
        {
            var output = Host(Copy(), "buildinfo Safety.plcproj");
            Assert.Contains("ProjectName = Safety", output);
            // The targets path lies in the host's folder, and the project imports it through that
            // property.
            Assert.Contains("SyritiaProjectTargetsPath = " + Path.Combine(HostProcess.Folder, "Syritia.PlcProject.targets"), output);
            Assert.Contains("DefaultTargets = Build", output);
            Assert.Contains("Imports = $(SyritiaProjectTargetsPath)", output);
            Assert.Contains("Reference Iec61131Safety.dll", output);
            Assert.Contains("CodeWorksheet Code syritiaproject:///Safety/Safety/Logical Elements/Main.pou/Code (", output);
        }

        private static string Copy()
        {
            // Each test gets its own copy of data/safety, so edits and build outputs do not carry
            // over between tests.
            return HostProcess.CopyData("safety");
        }

        private static string Host(string folder, params string[] verbs)
        {
            return HostProcess.Run(folder, verbs);
        }
    }
}

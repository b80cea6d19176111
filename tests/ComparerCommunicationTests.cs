/*
 * Checks the comparer link from two sides. One side is a host process started on the comparer
 * projects, whose child processes and pipe sockets are found by reading /proc. The other is an
 * in-process framework built from the host's config with only CJumpService and
 * ProjectComparerCommunication, and a recorder as its link service. Host verbs are answered in
 * turn, so a reply to a later verb shows the earlier ones have finished. Jump URIs in the
 * syritiaproject scheme come out as adeproject links to .gb files, keeping a fragment number and
 * dropping an empty fragment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using PrjCmp;
using Syritia.Components;
using Syritia.ProjectComparerCom;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// The engineering program's side (the host stand-in, ProjectComparerCommunication,
    /// CJumpService) and the comparer talking over their pipes.
    /// </summary>
    public class ComparerCommunicationTests
    {
        [Fact]
        public void CompareStartsTheComparerForwardsWhileItRunsAndStartsAnotherAfterItExits()
        {
            // Each compare verb is typed on the host's standard input, and replies are read from
            // its standard output.
            var host = HostProcess.Start(ComparerSession.Projects);
            try
            {
                host.StandardInput.WriteLine("compare ref/Plant.plcproj new/Plant2.plcproj");
                ComparerSession.WaitFor(() => Comparers(host).Any());
                var first = Comparers(host).Single();
                // The comparer gets the first project after /project and the second after
                // /compareto.
                Assert.EndsWith(@"ProjectComparer\ProjectComparer.exe /project ref/Plant.plcproj /compareto new/Plant2.plcproj", CommandLine(first));

                // Forwarded once the comparer listens on its pipe.
                ComparerSession.WaitFor(() => File.ReadAllText("/proc/net/unix").Contains("comparerservice." + first));
                // While the comparer runs, this compare goes to it instead of starting a process.
                // The following compare with an empty reference throws, and its reply being the
                // next line shows the forward printed nothing.
                host.StandardInput.WriteLine("compare new/Plant2.plcproj ref/Plant.plcproj");
                host.StandardInput.WriteLine("compare \"\" ref/Plant.plcproj");
                var line = host.StandardOutput.ReadLineAsync();
                Assert.True(line.Wait(20000), "The host did not answer.");
                Assert.Equal("ArgumentNullException: Value cannot be null.", line.Result);
                Assert.Equal(new[] { first }, Comparers(host));

                // Killing the comparer lets a later compare start a fresh process with a new id.
                Process.GetProcessById(first).Kill();
                Process.GetProcessById(first).WaitForExit();
                // The host learns of the exit from its Exited event.
                Thread.Sleep(1000);
                host.StandardInput.WriteLine("compare ref/Plant.plcproj new/Plant2.plcproj");
                ComparerSession.WaitFor(() => Comparers(host).Any(id => id != first));

                // The exited comparer's jump endpoint is closed once the next one's is open.
                var second = Comparers(host).Single(id => id != first);
                ComparerSession.WaitFor(() => File.ReadAllText("/proc/net/unix").Contains("jumpservice." + second));
                // The pipe named after the first comparer's id no longer answers, even for a jump
                // that the second's pipe would take.
                var oldJumps = new ChannelFactory<IJumpService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/jumpservice/" + first)).CreateChannel();
                Assert.Throws<EndpointNotFoundException>(() => oldJumps.Jump("syritiaproject:///Plant2/Plant2/Logical Elements/Main.pou/Main.fbd#"));

                // A request the running comparer's pipe does not take fails to the caller.
                var communication = Host(new List<string>()).GetComponent("ProjectComparerCommunication");
                // Setting the private comparerProcessId to the host's id makes the component treat
                // the host as its running comparer. The compare request then throws
                // EndpointNotFoundException to the caller.
                typeof(ProjectComparerCommunication).GetField("comparerProcessId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(communication, host.Id);
                Assert.Throws<EndpointNotFoundException>(() => ((IProjectComparerService)communication).CompareSolutions("ref/Plant.plcproj", "new/Plant2.plcproj"));
            }
            finally
            {
                // The host is quit only if still running, so a failing assertion does not leave it
                // behind.
                if (!host.HasExited)
                {
                    host.StandardInput.WriteLine("quit");
                    host.WaitForExit();
                }
            }
        }

        [Fact]
        public void TheHostOpensTheLinksTheComparerItStartedJumpsToAtOnceAndQuitEndsBoth()
        {
            var host = HostProcess.Start(ComparerSession.Projects);
            // The empty-reference compare prints two lines: the exception message and the
            // parameter name.
            host.StandardInput.WriteLine("compare ref/Plant.plcproj new/Plant2.plcproj");
            // The verbs run in turn: once the next one answers, the jump service is open.
            host.StandardInput.WriteLine("compare \"\" ref/Plant.plcproj");
            Assert.Equal("ArgumentNullException: Value cannot be null.", host.StandardOutput.ReadLine());
            Assert.Equal("Parameter name: referenceProject", host.StandardOutput.ReadLine());
            var comparer = Process.GetProcessById(Comparers(host).Single());

            // What the comparer's Edit.EditSource sends for a worksheet entry and an object entry.
            var jumpService = new ChannelFactory<IJumpService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/jumpservice/" + comparer.Id)).CreateChannel();
            // The jumps run on a task so a host that never answers fails after ten seconds instead
            // of blocking.
            var jumps = Task.Run(() =>
            {
                jumpService.Jump("syritiaproject:///Plant2/Plant2/Logical Elements/Main.pou/Main.fbd#");
                jumpService.Jump("syritiaproject:///Plant2/Plant2/Logical Elements/Main.pou/Main.fbd#9");
            });
            Assert.True(jumps.Wait(10000), "The host did not take the jumps.");
            // The empty fragment is dropped, while #9 is kept on the same link.
            Assert.Equal("Open adeproject:///Plant2/POE/Main/Main.gb", host.StandardOutput.ReadLine());
            Assert.Equal("Open adeproject:///Plant2/POE/Main/Main.gb#9", host.StandardOutput.ReadLine());

            host.StandardInput.WriteLine("quit");
            // Quit must end both the host and the comparer it started.
            Assert.True(host.WaitForExit(20000) && comparer.WaitForExit(20000), "Quit did not end the host and its comparer.");
        }

        [Fact]
        public void EditSourceSendsTheLinkOfTheWorksheetAndOfTheObjectAndIsHiddenWithoutHost()
        {
            var links = new List<string>();
            var host = Host(links);
            Assert.IsType<CJumpService>(host.GetService<IJumpService>());
            var communication = host.GetComponent("ProjectComparerCommunication");
            // openJumpService is invoked through reflection so the jump endpoint is named after
            // this test process, which also runs the comparer session.
            var jumpHost = (ServiceHost)typeof(ProjectComparerCommunication).GetMethod("openJumpService", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(communication, new object[] { Process.GetCurrentProcess().Id.ToString() });
            using (var session = new ComparerSession())
            {
                session.Compare(Path.Combine(ComparerSession.Projects, "ref/Plant.plcproj"), Path.Combine(ComparerSession.Projects, "new/Plant2.plcproj"));
                var worksheet = ComparerSession.Ui(() => session.Mediator.RootScript.Entries.First());
                var block = ComparerSession.Ui(() => worksheet.Entries.Single(e => e.Description == "Inserting Function block 'F_TRIG_1 : F_TRIG'"));
                var commands = session.Framework.GetService<ISyritiaCommandManager>();

                ComparerSession.Ui(() => commands.Execute("Edit.EditSource", null, worksheet));
                ComparerSession.Ui(() => commands.Execute("Edit.EditSource", null, block));
                // An entry's object id is looked up in its own worksheet, whichever is selected.
                WorksheetCompareTests.Select(session, "Updating Code worksheet 'Lamp'");
                ComparerSession.Ui(() => commands.Execute("Edit.EditSource", null, worksheet.Entries.Single(e => e.Description == "Inserting Connection 'F_TRIG_1.Q -> Alarm'")));
                // The worksheet entry opens the bare link, and the two object entries add their
                // ids #9 and #6.
                Assert.Equal(new[] { "adeproject:///Plant2/POE/Main/Main.gb", "adeproject:///Plant2/POE/Main/Main.gb#9", "adeproject:///Plant2/POE/Main/Main.gb#6" }, links);

                // With the endpoint closed, Edit.EditSource becomes invisible and sends nothing,
                // so the count stays at three.
                jumpHost.Close();
                ComparerSession.Ui(() => commands.Execute("Edit.EditSource", null, worksheet));
                Assert.Equal(CommandStates.Invisible, ComparerSession.Ui(() => commands.QueryState("Edit.EditSource", null, worksheet)));
                Assert.Equal(3, links.Count);
            }
        }

        /// <summary>
        /// In the third row, the second path segment Plant names the project and Logical Elements
        /// becomes POE. Motors/Lamp.pou/Lamp.ld#3 becomes Motors/Lamp/Lamp.gb#3, and the escaped
        /// space and mixed-case scheme are accepted.
        /// </summary>
        [Theory]
        [InlineData("syritiaproject:///Plant/Plant/Logical Elements/Main.pou/Main.fbd#12", "adeproject:///Plant/POE/Main/Main.gb#12")]
        [InlineData("syritiaproject:///Plant/Plant/Logical Elements/Main.pou/Main.fbd#", "adeproject:///Plant/POE/Main/Main.gb")]
        [InlineData("SyritiaProject:///Plant(2)/Plant/Logical%20Elements/Motors/Lamp.pou/Lamp.ld#3", "adeproject:///Plant/POE/Motors/Lamp/Lamp.gb#3")]
        public void JumpOpensTheEngineeringProgramsLinkOfTheWorksheet(string destinationUri, string link)
        {
            var links = new List<string>();

            ((IJumpService)Host(links).GetComponent("CJumpService")).Jump(destinationUri);

            Assert.Equal(new[] { link }, links);
        }

        /// <summary>
        /// The host stand-in's framework with its two comparer components in the order its .config
        /// lists them; its link service records what it is asked to open.
        /// </summary>
        private static SyritiaComponentFramework Host(List<string> links)
        {
            // A new syritia element gets only the two comparer components from the host's config.
            var document = new XmlDocument();
            document.Load(Path.Combine(HostProcess.Folder, "EngineeringHost.exe.config"));
            var configuration = document.CreateElement("syritia");
            var components = configuration.AppendChild(document.CreateElement("components"));
            // ToList is needed because AppendChild moves each element out of the config's child
            // list, which would otherwise change while being enumerated.
            foreach (var component in document.DocumentElement["syritia"]["components"].ChildNodes.OfType<XmlElement>()
                .Where(c => c.GetAttribute("name") == "CJumpService" || c.GetAttribute("name") == "ProjectComparerCommunication").ToList())
            {
                components.AppendChild(component);
            }

            var host = new SyritiaComponentFramework(configuration);
            // The recorder is in the container before Init, so it is present when the components
            // initialize.
            host.GetService<IServiceContainer>().AddService(typeof(IProjectLinkService), new LinkRecorder(links));
            host.Init();
            return host;
        }

        /// <summary>
        /// The comparers the host started: its child processes running ProjectComparer.exe.
        /// </summary>
        private static List<int> Comparers(Process host)
        {
            var comparers = new List<int>();
            // Each numeric /proc folder is a process. Its parent id is the second field after the
            // last ')' in stat. For example, " S 1234 ..." splits on spaces into "", "S", "1234",
            // giving 1234 at index 2. Splitting on the last ')' copes with process names that
            // contain spaces or brackets.
            foreach (var folder in Directory.GetDirectories("/proc"))
            {
                int id;
                try
                {
                    if (int.TryParse(Path.GetFileName(folder), out id) && CommandLine(id).Contains("ProjectComparer.exe")
                        && File.ReadAllText(Path.Combine(folder, "stat")).Split(')').Last().Split(' ')[2] == host.Id.ToString())
                    {
                        comparers.Add(id);
                    }
                }
                catch (IOException)
                {
                }
            }

            return comparers;
        }

        private static string CommandLine(int id)
        {
            // cmdline separates arguments with NUL characters, so they are joined with spaces and
            // the trailing one trimmed.
            return File.ReadAllText("/proc/" + id + "/cmdline").Replace('\0', ' ').Trim();
        }

        /// <summary>
        /// Appends each opened link to the test's list in call order.
        /// </summary>
        private class LinkRecorder : IProjectLinkService
        {
            private readonly List<string> links;

            public LinkRecorder(List<string> links)
            {
                this.links = links;
            }

            public void Open(string link)
            {
                this.links.Add(link);
            }
        }
    }
}

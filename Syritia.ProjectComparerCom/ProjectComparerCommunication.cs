/*
 * Launches an external comparer tool as a child process and links it to this host over named
 * pipes. The first comparison request starts the tool with both projects on its command line,
 * opens a jump endpoint named after the tool's process ID and registers that ID. Later requests,
 * while the tool still runs, go to the tool's own comparer pipe. When the tool exits, its ID is
 * unregistered and cleared, so the next request starts it again.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Reflection;
using Syritia.Components;

namespace Syritia.ProjectComparerCom {
    /// <summary>
    /// Single instance mode is required because the service host is built around this existing
    /// object rather than creating instances itself.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ProjectComparerCommunication : SyritiaComponent, IProjectComparerService, IJumpService {
 
        private const string ProjectComparerExePath = @"ProjectComparer\ProjectComparer.exe";
        private ServiceHost serviceHost;
        /// <summary>
        /// Holds a value only while the tool process is running; it decides whether
        /// CompareSolutions starts the tool or forwards to it.
        /// </summary>
        private int? comparerProcessId;


        public override void Initialize() {
            // Hooks termination so an open jump endpoint is closed when the framework shuts down.
            base.ComponentFramework.Terminated += new EventHandler(ComponentFramework_Terminated);
        }

        private IJumpService JumpService {
            // Resolved through GetService on every access, not cached.
            get { return (IJumpService)GetService(typeof(IJumpService)); }
        }

        private void ComponentFramework_Terminated(object sender, EventArgs e) {
            if (serviceHost != null) {
                serviceHost.Close();
            }
        }

        public void CompareSolutions(string referenceProject, string compareToProject) {
            // An empty string is rejected as well, with the same exception type as null.
            if (string.IsNullOrEmpty(referenceProject))
                throw new ArgumentNullException("referenceProject");
            if (string.IsNullOrEmpty(compareToProject))
                throw new ArgumentNullException("compareToProject");

            if (!comparerProcessId.HasValue) {
                ProcessStartInfo startInfo = new ProcessStartInfo {
                    Arguments = string.Format(CultureInfo.InvariantCulture, "/project \"{0}\" /compareto \"{1}\"", referenceProject, compareToProject),
                    FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), ProjectComparerExePath),     
                };
                
                Process process = Process.Start(startInfo);
                // Without this the Exited event is never raised, and the stored ID would never be
                // cleared.
                process.EnableRaisingEvents = true;
                comparerProcessId = process.Id;
                process.Exited += new EventHandler(process_Exited);

                // The jump endpoint name carries the tool's process ID, so the tool can find the
                // host that started it. The endpoint of a tool that has exited is closed first.
                if (serviceHost != null) {
                    serviceHost.Close();
                }
                serviceHost = openJumpService(comparerProcessId.Value.ToString(CultureInfo.InvariantCulture));
                RegisterProcessId(comparerProcessId.Value);
            }
            else {
                compareProjects(referenceProject, compareToProject, comparerProcessId.Value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private static void compareProjects(string referenceProject, string compareToProject, string procId) {
            ChannelFactory<IProjectComparerService> factory = new ChannelFactory<IProjectComparerService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/comparerservice/" + procId));

            try {
                IProjectComparerService channel = factory.CreateChannel();
                // A CommunicationException here, as when the tool's pipe is not reachable, reaches
                // the caller, since the comparison request was not delivered.
                channel.CompareSolutions(referenceProject, compareToProject);
                factory.Close();
            }
            catch (CommunicationException) {
                // Abort, not Close, because a faulted factory can throw again on Close.
                factory.Abort();
                throw;
            }
        }
        
        private ServiceHost openJumpService(string procId) {
            Uri baseAddress = new Uri("net.pipe://localhost/jumpservice/" + procId);
            ServiceHost sHost = new ServiceHost(this, baseAddress);
            // An unlimited receive timeout keeps an idle session from the tool open for as long as
            // it runs.
            NetNamedPipeBinding binding = new NetNamedPipeBinding { ReceiveTimeout = TimeSpan.MaxValue };
            sHost.AddServiceEndpoint(typeof(IJumpService), binding, "");
            sHost.Open();
            return sHost;
        }

        private void process_Exited(object sender, EventArgs e) {
            Process process = (Process)sender;
            process.Exited -= new EventHandler(process_Exited);
            // Unregisters before clearing the field, since the ID is read from it here.
            UnregisterProcessId(comparerProcessId.Value);
            comparerProcessId = null;
        }

        public void Jump(string destinationUri) {
            // Jump requests are relayed to the IJumpService resolved from the host.
            JumpService.Jump(destinationUri);
        }

        public void RegisterProcessId(int id) {
            JumpService.RegisterProcessId(id);
        }

        public void UnregisterProcessId(int id) {
            JumpService.UnregisterProcessId(id);
        }
    }
}

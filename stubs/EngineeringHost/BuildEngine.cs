// Stand-in: the engineering program's build engine behind ICompilerManager. It builds one target
// of the open project after another on its build thread: the items, properties and imports come
// from IBuildInformationService; the imported targets files (Syritia.PlcProject.targets) give each
// target's tasks in order, with their parameters; each task run is traced as a Verbose message.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Components;

namespace EngineeringHost
{
    /// <summary>
    /// A targets file is &lt;Project&gt; with &lt;UsingTask TaskName="Namespace.Class"
    /// AssemblyName="..."/&gt; and &lt;Target Name="..." DependsOnTargets="a;b"&gt; elements; a
    /// target's child elements are its tasks by class name, their attributes the task's input
    /// parameters: "@(Type)" the build items of a type, other text with "$(Property)" replaced.
    /// </summary>
    internal class BuildEngine : ICompilerManager, ISynchronizeInvoke
    {
        private readonly IServiceProvider services;

        private readonly List<Build> queue = new List<Build>();

        private bool suspended;

        private Build current;

        public BuildEngine(IServiceProvider services)
        {
            this.services = services;
            new Thread(this.Run) { IsBackground = true, Name = "Build" }.Start();
        }

        public event CancelEventHandler BeforeCompile;

        public event EventHandler<EventArgs> AfterCompile;

        public CompilerProject CurrentCompilerProject { get; private set; }

        /// <summary>
        /// The project tree as the last build left it.
        /// </summary>
        public ContentNodeDescription CurrentProjectStructure { get; private set; }

        public CompilerState CurrentState
        {
            get { return this.current == null ? CompilerState.Idle : CompilerState.Compiling; }
        }

        public string CurrentBuild
        {
            get { return this.current == null ? null : this.current.Target; }
        }

        /// <summary>
        /// The console host has no UI thread: build tasks change the project on the build thread.
        /// </summary>
        public bool InvokeRequired
        {
            get { return false; }
        }

        public IAsyncResult BeginBuild(string target, IMessageLog2 messageLog, IDictionary<string, string> properties, AsyncCallback callback, object state)
        {
            var build = new Build(target, messageLog, properties, callback, state);
            lock (this.queue)
            {
                this.queue.Add(build);
                Monitor.PulseAll(this.queue);
            }

            return build;
        }

        public bool EndBuild(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (bool)((Build)result).Result;
        }

        public void SuspendBuildQueue()
        {
            lock (this.queue)
            {
                this.suspended = true;
            }
        }

        public void ResumeBuildQueue()
        {
            lock (this.queue)
            {
                this.suspended = false;
                Monitor.PulseAll(this.queue);
            }
        }

        /// <summary>
        /// The running build stops before its next task and fails.
        /// </summary>
        public void CancelCurrentBuild()
        {
            var build = this.current;
            if (build != null)
            {
                build.Cancelled = true;
            }
        }

        public void ClearBuildQueue(string target)
        {
            lock (this.queue)
            {
                foreach (var build in this.queue.Where(b => b.Target == target).ToList())
                {
                    this.queue.Remove(build);
                    build.Complete(false);
                }
            }
        }

        /// <summary>
        /// Waits until the queued builds are done.
        /// </summary>
        public void WaitIdle()
        {
            lock (this.queue)
            {
                while (this.queue.Count > 0 || this.current != null)
                {
                    Monitor.Wait(this.queue);
                }
            }
        }

        public object Invoke(Delegate method, object[] args)
        {
            // The delegate runs on the calling thread and is not marshalled to another thread, as
            // the ISynchronizeInvoke contract describes for Invoke; an exception it throws reaches
            // the caller wrapped in a TargetInvocationException by DynamicInvoke.
            return method.DynamicInvoke(args);
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            // The ISynchronizeInvoke contract has BeginInvoke return at once and run the delegate
            // later on another thread. Here the delegate runs to its end on the caller's thread
            // before BeginInvoke returns, so the returned result is already complete when
            // EndInvoke reads it. An exception from the delegate leaves BeginInvoke itself.
            var result = new Build(null, null, null, null, null);
            result.Complete(method.DynamicInvoke(args));
            return result;
        }

        public object EndInvoke(IAsyncResult result)
        {
            return ((Build)result).Result;
        }

        private void Run()
        {
            while (true)
            {
                lock (this.queue)
                {
                    while (this.suspended || this.queue.Count == 0)
                    {
                        Monitor.Wait(this.queue);
                    }

                    this.current = this.queue[0];
                    this.queue.RemoveAt(0);
                }

                var build = this.current;
                var success = this.Execute(build);
                lock (this.queue)
                {
                    this.current = null;
                    Monitor.PulseAll(this.queue);
                }

                build.Complete(success);
            }
        }

        private bool Execute(Build build)
        {
            var cancel = new CancelEventArgs();
            this.BeforeCompile?.Invoke(this, cancel);
            if (cancel.Cancel)
            {
                return false;
            }

            var information = (IBuildInformationService)this.services.GetService(typeof(IBuildInformationService));
            var context = new BuildContext(this, build.Log, information.GetProperties());
            // The program's background syntax check is the build of that target.
            context.Properties["BackgroundSyntaxCheckActive"] = (build.Target == "BackgroundSyntaxCheck").ToString();
            foreach (var property in build.Properties ?? new Dictionary<string, string>())
            {
                context.Properties[property.Key] = property.Value;
            }

            foreach (var item in information.GetBuildItems())
            {
                context.AddItem(item);
            }

            bool success;
            try
            {
                var files = information.GetImports().Select(i => XDocument.Load(context.Expand(i)).Root).ToList();
                success = this.RunTarget(files, build.Target, context, build);
            }
            catch (Exception e)
            {
                build.Log.Message(e.GetType().Name + ": " + e.Message, MessageSeverity.Error);
                success = false;
            }

            // The streams the build's items were read from are closed when it ends.
            foreach (var stream in context.Items.Values.SelectMany(items => items).Select(item => item.Data).OfType<Stream>())
            {
                stream.Dispose();
            }

            IList<BuildItem> projects;
            if (context.Items.TryGetValue("CompilerProject", out projects))
            {
                this.CurrentCompilerProject = (CompilerProject)projects[0].Data;
            }

            if (context.Items.TryGetValue("ProjectStructure", out projects))
            {
                this.CurrentProjectStructure = (ContentNodeDescription)projects[0].Data;
            }

            build.Log.Message(build.Cancelled ? "Build cancelled." : success ? "Build succeeded." : "Build failed.");
            this.AfterCompile?.Invoke(this, EventArgs.Empty);
            return success;
        }

        private bool RunTarget(IList<XElement> files, string name, BuildContext context, Build build)
        {
            var target = files.SelectMany(f => f.Elements("Target")).FirstOrDefault(t => (string)t.Attribute("Name") == name);
            if (target == null)
            {
                throw new ArgumentException("The target '" + name + "' does not exist.");
            }

            foreach (var dependency in ((string)target.Attribute("DependsOnTargets") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!this.RunTarget(files, dependency.Trim(), context, build))
                {
                    return false;
                }
            }

            foreach (var element in target.Elements())
            {
                var usingTask = files.SelectMany(f => f.Elements("UsingTask")).First(u => ((string)u.Attribute("TaskName")).Split('.').Last() == element.Name.LocalName);
                var task = (IBuildTask)Activator.CreateInstance(Type.GetType((string)usingTask.Attribute("TaskName") + ", " + (string)usingTask.Attribute("AssemblyName"), true));
                context.InputParameters.Clear();
                foreach (var parameter in element.Attributes())
                {
                    var items = Regex.Match(parameter.Value, @"^@\((\w+)\)$");
                    context.InputParameters[parameter.Name.LocalName] = !items.Success ? context.Expand(parameter.Value)
                        : (object)CompileTask.Items(context, items.Groups[1].Value);
                }

                context.MessageLog.Message(element.Name.LocalName, MessageSeverity.Verbose);
                if (build.Cancelled || !task.Execute(context))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A queued build; as the result of BeginInvoke, a finished call.
        /// </summary>
        private class Build : IAsyncResult
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);

            private readonly AsyncCallback callback;

            public Build(string target, IMessageLog2 log, IDictionary<string, string> properties, AsyncCallback callback, object state)
            {
                this.Target = target;
                this.Log = log;
                this.Properties = properties;
                this.callback = callback;
                this.AsyncState = state;
            }

            public string Target { get; private set; }

            public IMessageLog2 Log { get; private set; }

            public IDictionary<string, string> Properties { get; private set; }

            public bool Cancelled { get; set; }

            public object Result { get; private set; }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return this.done; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return this.done.WaitOne(0); }
            }

            public void Complete(object result)
            {
                this.Result = result;
                this.done.Set();
                this.callback?.Invoke(this);
            }
        }

        private class BuildContext : IBuildContext
        {
            private readonly BuildEngine engine;

            public BuildContext(BuildEngine engine, IMessageLog2 messageLog, IDictionary<string, string> properties)
            {
                this.engine = engine;
                this.MessageLog = messageLog;
                this.Properties = properties;
                this.Items = new Dictionary<string, IList<BuildItem>>();
                this.InputParameters = new Dictionary<string, object>();
            }

            public IDictionary<string, IList<BuildItem>> Items { get; private set; }

            public IDictionary<string, object> InputParameters { get; private set; }

            public IDictionary<string, string> Properties { get; private set; }

            public IMessageLog2 MessageLog { get; private set; }

            public void AddItem(BuildItem item)
            {
                IList<BuildItem> items;
                if (!this.Items.TryGetValue(item.BuildItemType, out items))
                {
                    items = new List<BuildItem>();
                    this.Items.Add(item.BuildItemType, items);
                }

                items.Add(item);
            }

            /// <summary>
            /// The build thread's invoker, else the host's services.
            /// </summary>
            public object GetService(Type serviceType)
            {
                return serviceType == typeof(ISynchronizeInvoke) ? this.engine : this.engine.services.GetService(serviceType);
            }

            public string Expand(string text)
            {
                return Regex.Replace(text, @"\$\((\w+)\)", m => this.Properties.ContainsKey(m.Groups[1].Value) ? this.Properties[m.Groups[1].Value] : string.Empty);
            }
        }
    }
}

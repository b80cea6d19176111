// Stand-in: the engineering program's side of the safety build. It registers its build engine,
// CRC utility, PRM store and storage access with the framework and with AFHost, prints the
// message logs, and runs the build jobs on a project: build, background check, cancel, build
// information, a library the build read, and the ST editor's storing of a worksheet's source CRC.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Syritia.AFIntegration;
using Syritia.Compiler;
using Syritia.Components;
using Syritia.Prm;
using Syritia.Project;
using Syritia.Project.Implementation;
using Syritia.ST.AFIntegration;
using Syritia.Utilities;

namespace EngineeringHost
{
    internal static class SafetyBuild
    {
        private static PrmStore prmStore;

        /// <summary>
        /// The program's framework, which the host's verbs use.
        /// </summary>
        internal static SyritiaComponentFramework Framework { get; private set; }

        /// <summary>
        /// Adds the host's build services, its solution manager and the plug-in's PlcMediator and
        /// AFIntegrationHelper; called before the framework initializes the components.
        /// </summary>
        public static void Register(SyritiaComponentFramework componentFramework)
        {
            Framework = componentFramework;
            Framework.Add(new SolutionManager());
            Framework.Add(new PlcMediator());
            Framework.Add(new AFIntegrationHelper());
            prmStore = new PrmStore(Framework);
            var engine = new BuildEngine(Framework);
            engine.AfterCompile += (s, e) => prmStore.Save();
            var container = Framework.GetService<IServiceContainer>();
            container.AddService(typeof(ICompilerManager), engine);
            container.AddService(typeof(IUtility), new Utility());
            container.AddService(typeof(IPrmStore), prmStore);
            container.AddService(typeof(ICompilerUtilityService), new CompilerUtilities(engine));
            container.AddService(typeof(IUtilityStorageAccess), new StorageAccess());
            AFHost.ServiceProvider = Framework;
            ((MessageLogs)Framework.GetService<IMessageLogs2>()).MessageWritten += (s, m) => Console.WriteLine(((MessageLogs.MessageLog)s).Name + ": " + m);
        }

        /// <summary>
        /// build &lt;project&gt; [target]: builds the target, by default the project's first.
        /// </summary>
        public static void Build(string[] args)
        {
            Open(args[0]);
            var target = args.ElementAtOrDefault(1) ?? Framework.GetService<IBuildInformationService>().GetDefaultTargets().First();
            Console.WriteLine("Build " + target + ": " + (Framework.GetService<ICompilerService>().Compile(target) ? "succeeded" : "failed"));
        }

        /// <summary>
        /// check &lt;project&gt;: starts the background syntax check.
        /// </summary>
        public static void Check(string[] args)
        {
            Open(args[0]);
            Framework.GetService<ICompilerService>().StartCompiler("BackgroundSyntaxCheck");
        }

        public static void Cancel(string[] args)
        {
            Framework.GetService<ICompilerService>().CancelBackgroundCompiler();
        }

        /// <summary>
        /// wait: until the queued builds are done.
        /// </summary>
        public static void Wait(string[] args)
        {
            ((BuildEngine)Framework.GetService<ICompilerManager>()).WaitIdle();
        }

        /// <summary>
        /// log &lt;name&gt;: the messages of a log since it was last cleared.
        /// </summary>
        public static void Log(string[] args)
        {
            foreach (var message in ((MessageLogs.MessageLog)Framework.GetService<IMessageLogs2>().GetMessageLog(args[0])).Messages)
            {
                Console.WriteLine(message);
            }
        }

        /// <summary>
        /// buildinfo &lt;project&gt;: the properties, targets, imports and items the build gets.
        /// </summary>
        public static void BuildInfo(string[] args)
        {
            Open(args[0]);
            var information = Framework.GetService<IBuildInformationService>();
            Console.WriteLine(string.Join(Environment.NewLine, information.GetProperties().Select(p => p.Key + " = " + p.Value)));
            Console.WriteLine("DefaultTargets = " + string.Join(";", information.GetDefaultTargets()));
            Console.WriteLine("Imports = " + string.Join(";", information.GetImports()));
            foreach (var item in information.GetBuildItems())
            {
                var text = string.Empty;
                if (item.BuildItemType.EndsWith("Worksheet", StringComparison.Ordinal))
                {
                    information.QueryBuildItemData(item);
                    using (var reader = new StreamReader((Stream)item.Data, Encoding.UTF8))
                    {
                        text = " (" + reader.ReadToEnd().Length + " characters)";
                    }
                }

                Console.WriteLine(item.BuildItemType + " " + item.Name + " " + item.Uri + text);
            }
        }

        /// <summary>
        /// library &lt;name&gt;: a library as the last build knows it: its node in the project tree
        /// and its POUs with their kind, safe-type flag and variables.
        /// </summary>
        public static void Library(string[] args)
        {
            var engine = (BuildEngine)Framework.GetService<ICompilerManager>();
            Func<ContentNodeDescription, IEnumerable<ContentNodeDescription>> tree = null;
            tree = n => new[] { n }.Concat(n.Childs.SelectMany(tree));
            foreach (var node in tree(engine.CurrentProjectStructure).Where(n => n.Name == args[0] && n.Type.EndsWith("Reference", StringComparison.Ordinal)))
            {
                Console.WriteLine(node.Type + " " + node.Uri);
            }

            foreach (var pou in engine.CurrentCompilerProject.Libraries[args[0]].ProgramOrganizationUnits)
            {
                Console.WriteLine(pou.Kind + " " + pou.Name + (pou.IsSafeType ? " safe" : string.Empty));
                foreach (var variable in pou.VariableWorksheets.SelectMany(w => w.Variables))
                {
                    Console.WriteLine("    " + variable.Kind + " " + variable + " " + variable.Address);
                }
            }
        }

        /// <summary>
        /// store-crc &lt;project&gt;: stores the source CRC of each ST worksheet, as the ST editor
        /// does when it saves one: CRC-32 of the text without comments.
        /// </summary>
        public static void StoreCrc(string[] args)
        {
            Open(args[0]);
            var solution = Framework.GetService<ISolutionManagerService>().ActiveSolution;
            foreach (var node in solution.Content.TraverseTree().Where(n => n.NodeType == "CodeWorksheet" && (string)n.GetUserDataValue("Type") == ".st"))
            {
                var utility = new Utility();
                using (var reader = new StreamReader(node.OpenRead(), Encoding.UTF8))
                {
                    utility.CalculateCrc32FromUnicodeString(Regex.Replace(reader.ReadToEnd(), @"\(\*[\d\D]*?\*\)", string.Empty));
                }

                unsafe
                {
                    prmStore.GetNode(Path.GetFileNameWithoutExtension(node.Parent.Name), node.Name)->Crc = utility.ActualCrc32;
                }

                Console.WriteLine(node.CreateUri() + ": " + utility.ActualCrc32);
            }

            prmStore.Save();
        }

        /// <summary>
        /// The worksheet's URI in the project, which becomes the active solution; node paths are
        /// below the project, e.g. "/Logical Elements/Main.pou/Code". As in the engineering
        /// program, a compiler project is loaded before an editor opens: the "Compile" target's,
        /// unless a build left one.
        /// </summary>
        internal static Uri WorksheetUri(string project, string nodePath)
        {
            Open(project);
            var compiler = Framework.GetService<ICompilerManager>();
            if (compiler.CurrentCompilerProject == null)
            {
                compiler.EndBuild(compiler.BeginBuild("Compile", Framework.GetService<IMessageLogs2>().GetMessageLog("ErrorList"), null, null, null));
            }

            var solution = Framework.GetService<ISolutionManagerService>().ActiveSolution;
            return new Uri(solution.Content.Nodes[0].CreateUri().OriginalString + "/" + nodePath.TrimStart('/'));
        }

        /// <summary>
        /// Makes the project file the active solution, unless it is, with the POE folder of each
        /// POU for its graphical data.
        /// </summary>
        internal static void Open(string path)
        {
            var solutions = Framework.GetService<ISolutionManagerService>();
            var file = Path.GetFullPath(path);
            if (solutions.ActiveSolution == null || solutions.ActiveSolution.SolutionStorage.StoragePath != file)
            {
                solutions.ActiveSolution?.Close();
                var storage = Framework.GetService<ISolutionStorageService>().OpenStorage("FileBased", path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                solutions.ActiveSolution = solutions.OpenSolution(storage);
            }

            foreach (var pou in solutions.ActiveSolution.Content.TraverseTree().Where(n => n.NodeType == "ProgramOrganizationUnit"))
            {
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(file), "POE", Path.GetFileNameWithoutExtension(pou.Name)));
            }
        }
    }
}

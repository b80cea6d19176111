// Stand-in: the engineering program that hosts the plug-in components. It creates the real
// Syritia.Components framework with the components its .config lists, supplies the host's own
// services and runs a verb per hosted job, from its command line and then from its console.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PrjCmp;
using Syritia.Components;

namespace EngineeringHost
{
    internal static class Program
    {
        private static SyritiaComponentFramework framework;

        /// <summary>
        /// The hosted jobs by verb; "quit" ends the console.
        /// </summary>
        private static readonly Dictionary<string, Verb> verbs = new Dictionary<string, Verb>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "compare",
                new Verb("<reference.plcproj> <compareTo.plcproj>", a => framework.GetService<IProjectComparerService>().CompareSolutions(a.ElementAtOrDefault(0), a.ElementAtOrDefault(1)))
            },
            { "build", new Verb("<project.plcproj> [target]", SafetyBuild.Build) },
            { "check", new Verb("<project.plcproj>", SafetyBuild.Check) },
            { "cancel", new Verb(string.Empty, SafetyBuild.Cancel) },
            { "wait", new Verb(string.Empty, SafetyBuild.Wait) },
            { "log", new Verb("<Build|ErrorList>", SafetyBuild.Log) },
            { "buildinfo", new Verb("<project.plcproj>", SafetyBuild.BuildInfo) },
            { "library", new Verb("<library>", SafetyBuild.Library) },
            { "store-crc", new Verb("<project.plcproj>", SafetyBuild.StoreCrc) },
            {
                "editor",
                new Verb("open <project.plcproj> <node path>[?InstancePath=<path>] | edit <old> <new> | save | revert | close | text | contexts", SafetyEditor.Editor)
            },
            { "value", new Verb("<from|from-eu|to|to-eu> <data type> <text>", SafetyEditor.Value) },
            { "resource", new Verb("<icon <id> [<width> <height>]|string <id>>", SafetyEditor.Resource) },
            {
                "solution",
                new Verb("template <file> | open <file> [Read|ReadWrite] | save | saveas <file> [true] | close | add-pou <kind> <language> <parent> | add-worksheet <language> <target> | add-library <name> <parent> | read <node> | write <node> <text>", SafetyEditor.Solution)
            },
            { "convert-fbd", new Verb("<file.fbd>", SafetyEditor.ConvertFbd) },
            {
                "authorize",
                new Verb("<ProjectPasswordAuthorization|UserManagerAuthorization> <activity> <level>", PartVerbs.Authorize)
            },
            {
                "password",
                new Verb("<CPwdMngWrapper method> [true|false ...]", PartVerbs.Password)
            },
            {
                "formats",
                new Verb("<assembly file> <type>", PartVerbs.Formats)
            },
            {
                "st",
                new Verb("open <project.plcproj> <node path> | drop <POU> <.pt file> <line> <column> [format ...] | type <line> <column> <keys> | wait <ms> | hash <line> | checked | passed | readonly | writable | writeaccess <true|false> | viewstate [value] | marks | online | print [preview|host] | addin", StWorkbench.St)
            },
            {
                "online",
                new Verb("<subscribe|delete> <variable>... | <set|write> <variable> <value> | values", OnlineDebugger.Online)
            },
        };

        private static void Main(string[] args)
        {
            framework = new SyritiaComponentFramework();
            framework.GetService<IServiceContainer>().AddService(typeof(IProjectLinkService), new ConsoleLinkService());
            SafetyBuild.Register(framework);
            framework.Init();

            // The main thread processes the window messages, so that calls the services dispatch
            // to it run; the verbs are read and run on a thread of their own.
            var mainThread = new WindowsFormsSynchronizationContext();
            new Thread(() =>
            {
                var line = args;
                while (line != null && !(line.Length == 1 && line[0].Equals("quit", StringComparison.OrdinalIgnoreCase)))
                {
                    if (line.Length > 0)
                    {
                        run(line);
                    }

                    var text = Console.ReadLine();
                    line = text == null ? null : Regex.Matches(text, "\"([^\"]*)\"|\\S+").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
                }

                mainThread.Post(state => Application.ExitThread(), null);
            }) { IsBackground = true, Name = "Console" }.Start();
            Application.Run();

            framework.Terminate();
            PartVerbs.Release();
        }

        /// <summary>
        /// Runs one verb with its arguments; an error is shown and the console goes on.
        /// </summary>
        private static void run(string[] line)
        {
            Verb verb;
            if (!verbs.TryGetValue(line[0], out verb))
            {
                Console.WriteLine(string.Join(Environment.NewLine, verbs.Select(v => v.Key + " " + v.Value.Arguments)) + Environment.NewLine + "quit");
                return;
            }

            try
            {
                verb.Run(line.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        private class Verb
        {
            public Verb(string arguments, Action<string[]> run)
            {
                this.Arguments = arguments;
                this.Run = run;
            }

            public string Arguments { get; private set; }

            public Action<string[]> Run { get; private set; }
        }

        /// <summary>
        /// Opening an item of the project is shown as the link asked for.
        /// </summary>
        private class ConsoleLinkService : IProjectLinkService
        {
            public void Open(string link)
            {
                Console.WriteLine("Open " + link);
            }
        }
    }
}

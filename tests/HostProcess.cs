using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Syritia.Tests
{
    /// <summary>
    /// The engineering-program stand-in as a user runs it: its verbs typed on its console.
    /// </summary>
    internal static class HostProcess
    {
        public static readonly string Folder = Path.GetDirectoryName(ComparerSession.Folder);

        /// <summary>
        /// Not a verb: the user waits a second before typing the next one.
        /// </summary>
        public const string Pause = "(pause)";

        /// <summary>
        /// A copy of folders under tests/data, merged, so a test may change it.
        /// </summary>
        public static string CopyData(params string[] names)
        {
            var target = Path.Combine(Path.GetTempPath(), names[0] + Guid.NewGuid().ToString("N"));
            foreach (var name in names)
            {
                var source = Path.Combine(ComparerSession.Folder, "data", name);
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    var copy = target + file.Substring(source.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            }

            return target;
        }

        /// <summary>
        /// Starts the host in a folder (or the current one), its console redirected.
        /// </summary>
        public static Process Start(string folder)
        {
            var start = new ProcessStartInfo(Path.Combine(Folder, "EngineeringHost.exe"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            if (folder != null)
            {
                start.WorkingDirectory = folder;
            }

            return Process.Start(start);
        }

        /// <summary>
        /// Runs the verbs in a folder (or the current one), as typed; returns what the host printed.
        /// </summary>
        public static string Run(string folder, params string[] verbs)
        {
            using (var host = Start(folder))
            {
                foreach (var verb in verbs)
                {
                    if (verb == Pause)
                    {
                        host.StandardInput.Flush();
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        host.StandardInput.Write(verb + "\n");
                    }
                }

                host.StandardInput.Close();
                var output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                return output;
            }
        }
    }
}

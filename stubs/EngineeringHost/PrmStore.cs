// Stand-in: the engineering program's PRM store. It keeps per worksheet of a POU the CRC of the
// worksheet's stored source (written when the ST editor saves it) and the CRC of its compiled
// graphical data, as native records; with the project they are kept in "<project>.prm" beside
// the project file, one "POU<TAB>worksheet<TAB>Crc<TAB>CompileCrc" line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Syritia.Prm;
using Syritia.Project;

namespace EngineeringHost
{
    internal unsafe class PrmStore : IPrmStore
    {
        private readonly IServiceProvider services;

        private readonly Dictionary<string, IntPtr> nodes = new Dictionary<string, IntPtr>();

        private string file;

        public PrmStore(IServiceProvider services)
        {
            this.services = services;
        }

        /// <summary>
        /// The record of a worksheet of the active solution.
        /// </summary>
        public IPrmNode* GetNode(string pouName, string worksheetName)
        {
            lock (this.nodes)
            {
                var solutions = (ISolutionManagerService)this.services.GetService(typeof(ISolutionManagerService));
                var path = Path.ChangeExtension(solutions.ActiveSolution.SolutionStorage.StoragePath, ".prm");
                if (path != this.file)
                {
                    this.file = path;
                    this.nodes.Values.ToList().ForEach(Marshal.FreeHGlobal);
                    this.nodes.Clear();
                    foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        var fields = line.Split('\t');
                        *this.Add(fields[0] + "\t" + fields[1]) = new IPrmNode { Crc = uint.Parse(fields[2], CultureInfo.InvariantCulture), CompileCrc = uint.Parse(fields[3], CultureInfo.InvariantCulture) };
                    }
                }

                IntPtr node;
                return this.nodes.TryGetValue(pouName + "\t" + worksheetName, out node) ? (IPrmNode*)node : this.Add(pouName + "\t" + worksheetName);
            }
        }

        /// <summary>
        /// Writes the records into the project's file.
        /// </summary>
        public void Save()
        {
            lock (this.nodes)
            {
                if (this.file != null)
                {
                    File.WriteAllLines(this.file, this.nodes.Select(n => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", n.Key, ((IPrmNode*)n.Value)->Crc, ((IPrmNode*)n.Value)->CompileCrc)));
                }
            }
        }

        private IPrmNode* Add(string key)
        {
            var node = (IPrmNode*)Marshal.AllocHGlobal(sizeof(IPrmNode));
            *node = new IPrmNode();
            this.nodes.Add(key, (IntPtr)node);
            return node;
        }
    }
}

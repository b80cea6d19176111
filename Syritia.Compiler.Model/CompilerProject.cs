using System;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// A compiled project, or a library of one: its POUs and the libraries it references by name.
    /// </summary>
    [Serializable]
    public class CompilerProject : CompilerProjectNode
    {
        public CompilerProject()
        {
            this.ProgramOrganizationUnits = new CompilerProjectNodeCollection<ProgramOrganizationUnit>(this);
            this.Libraries = new CompilerProjectNodeCollection<CompilerProject>(this);
        }

        public CompilerProjectNodeCollection<ProgramOrganizationUnit> ProgramOrganizationUnits { get; private set; }

        public CompilerProjectNodeCollection<CompilerProject> Libraries { get; private set; }
    }
}

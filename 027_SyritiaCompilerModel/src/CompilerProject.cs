using System.Collections.Generic;

namespace Syritia.Compiler.Model
{
    public class CompilerProject
    {
        public CompilerProject()
        {
            this.ProgramOrganizationUnits = new List<ProgramOrganizationUnit>();
        }

        public IList<ProgramOrganizationUnit> ProgramOrganizationUnits { get; private set; }
    }
}

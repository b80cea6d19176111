using System.Collections.Generic;

namespace Syritia.Compiler.Model
{
    public enum PouKind
    {
        FunctionBlock
    }

    /// <summary>
    /// A program organization unit of the compiler's object model.
    /// </summary>
    public class ProgramOrganizationUnit
    {
        public ProgramOrganizationUnit()
        {
            this.Pragmas = new Dictionary<string, object>();
        }

        public ProgramOrganizationUnit(string name, PouKind kind)
            : this()
        {
            this.Name = name;
            this.Kind = kind;
        }

        public string Name { get; set; }

        public PouKind Kind { get; set; }

        /// <summary>
        /// Pragmas by name, e.g. "Standard" for a POU of the standard library.
        /// </summary>
        public IDictionary<string, object> Pragmas { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

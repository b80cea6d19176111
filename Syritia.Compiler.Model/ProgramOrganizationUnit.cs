using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model
{
    public enum PouKind
    {
        Function,
        FunctionBlock,
        Program
    }

    /// <summary>
    /// A program organization unit of the compiler's object model.
    /// </summary>
    [Serializable]
    public class ProgramOrganizationUnit : IecType
    {
        public ProgramOrganizationUnit()
        {
            this.Pragmas = new Dictionary<string, object>();
            this.VariableWorksheets = new CompilerProjectNodeCollection<VariableWorksheet>(this);
            this.Methods = new CompilerProjectNodeCollection<Method>(this);
        }

        public ProgramOrganizationUnit(string name, PouKind kind)
            : this()
        {
            this.Name = name;
            this.Kind = kind;
        }

        /// <summary>
        /// A POU with its hidden flags in user data: "Syritia.Compiler.IsEditorHidden" hides it
        /// from the editors, "Syritia.ST.IsCompilerHidden" from the compiler.
        /// </summary>
        public ProgramOrganizationUnit(string name, PouKind kind, bool isEditorHidden, bool isCompilerHidden)
            : this(name, kind)
        {
            this.UserData["Syritia.Compiler.IsEditorHidden"] = isEditorHidden;
            this.UserData["Syritia.ST.IsCompilerHidden"] = isCompilerHidden;
        }

        public PouKind Kind { get; set; }

        public override IecTypeKind IecTypeKind
        {
            get { return this.Kind == PouKind.Function ? IecTypeKind.Function : this.Kind == PouKind.FunctionBlock ? IecTypeKind.FunctionBlock : IecTypeKind.Program; }
        }

        /// <summary>
        /// Pragmas by name, e.g. "Standard" for a POU of the standard library.
        /// </summary>
        public IDictionary<string, object> Pragmas { get; private set; }

        public CompilerProjectNodeCollection<VariableWorksheet> VariableWorksheets { get; private set; }

        public CompilerProjectNodeCollection<Method> Methods { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

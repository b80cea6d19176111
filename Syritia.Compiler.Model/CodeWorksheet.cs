using System;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// A compiled code worksheet: its statements and the time it was compiled.
    /// </summary>
    [Serializable]
    public class CodeWorksheet : Statement
    {
        public CodeWorksheet(string name)
            : base(StatementKind.CodeWorksheet)
        {
            this.Name = name;
            this.Statements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public CompilerProjectNodeCollection<Statement> Statements { get; private set; }

        public DateTime TimeStamp { get; set; }
    }
}

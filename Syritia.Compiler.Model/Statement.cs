using System;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// The kinds of statements; a value with two names is the same kind.
    /// </summary>
    public enum StatementKind
    {
        CodeWorksheet,
        Assign,
        Case,
        Exit,
        Expression,
        For,
        FunctionBlockCall,
        Idle,
        If,
        Labeled,
        Label = Labeled,
        Jump,
        Null,
        Empty = Null,
        Repeat,
        Return,
        While,
        Network
    }

    /// <summary>
    /// A statement of a code worksheet; Name is the label of a label or jump statement.
    /// </summary>
    [Serializable]
    public class Statement : CompilerProjectNode
    {
        public Statement(StatementKind kind)
        {
            this.Kind = kind;
        }

        public StatementKind Kind { get; private set; }
    }
}

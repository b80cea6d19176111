using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// The declaration kinds of variables; a value with two names is the same kind.
    /// </summary>
    public enum VariableKind
    {
        LocalVariable,
        Input,
        Output,
        InputOutput,
        VarInOut = InputOutput,
        ExternalVariable,
        GlobalVariable
    }

    /// <summary>
    /// A declared variable: name, data type, kind and pragmas such as "UP" and "DOWN".
    /// </summary>
    [Serializable]
    public class Variable : CompilerProjectNode
    {
        public Variable()
        {
            this.Pragmas = new Dictionary<string, object>();
        }

        public Variable(string name, string dataType)
            : this()
        {
            this.Name = name;
            this.DataType = dataType;
        }

        public string DataType { get; set; }

        public VariableKind Kind { get; set; }

        public IDictionary<string, object> Pragmas { get; private set; }

        public bool IsConstant { get; set; }

        public bool IsRetain { get; set; }

        public string Address { get; set; }

        public override string ToString()
        {
            return this.Name + " : " + this.DataType;
        }
    }

    /// <summary>
    /// A variable declaration worksheet of a POU.
    /// </summary>
    [Serializable]
    public class VariableWorksheet : CompilerProjectNode
    {
        public VariableWorksheet()
        {
            this.Variables = new CompilerProjectNodeCollection<Variable>(this);
        }

        public VariableWorksheet(string name)
            : this()
        {
            this.Name = name;
        }

        public CompilerProjectNodeCollection<Variable> Variables { get; private set; }
    }
}

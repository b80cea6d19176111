using System;

namespace Syritia.Compiler.Model
{
    public enum IecTypeKind
    {
        Function,
        FunctionBlock,
        Program,
        Structure
    }

    /// <summary>
    /// A named IEC type of a compiler project.
    /// </summary>
    [Serializable]
    public abstract class IecType : CompilerProjectNode
    {
        public bool IsSafeType { get; set; }

        public abstract IecTypeKind IecTypeKind { get; }
    }
}

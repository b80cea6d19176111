using System;

namespace Syritia.Compiler.Model.Pragma
{
    /// <summary>
    /// A pragma the compiler knows, by name; the compiler context lists them.
    /// </summary>
    [Serializable]
    public class PragmaDefinition : CompilerProjectNode
    {
    }
}

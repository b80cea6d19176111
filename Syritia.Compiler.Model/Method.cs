/*
 * A POU method node holding its MethodType and the code worksheets it owns, each adopted through
 * the collection.
 */
using System;

namespace Syritia.Compiler.Model
{
    public enum MethodType
    {
        CodeWorksheet,
        PrgProc,
        Init
    }

    /// <summary>
    /// A method of a POU, holding its code worksheets.
    /// </summary>
    [Serializable]
    public class Method : CompilerProjectNode
    {
        /// <summary>
        /// Chains with a null Name, so a POU's Methods name indexer finds this method only when the
        /// name looked up is null.
        /// </summary>
        public Method(MethodType type)
            : this(null, type)
        {
        }

        public Method(string name, MethodType type)
        {
            this.Name = name;
            this.Type = type;
            this.CodeWorksheets = new CompilerProjectNodeCollection<CodeWorksheet>(this);
        }

        public MethodType Type { get; private set; }

        public CompilerProjectNodeCollection<CodeWorksheet> CodeWorksheets { get; private set; }
    }
}

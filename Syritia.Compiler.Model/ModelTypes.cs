using System;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// The data type worksheet of a project; the compiler context names it.
    /// </summary>
    [Serializable]
    public class DataTypeWorksheet : CompilerProjectNode
    {
    }

    /// <summary>
    /// A resource of a project's configuration; the compiler context names it.
    /// </summary>
    [Serializable]
    public class Resource : CompilerProjectNode
    {
    }

    /// <summary>
    /// An array data type; the compiler context resolves its element type.
    /// </summary>
    [Serializable]
    public class ArrayDataType : CompilerProjectNode
    {
    }
}

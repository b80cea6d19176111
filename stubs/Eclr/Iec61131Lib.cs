// Stand-in: the eCLR runtime's System.Iec61131Lib, the attributes the PLC compiler reads from
// the IEC libraries and the STRING and generic (ANY) values the runtime passes to their bodies.
using System;
using System.Runtime.InteropServices;

namespace System.Iec61131Lib
{
    /// <summary>
    /// Marks a static class as an IEC function; the result type is an IEC type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FUNCTIONAttribute : Attribute
    {
        public FUNCTIONAttribute(string resultType)
        {
            this.ResultType = resultType;
        }

        public string ResultType { get; private set; }

        /// <summary>
        /// True when the compiler expands the call itself and the body never runs.
        /// </summary>
        public bool IsInline { get; set; }
    }

    /// <summary>
    /// Marks a class as an IEC function block.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FUNCTION_BLOCKAttribute : Attribute
    {
    }

    /// <summary>
    /// An input of a function (parameter) or function block (field).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class VAR_INPUTAttribute : Attribute
    {
        public VAR_INPUTAttribute(string dataType)
            : this(dataType, false)
        {
        }

        /// <summary>
        /// byRef is true when the value is passed by reference.
        /// </summary>
        public VAR_INPUTAttribute(string dataType, bool byRef)
        {
            this.DataType = dataType;
            this.ByRef = byRef;
        }

        public string DataType { get; private set; }

        public bool ByRef { get; private set; }
    }

    /// <summary>
    /// An output of a function block.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class VAR_OUTPUTAttribute : Attribute
    {
        public VAR_OUTPUTAttribute(string dataType)
        {
            this.DataType = dataType;
        }

        public string DataType { get; private set; }
    }

    /// <summary>
    /// False when the input is passed by position without its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NameVisibleAttribute : Attribute
    {
        public NameVisibleAttribute(bool visible)
        {
            this.Visible = visible;
        }

        public bool Visible { get; private set; }
    }

    /// <summary>
    /// True when a call may pass more inputs than the function declares.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExtensibleAttribute : Attribute
    {
        public ExtensibleAttribute(bool extensible)
        {
            this.IsExtensible = extensible;
        }

        public bool IsExtensible { get; private set; }
    }

    /// <summary>
    /// IEC type names for the attributes.
    /// </summary>
    public static class IecType
    {
        public const string BOOL = "BOOL";
        public const string WORD = "WORD";
        public const string USINT = "USINT";
        public const string UINT = "UINT";
        public const string UDINT = "UDINT";
        public const string ULINT = "ULINT";
        public const string TIME = "TIME";
        public const string STRING = "STRING";
        public const string ANY_BIT = "ANY_BIT";
    }

    /// <summary>
    /// A generic (ANY) argument: the address of the variable, its type handle and its size.
    /// </summary>
    public unsafe struct Any
    {
        public void* pValue;
        public void* pRuntimeTypeHandle;
        public int nLength;

        /// <summary>
        /// Wraps the variable at value the way the runtime passes a generic argument of type T.
        /// </summary>
        public static Any Of<T>(T* value) where T : unmanaged
        {
            Any any;
            any.pValue = value;
            any.pRuntimeTypeHandle = Eclr.Helper.GetHandle(typeof(T));
            any.nLength = sizeof(T);
            return any;
        }
    }

    /// <summary>
    /// A STRING variable: a zero-terminated byte buffer of maximumLength + 1 bytes.
    /// </summary>
    public unsafe struct IecStringEx
    {
        public short currentLength;
        public short maximumLength;
        private byte* buffer;

        /// <summary>
        /// Allocates a STRING[maximumLength] holding text.
        /// </summary>
        public IecStringEx(string text, short maximumLength)
        {
            this.maximumLength = maximumLength;
            this.currentLength = (short)text.Length;
            this.buffer = (byte*)Marshal.AllocHGlobal(maximumLength + 1);
            for (int i = 0; i < text.Length; i++)
            {
                this.buffer[i] = (byte)text[i];
            }
            this.buffer[text.Length] = 0;
        }

        public byte* GetIecString()
        {
            return this.buffer;
        }

        /// <summary>
        /// Copies the characters, the terminator and the length of source into destination.
        /// </summary>
        public static void Copy(ref IecStringEx source, ref IecStringEx destination)
        {
            Buffer.MemoryCopy(source.buffer, destination.buffer, destination.maximumLength + 1, source.currentLength + 1);
            destination.currentLength = source.currentLength;
        }

        public override string ToString()
        {
            char[] text = new char[this.currentLength];
            for (int i = 0; i < text.Length; i++)
            {
                text[i] = (char)this.buffer[i];
            }
            return new string(text);
        }
    }
}

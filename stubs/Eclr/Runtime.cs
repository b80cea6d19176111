// Stand-in: the eCLR runtime services the IEC libraries call (namespaces Eclr and Eclr.Pcos):
// type handles, the error log, task abort, retentive memory and the pragma attribute.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Eclr
{
    /// <summary>
    /// Element type codes of the runtime (ECMA-335 numbering); bit strings share the unsigned codes.
    /// </summary>
    public enum Type : ushort
    {
        SINT = 4,
        USINT = 5,
        INT = 6,
        UINT = 7,
        DINT = 8,
        UDINT = 9,
        LINT = 10,
        ULINT = 11,
        REAL = 12,
        LREAL = 13,
    }

    /// <summary>
    /// Type handles and memory copies. A handle here carries the element type code of the value's
    /// type, with EnumFlag set for an enum.
    /// </summary>
    public static unsafe class Helper
    {
        private const long EnumFlag = 0x10000;
        private const ushort ValueType = 0x11;

        /// <summary>
        /// The handle of a value type, as Any.Of passes it.
        /// </summary>
        internal static void* GetHandle(System.Type type)
        {
            // TypeCode numbers Boolean to Double one above the element type codes.
            return (void*)((type.IsEnum ? EnumFlag : 0) | ((long)System.Type.GetTypeCode(type) - 1));
        }

        public static bool IsEnum(void* handle)
        {
            return ((long)handle & EnumFlag) != 0;
        }

        public static ushort GetEnumUnderlyingType(void* handle)
        {
            return (ushort)handle;
        }

        public static ushort GetType(void* handle)
        {
            return IsEnum(handle) ? ValueType : (ushort)handle;
        }

        /// <summary>
        /// Copies count bytes between buffers that do not overlap.
        /// </summary>
        public static void Copy(byte* destination, byte* source, uint count)
        {
            Buffer.MemoryCopy(source, destination, count, count);
        }
    }

    /// <summary>
    /// The runtime's error log.
    /// </summary>
    public static class ErrorLog
    {
        /// <summary>
        /// The errors logged, oldest first.
        /// </summary>
        public static readonly List<(ushort AddId, ushort Code, int Domain)> Errors = new List<(ushort AddId, ushort Code, int Domain)>();

        public static void SetError(ushort addId, ushort code, int domain)
        {
            Errors.Add((addId, code, domain));
        }
    }

    /// <summary>
    /// Marks the pointer of a function block to its retentive data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RetainAttribute : Attribute
    {
    }
}

namespace Eclr.Pcos
{
    /// <summary>
    /// The task (domain) running the IEC code.
    /// </summary>
    public static class PcosDomain
    {
        public enum AbortModuleClass : ushort
        {
            eCLR = 9,
        }

        /// <summary>
        /// The handle of the current task: its thread id.
        /// </summary>
        public static int GetHandle()
        {
            return Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Aborts the running task by throwing TaskAbortedException.
        /// </summary>
        public static void Abort(ushort moduleClass)
        {
            throw new TaskAbortedException(moduleClass);
        }
    }

    /// <summary>
    /// Thrown when the runtime aborts the task; the host catches it at the end of the cycle.
    /// </summary>
    public sealed class TaskAbortedException : Exception
    {
        public TaskAbortedException(ushort moduleClass)
            : base("IEC task aborted by module class " + moduleClass)
        {
            this.ModuleClass = moduleClass;
        }

        public ushort ModuleClass { get; private set; }
    }

    /// <summary>
    /// Retentive memory; the stand-in keeps it in process memory.
    /// </summary>
    public static unsafe class Retain
    {
        /// <summary>
        /// Allocates size zeroed bytes; the allocation is aligned to at least 8 bytes.
        /// </summary>
        public static void* Alloc(int size, int align)
        {
            byte* memory = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++)
            {
                memory[i] = 0;
            }
            return memory;
        }
    }

    public enum IecComponentError : ushort
    {
        IndexOutOfBounds = 0x0B,
    }

    public enum LoggingComponents : ushort
    {
        Runtime = 0x02,
    }

    public enum PragmaTargets
    {
        Class,
        StructDeclaration,
    }

    /// <summary>
    /// Where an attribute may be given as a pragma; Hidden keeps it out of the editors.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PragmaUsageAttribute : Attribute
    {
        public PragmaUsageAttribute(PragmaTargets targets)
        {
            this.Targets = targets;
        }

        public PragmaTargets Targets { get; private set; }

        public bool Hidden { get; set; }
    }
}

namespace ProConOS_eCLR
{
    /// <summary>
    /// The runtime clock the timers read as Environment.TickCount (milliseconds). It lives in the
    /// libraries' namespace so that their bodies find it before System.Environment.
    /// </summary>
    public static class Environment
    {
        private static int? now;

        /// <summary>
        /// The system tick count until the host sets the clock; then the host's value.
        /// </summary>
        public static int TickCount
        {
            get { return now ?? System.Environment.TickCount; }
            set { now = value; }
        }
    }
}

namespace ReflectionExtFW
{
    /// <summary>
    /// The runtime's reflection extensions, imported by two library files; none is called.
    /// </summary>
    internal static class ReflectionExtensions
    {
    }
}

/*
 * Holds the shared trace source that exception tracing writes every record to.
 */
using System.Diagnostics;

namespace ProjectComparer
{
    //
    // Tracing.Declaration
    //
    partial class Tracing
    {
        internal static TraceSource SyritiaException = new TraceSource("Syritia.Exceptions", SourceLevels.All);
    }
}

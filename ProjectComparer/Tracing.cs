using System.Linq.Expressions;

namespace ProjectComparer
{
    /// <summary>Provides the tracing support of the Assembly.</summary>
    partial class Tracing { private Tracing() { } }
}

// Stand-in: namespaces of the engineering program's core libraries (Syritia.Core,
// Syritia.Project.CompilerServices) and of the C++/CLI interop headers
// (Microsoft.VisualC.StlClrInterop) that Syritia.AFIntegration and Syritia.Prm import; nothing from them is used, so
// they are declared empty.
namespace Syritia.Core
{
}

namespace Syritia.Project.CompilerServices
{
}

namespace Microsoft.VisualC.StlClrInterop
{
}

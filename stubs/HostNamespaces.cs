// Stand-in: the engineering program's native utility libraries (SYRITIA, Utl, Utl.Win32), whose
// namespaces PrjCmp imports; nothing from them is used, so they are declared empty.
namespace SYRITIA
{
}

namespace Utl.Win32
{
}

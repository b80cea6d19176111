using Syritia.Prm;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using Microsoft.VisualC.StlClrInterop;

namespace Syritia.Prm
{
    public class PrmNode
    {
        /// <summary>
        /// Raw native pointer, so the garbage collector never tracks or frees it.
        /// </summary>
        private unsafe IPrmNode* m_pNode;
    }
}

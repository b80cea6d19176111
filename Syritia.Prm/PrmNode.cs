using Syritia.Prm;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using Microsoft.VisualC.StlClrInterop;
using Syritia.ST.AFIntegration;

namespace Syritia.Prm
{
    public class PrmNode
    {
        /// <summary>
        /// Raw native pointer, so the garbage collector never tracks or frees it.
        /// </summary>
        private unsafe IPrmNode* m_pNode;

        /// <summary>
        /// The PRM record of a worksheet of a POU, from the engineering program's store.
        /// </summary>
        public unsafe PrmNode(string pouName, string worksheetName)
        {
            this.m_pNode = ((IPrmStore)AFHost.GetService(typeof(IPrmStore))).GetNode(pouName, worksheetName);
        }

        /// <summary>
        /// The CRC of the worksheet's stored source.
        /// </summary>
        public unsafe uint Crc
        {
            get { return this.m_pNode->Crc; }
        }

        /// <summary>
        /// The CRC of the worksheet's compiled graphical data; written through to the store.
        /// </summary>
        public unsafe uint CompileCrc
        {
            set { this.m_pNode->CompileCrc = value; }
        }
    }
}

/*
 * Declares a P/Invoke binding to the Unicode GetPrivateProfileStringW export of kernel32, which
 * copies one key's value from an INI-style file section into a caller-sized buffer.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ProjectComparer
{
    static internal class NativeMethods
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", SetLastError = true, ExactSpelling = true, 
            CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetPrivateProfileString
        (
            string sectionName,
            string keyName,
            string defaultValue,
            StringBuilder returnValue,
            int size,
            string filename
        );

    }
}

/*
 * Declares platform-invoke entries into two native libraries: a message box that takes ANSI
 * strings, and a function that returns a pointer to the product name. GetProductName turns that
 * pointer into a managed string.
 */
using System;
using System.Runtime.InteropServices;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// This class is a wrapper for all external Methods.
    /// </summary>
    static class NativeMethods
    {
        /// <summary>
        /// With best-fit mapping off and ThrowOnUnmappableChar on, a character that has no ANSI
        /// equivalent throws instead of being replaced by a look-alike.
        /// </summary>
        [DllImport("MfcUtl.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int SafeMessageBox(IntPtr hwndOwner,
                                                [MarshalAs(UnmanagedType.LPStr)] string text,
                                                [MarshalAs(UnmanagedType.LPStr)] string title,
                                                uint flags);

        [DllImport("Mwtutl.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr prdGetProductName();

        public static string GetProductName()
        {
            var productNamePointer = prdGetProductName();
            // The pointer is read as a null-terminated ANSI string and is not freed here.
            return Marshal.PtrToStringAnsi(productNamePointer);
        }
    }
}

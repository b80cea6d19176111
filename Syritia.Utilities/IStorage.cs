/*
 * Declares the COM interop views of a compound file's storage and of the enumerator over its
 * elements, so that managed code can call the native objects through their vtables. With
 * InterfaceIsIUnknown the runtime maps each method to a slot by declaration order, so reordering,
 * adding or removing a method calls the wrong native function. Methods without PreserveSig turn a
 * failing HRESULT into a COMException. Next on IEnumSTATSTG keeps PreserveSig, so its status code
 * comes back as the return value.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Syritia.Utilities
{
    /// <summary>
    /// A storage of a compound file (Win32 IStorage); the methods stand in their vtable order.
    /// </summary>
    [ComImport]
    [Guid("0000000B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
        void CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStream ppstm);

        /// <summary>
        /// reserved1 takes IntPtr.Zero, and reserved2 takes 0.
        /// </summary>
        void OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, uint grfMode, uint reserved2, out IStream ppstm);

        void CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStorage ppstg);

        /// <summary>
        /// Pass IntPtr.Zero for snbExclude to exclude no element, and null for pstgPriority when
        /// there is no priority storage.
        /// </summary>
        void OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, uint grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstg);

        /// <summary>
        /// With ciidExclude 0 the rgiidExclude array may be null, and every interface is copied.
        /// </summary>
        void CopyTo(uint ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);

        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, uint grfFlags);

        void Commit(uint grfCommitFlags);

        void Revert();

        /// <summary>
        /// The reserved arguments take 0 and IntPtr.Zero; read the elements through the returned
        /// enumerator's Next.
        /// </summary>
        void EnumElements(uint reserved1, IntPtr reserved2, uint reserved3, out IEnumSTATSTG ppenum);

        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);

        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref FILETIME pctime, ref FILETIME patime, ref FILETIME pmtime);

        void SetClass(ref Guid clsid);

        void SetStateBits(uint grfStateBits, uint grfMask);

        /// <summary>
        /// Unless the flag asks for no name, the returned pwcsName is memory the caller frees with
        /// CoTaskMemFree.
        /// </summary>
        void Stat(out STATSTG pstatstg, uint grfStatFlag);
    }

    /// <summary>
    /// The enumerator of a storage's elements (Win32 IEnumSTATSTG), up to its first method.
    /// </summary>
    [ComImport]
    [Guid("0000000D-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// Fetches up to celt elements; 0 if all were fetched, 1 if fewer.
        /// </summary>
        [PreserveSig]
        uint Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] STATSTG[] rgelt, out uint pceltFetched);
    }
}

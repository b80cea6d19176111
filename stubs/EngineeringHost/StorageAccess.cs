// Stand-in: the engineering program's storage access (IUtilityStorageAccess). Files are read
// through System.IO. A compound file (OLE structured storage) is read with OpenMcdf, and its
// storages and element enumerators are handed out as native COM objects whose vtables call back
// into this class: Mono's COM interop then calls them through IStorage and IEnumSTATSTG and
// Marshal.FinalReleaseComObject releases them, as with the storages of ole32 on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using OpenMcdf;
using Syritia.Utilities;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace EngineeringHost
{
    internal class StorageAccess : IUtilityStorageAccess
    {
        private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        private readonly Dictionary<int, FileStream> files = new Dictionary<int, FileStream>();

        private int lastHandle;

        /// <summary>
        /// Whether the file begins with the compound file signature.
        /// </summary>
        public bool IsStorageFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }

            using (var stream = File.OpenRead(fileName))
            {
                var head = new byte[Signature.Length];
                return stream.Read(head, 0, head.Length) == head.Length && head.SequenceEqual(Signature);
            }
        }

        /// <summary>
        /// The root storage, read-only; SHARE_EXCLUSIVE denies others the file until its release.
        /// </summary>
        public IStorage OpenStorage(string fileName, IStorage priority, STGM mode)
        {
            var share = (mode & STGM.SHARE_EXCLUSIVE) != 0 ? FileShare.None : FileShare.ReadWrite;
            var root = RootStorage.Open(new FileStream(fileName, FileMode.Open, FileAccess.Read, share));
            var storage = new NativeObject(root, root);
            var result = (IStorage)Marshal.GetObjectForIUnknown(storage.Pointer);
            Marshal.Release(storage.Pointer);
            return result;
        }

        public bool CanAccess(string fileName, AccessMode mode)
        {
            return File.Exists(fileName);
        }

        /// <summary>
        /// Opens the file for reading; 0 if it cannot be opened.
        /// </summary>
        public int Open(string fileName, int shareMode, AccessMode mode)
        {
            try
            {
                var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, (FileShare)shareMode);
                this.files.Add(++this.lastHandle, stream);
                return this.lastHandle;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        public long GetLength(int handle)
        {
            return this.files[handle].Length;
        }

        /// <summary>
        /// Reads from the file's position on, in the system's code page.
        /// </summary>
        public int Read(int handle, out string text, uint max)
        {
            var buffer = new byte[max - 1];
            var count = this.files[handle].Read(buffer, 0, buffer.Length);
            text = Encoding.Default.GetString(buffer, 0, count);
            return count;
        }

        public void Close(int handle)
        {
            FileStream stream;
            if (this.files.TryGetValue(handle, out stream))
            {
                stream.Dispose();
                this.files.Remove(handle);
            }
        }

        /// <summary>
        /// A storage, or the enumerator of a storage's elements, as a native COM object: a block
        /// of the vtable pointer and a handle of this object. Its last release frees it and
        /// closes the compound file of a root storage. Slots the callers do not use stay empty.
        /// </summary>
        private class NativeObject
        {
            private const int FileNotFound = unchecked((int)0x80030002);

            private const int NoInterface = unchecked((int)0x80004002);

            private static readonly Guid UnknownId = new Guid("00000000-0000-0000-C000-000000000046");

            private static readonly QueryInterfaceFunction QueryInterfaceCall = QueryInterface;

            private static readonly ReferenceFunction AddRefCall = AddRef;

            private static readonly ReferenceFunction ReleaseCall = Release;

            private static readonly OpenStorageFunction OpenStorageCall = OpenStorage;

            private static readonly EnumElementsFunction EnumElementsCall = EnumElements;

            private static readonly StatFunction StatCall = Stat;

            private static readonly NextFunction NextCall = Next;

            private static readonly IntPtr StorageTable = Table(18, new Dictionary<int, Delegate> { { 6, OpenStorageCall }, { 11, EnumElementsCall }, { 17, StatCall } });

            private static readonly IntPtr EnumeratorTable = Table(4, new Dictionary<int, Delegate> { { 3, NextCall } });

            private readonly Storage storage;

            private readonly RootStorage root;

            private readonly IEnumerator<EntryInfo> elements;

            private int references = 1;

            /// <summary>
            /// A storage; root is the compound file to close with it, or null.
            /// </summary>
            public NativeObject(Storage storage, RootStorage root)
                : this(StorageTable)
            {
                this.storage = storage;
                this.root = root;
            }

            private NativeObject(IEnumerator<EntryInfo> elements)
                : this(EnumeratorTable)
            {
                this.elements = elements;
            }

            private NativeObject(IntPtr table)
            {
                this.Pointer = Marshal.AllocHGlobal(2 * IntPtr.Size);
                Marshal.WriteIntPtr(this.Pointer, table);
                Marshal.WriteIntPtr(this.Pointer, IntPtr.Size, GCHandle.ToIntPtr(GCHandle.Alloc(this)));
            }

            private delegate int QueryInterfaceFunction(IntPtr self, ref Guid id, out IntPtr result);

            private delegate uint ReferenceFunction(IntPtr self);

            private delegate int OpenStorageFunction(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string name, IntPtr priority, uint mode, IntPtr exclude, uint reserved, out IntPtr result);

            private delegate int EnumElementsFunction(IntPtr self, uint reserved1, IntPtr reserved2, uint reserved3, out IntPtr result);

            private delegate int StatFunction(IntPtr self, IntPtr statistics, uint flag);

            private delegate int NextFunction(IntPtr self, uint count, IntPtr statistics, out uint fetched);

            public IntPtr Pointer { get; private set; }

            private static IntPtr Table(int size, Dictionary<int, Delegate> functions)
            {
                functions.Add(0, QueryInterfaceCall);
                functions.Add(1, AddRefCall);
                functions.Add(2, ReleaseCall);
                var table = Marshal.AllocHGlobal(size * IntPtr.Size);
                for (var slot = 0; slot < size; slot++)
                {
                    Marshal.WriteIntPtr(table, slot * IntPtr.Size, functions.ContainsKey(slot) ? Marshal.GetFunctionPointerForDelegate(functions[slot]) : IntPtr.Zero);
                }

                return table;
            }

            private static NativeObject Of(IntPtr self)
            {
                return (NativeObject)GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Target;
            }

            private static int QueryInterface(IntPtr self, ref Guid id, out IntPtr result)
            {
                var known = id == UnknownId || id == (Of(self).storage != null ? typeof(IStorage) : typeof(IEnumSTATSTG)).GUID;
                result = known ? self : IntPtr.Zero;
                if (known)
                {
                    AddRef(self);
                }

                return known ? 0 : NoInterface;
            }

            private static uint AddRef(IntPtr self)
            {
                return (uint)++Of(self).references;
            }

            private static uint Release(IntPtr self)
            {
                var native = Of(self);
                if (--native.references == 0)
                {
                    GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Free();
                    Marshal.FreeHGlobal(self);
                    native.root?.Dispose();
                    native.elements?.Dispose();
                }

                return (uint)native.references;
            }

            /// <summary>
            /// A storage below this one by its name.
            /// </summary>
            private static int OpenStorage(IntPtr self, string name, IntPtr priority, uint mode, IntPtr exclude, uint reserved, out IntPtr result)
            {
                Storage child;
                result = Of(self).storage.TryOpenStorage(name, out child) ? new NativeObject(child, null).Pointer : IntPtr.Zero;
                return result != IntPtr.Zero ? 0 : FileNotFound;
            }

            private static int EnumElements(IntPtr self, uint reserved1, IntPtr reserved2, uint reserved3, out IntPtr result)
            {
                result = new NativeObject(Of(self).storage.EnumerateEntries().GetEnumerator()).Pointer;
                return 0;
            }

            /// <summary>
            /// The storage's name and type; flag 1 (STATFLAG_NONAME) leaves the name out.
            /// </summary>
            private static int Stat(IntPtr self, IntPtr statistics, uint flag)
            {
                Marshal.StructureToPtr(Statistics(Of(self).storage.EntryInfo, (flag & 1) == 0), statistics, false);
                return 0;
            }

            /// <summary>
            /// The next elements; 1 (S_FALSE) when fewer than asked for are left.
            /// </summary>
            private static int Next(IntPtr self, uint count, IntPtr statistics, out uint fetched)
            {
                var elements = Of(self).elements;
                for (fetched = 0; fetched < count && elements.MoveNext(); fetched++)
                {
                    Marshal.StructureToPtr(Statistics(elements.Current, true), statistics + (int)fetched * Marshal.SizeOf(typeof(STATSTG)), false);
                }

                return fetched == count ? 0 : 1;
            }

            /// <summary>
            /// STGTY_STORAGE 1 or STGTY_STREAM 2, with the name and the stream's size.
            /// </summary>
            private static STATSTG Statistics(EntryInfo entry, bool withName)
            {
                return new STATSTG
                {
                    pwcsName = withName ? entry.Name : null,
                    type = entry.Type == EntryType.Storage ? 1 : 2,
                    cbSize = entry.Length
                };
            }
        }
    }
}

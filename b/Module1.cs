/*
 * Declares the native entry points this module calls and supplies the method bodies behind native
 * add-in, document, view and debug-event objects, along with the module's startup, shutdown and
 * lock plumbing. Native objects arrive as raw pointers and are read at fixed byte offsets, so
 * every offset here must match the native layout, in which pointers fit in an int as the casts
 * assume. Views keep managed objects alive through GCHandles stored as ints in their native
 * memory. The IEditorFrame2 returned by xy links those views to the managed ITextEditor control
 * and the ISTComponent service. Initialize raises a shared domain count, DomainUnload or Cleanup
 * lower it, and only the call that takes it to zero runs wf. The lock helpers count references
 * around one monitor object, and the exit-table initializers allocate only once that lock exists.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Syritia.UIFramework;

namespace b
{
	internal partial class Module1
	{
		/// <summary>
		/// FixedAddressValueType keeps this static at one fixed address, so native code can hold a
		/// pointer to it. The first DomainUnload call that gets past the Interlocked.Exchange guard
		/// sets it to 1, and later unload events do nothing until ResetAppDomainExiting clears it.
		/// </summary>
		[FixedAddressValueType]
		internal static int s_appDomainExiting;

		/// <summary>
		/// ResetProgressState1 returns this to its default value; the other three progress states
		/// have matching Reset methods.
		/// </summary>
		[FixedAddressValueType]
		internal static Progress.State s_progressState1;

		/// <summary>
		/// Cleared by ResetInitFlag; its fixed address lets native pointers to it stay valid.
		/// </summary>
		[FixedAddressValueType]
		internal static bool s_initFlag;

		[FixedAddressValueType]
		internal static Progress.State s_progressState2;

		/// <summary>
		/// DomainUnload does nothing while this is 0, so an unload during a failed or partial start
		/// skips the exit callbacks. ResetDomainInitialized sets it back to 0.
		/// </summary>
		[FixedAddressValueType]
		internal static int s_domainInitialized;

		[FixedAddressValueType]
		internal static Progress.State s_progressState3;

		[FixedAddressValueType]
		internal static Progress.State s_progressState4;

		/// <summary>
		/// Capacity of the per-domain exit table in entries; _initatexit_app_domain sets it to 32
		/// together with the begin and end pointers below.
		/// </summary>
		[FixedAddressValueType]
		internal static uint __exit_list_size_app_domain;

		/// <summary>
		/// Start of the per-domain exit table, stored in encoded form from _encode_pointer, so it
		/// must pass through _decode_pointer before use. _initatexit_app_domain sets it equal to
		/// the end pointer, which means the table starts empty.
		/// </summary>
		[FixedAddressValueType]
		internal unsafe static delegate*<void>* __onexitbegin_app_domain;

		[FixedAddressValueType]
		internal unsafe static delegate*<void>* __onexitend_app_domain;

		/// <summary>
		/// Raw GCHandle value that GetLockHandle reads back; null means no handle is stored, and
		/// GetLockHandle then returns null. AddLockReference sets it to null before it passes a new
		/// object to wq.
		/// </summary>
		[FixedAddressValueType]
		internal unsafe static void* s_lockHandle;

		/// <summary>
		/// Number of AddLockReference calls not yet matched by ReleaseLockReference; ws runs when
		/// ReleaseLockReference brings it to exactly zero. It restarts at 0 only when a new lock
		/// object is made.
		/// </summary>
		[FixedAddressValueType]
		internal static int s_lockRefCount;

		/// <summary>
		/// Each import below sets SetLastError, so Marshal.GetLastWin32Error can read the native
		/// error code after the call. SuppressUnmanagedCodeSecurity skips the per-call security
		/// stack walk.
		/// </summary>
		[DllImport("oleaut32.dll", EntryPoint = "SysAllocString", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern char* SysAllocString(char* text);

		[DllImport("mfc90.dll", EntryPoint = "AfxDeactivateActCtx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int AfxDeactivateActCtx(uint flags, uint cookie);

		[DllImport("mfc90.dll", EntryPoint = "AfxGetAppModuleState", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern AFX_MODULE_STATE* AfxGetAppModuleState();

		/// <summary>
		/// A ThisCall import takes the native object as its first argument and passes it as the C++
		/// this pointer, so instance must point at a live object of the class named in the entry
		/// point.
		/// </summary>
		[DllImport("mfc90.dll", EntryPoint = "??0AFX_MAINTAIN_STATE2@@QAE@W4AFX_MODULE_STATE_TYPE@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern AFX_MAINTAIN_STATE2* xc(AFX_MAINTAIN_STATE2* instance, AFX_MODULE_STATE* moduleState);

		[DllImport("msvcr90.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void __CxxUnregisterExceptionObject(void* exceptionObject, int rethrow);

		[DllImport("msvcr90.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int __CxxQueryExceptionSize();

		[DllImport("msvcr90.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int __CxxDetectRethrow(void* exceptionPointers);

		[DllImport("msvcr90.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

		[DllImport("msvcr90.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

		[DllImport("mfc90.dll", EntryPoint = "AfxThrowInvalidArgException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void AfxThrowInvalidArgException();

		/// <summary>
		/// xd is declared three times with different parameter lists. C# overload resolution picks
		/// the entry point from the argument types: the instance alone, an ATL.ay* second argument,
		/// or an sbyte* second argument each bind differently.
		/// </summary>
		[DllImport("mfc90.dll", EntryPoint = "??1CSimpleStringT@ATL@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xd(ATL.ay* instance);

		[DllImport("kernel32.dll", EntryPoint = "DeleteCriticalSection", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

		[DllImport("mfc90.dll", EntryPoint = "AfxThrowOleException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void AfxThrowOleException(int hresult);

		[DllImport("msvcr90.dll", EntryPoint = "delete", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void delete(void* pointer);

		[DllImport("msvcr90.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xe(void* pointer);

		[DllImport("mfc90.dll", EntryPoint = "AfxThrowMemoryException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void AfxThrowMemoryException();

		[DllImport("user32.dll", EntryPoint = "PostMessageA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int PostMessageA(HWND__* window, uint message, uint wParam, int lParam);

		/// <summary>
		/// The single-byte native result comes back as sbyte, so any character above 127 arrives as
		/// a negative value.
		/// </summary>
		[DllImport("mfc90.dll", EntryPoint = "?GetAtString@CStringT@ATL@@QBEDH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern sbyte xf(ATL.be* instance, int index);

		[DllImport("mfc90.dll", EntryPoint = "??1CStringT@ATL@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xg(ATL.be* instance, ATL.be* other);

		[DllImport("mfc90.dll", EntryPoint = "?Append@CSimpleStringT@ATL@@QAEXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xh(ATL.ay* instance, sbyte* text);

		[DllImport("mfc90.dll", EntryPoint = "?Find@CSimpleStringT@ATL@@QBEPBDPBD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int xi(ATL.ay* instance, sbyte* text);

		[DllImport("mfc90.dll", EntryPoint = "?Find@CSimpleStringT@ATL@@QBEPBDPBD0@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int xj(ATL.ay* instance, sbyte* text, sbyte* start);

		[DllImport("mfc90.dll", EntryPoint = "?Find@CSimpleStringT@ATL@@QBEPBDPBDH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int xk(ATL.ay* instance, sbyte* text, int start);

		[DllImport("mfc90.dll", EntryPoint = "?Truncate@CSimpleStringT@ATL@@QAEXHH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xl(ATL.ay* instance, ATL.ay* result, int start, int count);

		/// <summary>
		/// xm, like xd, has three overloads that differ only in the second argument (char*, ATL.ay*
		/// or sbyte*); the argument type chooses the entry point.
		/// </summary>
		[DllImport("mfc90.dll", EntryPoint = "?SetString@CSimpleStringT@ATL@@QAEXPB_W@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xm(ATL.ay* instance, char* text);

		[DllImport("mfc90.dll", EntryPoint = "?Append@CSimpleStringT@ATL@@QAEXABU12@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xd(ATL.ay* instance, ATL.ay* other);

		[DllImport("mfc90.dll", EntryPoint = "?SetString@CSimpleStringT@ATL@@QAEXABU12@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xm(ATL.ay* instance, ATL.ay* other);

		[DllImport("UtlCLib.dll", EntryPoint = "?Update@CUtlCrc@@AAEXPBXI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xo(CUtlCrc* instance, void* data, uint length);

		[DllImport("UtlCLib.dll", EntryPoint = "??0CUtlCrc@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xp(CUtlCrc* instance);

		[DllImport("UtlCLib.dll", EntryPoint = "?getCrc@CUtlCrc@@QAEKXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CUtlCrc* xq(CUtlCrc* instance);

		[DllImport("Mwtutl.dll", EntryPoint = "_prdSingleWorksheets@0", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int prdSingleWorksheets();

		/// <summary>
		/// hdwOpen returns an int handle that hdwWrite and hdwClose then take. The length given to
		/// hdwWrite is a uint, so a negative managed length has to be ruled out before the cast.
		/// </summary>
		[DllImport("Hdw.dll", EntryPoint = "hdwClose", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int hdwClose(int handle);

		[DllImport("msvcp90.dll", EntryPoint = "?c_str@?$basic_string@GU?$char_traits@G@std@@V?$allocator@G@2@@std@@QBEPBGXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern char* xr(std.bf* instance);

		[DllImport("Hdw.dll", EntryPoint = "hdwWrite", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int hdwWrite(int handle, void* buffer, uint length);

		[DllImport("msvcp90.dll", EntryPoint = "?_Xran@?$basic_string@GU?$char_traits@G@std@@V?$allocator@G@2@@std@@IBEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xs(std.bf* instance);

		[DllImport("msvcp90.dll", EntryPoint = "??8?$basic_string@GU?$char_traits@G@std@@V?$allocator@G@2@@std@@QAEAAV01@PBG@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern std.bf* xt(std.bf* instance, char* text);

		[DllImport("Hdw.dll", EntryPoint = "hdwOpen", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int hdwOpen(sbyte* fileName, int mode, int flags);

		[DllImport("mfc90.dll", EntryPoint = "?OnFinalRelease@CCmdTarget@@MAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xu(CCmdTarget* instance);

		/// <summary>
		/// The text goes in as a narrow sbyte* string, so managed text must first be turned into a
		/// null-terminated single-byte buffer.
		/// </summary>
		[DllImport("mfc90.dll", EntryPoint = "AfxMessageBox", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int AfxMessageBox(sbyte* text, uint type, uint helpId);

		[DllImport("mfc90.dll", EntryPoint = "??_GCCmdTarget@@UAEPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xv(CCmdTarget* instance);

		[DllImport("user32.dll", EntryPoint = "MessageBoxA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int MessageBoxA(HWND__* window, sbyte* text, sbyte* caption, uint type);

		[DllImport("Mwtutl.dll", EntryPoint = "_prjLibName@4", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern sbyte* prjLibName(uint index);

		/// <summary>
		/// The native result is a one-byte C++ bool, which is why U1 marshaling is used. Without
		/// it, the default bool marshaling would read four bytes as a Win32 BOOL.
		/// </summary>
		[DllImport("MwtNet.dll", EntryPoint = "?IsModified@CNetView@@MAE_NXZ", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static extern bool xw(CNetView* instance);

		[DllImport("MwtNet.dll", EntryPoint = "?CheckInCsvFile@CNetDocument@@MAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void xx(CNetDocument* instance);

		/// <summary>
		/// GcRootMarshaler converts the native result into the managed IEditorFrame2.
		/// ViewSetReadOnly, DocumentSetWriteAccess and the unchecked-object helpers test it for
		/// null before using it.
		/// </summary>
		[DllImport("MwtNet.dll", EntryPoint = "?GetNetEditorFrame@CNetView@@MAEPAVIEditorFrame2@Syritia@@XZ", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(GcRootMarshaler))]
		public unsafe static extern IEditorFrame2 xy(CNetView* instance);

		[DllImport("mfc90.dll", EntryPoint = "?GetString@CStringT@ATL@@QBEPBDXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern sbyte* xz(ATL.be* instance);

		[DllImport("Mwtutl.dll", EntryPoint = "_prdGetProductName@0", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern sbyte* prdGetProductName();

		[DllImport("MfcUtl.dll", EntryPoint = "?SafeMessageBox@@YAHPAUHWND__@@PBD1I@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int SafeMessageBox(HWND__* window, sbyte* text, sbyte* caption, uint type);

		[DllImport("MfcUtl.dll", EntryPoint = "??1CMfcUtlResTxtSingle@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void ya(CMfcUtlResTxtSingle* instance);

		[DllImport("MfcUtl.dll", EntryPoint = "??_ECMfcUtlResTxtSingle@@UAEPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CMfcUtlResTxtSingle* yb(CMfcUtlResTxtSingle* instance, uint flags);

		[DllImport("UtlCLib.dll", EntryPoint = "?GetData@UtlResTxtSingle@@QBEPBDXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern sbyte* yc(UtlResTxtSingle* instance);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CUtlModule* UtlGetUtlModule();

		[DllImport("UtlCLib.dll", EntryPoint = "?Resolve@?$CUtlModule@V?$CUtlDllName@GU?$char_traits@G@std@@@@@@QAEPAUHINSTANCE__@@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern HINSTANCE__* yd(CUtlModule* instance);

		[DllImport("mfc90.dll", EntryPoint = "AfxGetModuleState", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern AFX_MODULE_STATE* AfxGetModuleState();

		[DllImport("Mwtutl.dll", EntryPoint = "_prdResetSingleton@8", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int ye(int kind, void** instance);

		[DllImport("MwtNet.dll", EntryPoint = "?GetFbDependency@CNetDocument@@QAE_NPBDAAV?$CSimpleStringT@D$0A@@ATL@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static extern bool yf(CNetDocument* instance, sbyte* name, ATL.ay* dependency);

		[DllImport("msvcr90.dll", EntryPoint = "__RTDynamicCast", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* __RTDynamicCast(void* pointer, int offset, void* sourceType, void* targetType, int isReference);

		[DllImport("MwtNet.dll", EntryPoint = "??_GCNetDocument@@UAEPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CNetDocument* yg(CNetDocument* instance);

		[DllImport("MwtNet.dll", EntryPoint = "_CNetDocument_CDynamicClassCreator@@CGPAUCRuntimeClass@@XZ", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CRuntimeClass* yh();

		/// <summary>
		/// The @ prefix lets the keyword new serve as a method name. CreateStDocument and
		/// CreateStView treat a null result as an allocation failure and return null.
		/// </summary>
		[DllImport("msvcr90.dll", EntryPoint = "??2@YAPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* @new(uint size);

		[DllImport("MwtNet.dll", EntryPoint = "??_ECNetDocument@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yi(CNetDocument* instance);

		/// <summary>
		/// Passing 0 as wideLength makes the call return the required wide buffer size instead of
		/// converting anything; this is the usual first pass before allocating the buffer.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "MultiByteToWideChar", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByteText, int multiByteLength, char* wideText, int wideLength);

		[DllImport("kernel32.dll", EntryPoint = "lstrlenA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int lstrlenA(sbyte* text);

		[DllImport("mfc90.dll", EntryPoint = "?GetLength@CStringT@ATL@@QBEHXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int yj(ATL.be* instance);

		[DllImport("mfc90.dll", EntryPoint = "?Append@CSimpleStringT@ATL@@QAEXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xd(ATL.ay* instance, sbyte* text);

		[DllImport("mfc90.dll", EntryPoint = "?GetBuffer@?$StringData@G@ATL@@QAEPAGH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yk(ATL.ay* instance);

		[DllImport("mfc90.dll", EntryPoint = "??0?$CStringT@DV?$StrTraitMFC@D@ATL@@@ATL@@QAE@PAVIAtlStringMgr@1@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.be* yl(ATL.be* instance, ATL.IAtlStringMgr* stringManager);

		[DllImport("mfc90.dll", EntryPoint = "AfxGetStringManager", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.IAtlStringMgr* AfxGetStringManager();

		[DllImport("mfc90.dll", EntryPoint = "??1?$CStringT@DV?$StrTraitMFC@D@ATL@@@ATL@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void ym(ATL.be* instance);

		[DllImport("mfc90.dll", EntryPoint = "?SetString@CSimpleStringT@ATL@@QAEXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* xm(ATL.ay* instance, sbyte* text);

		[DllImport("MwtNet.dll", EntryPoint = "??0CNetMultiDocTemplate@@QAE@IPAUCRuntimeClass@@W4ChildFrameType@@0@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CMwtMultiDocTemplate* yn(CMwtMultiDocTemplate* instance, uint resourceId, CRuntimeClass* documentClass, ChildFrameType frameType, CRuntimeClass* viewClass);

		/// <summary>
		/// Memory from CoTaskMemAlloc must be released with CoTaskMemFree, not with delete or
		/// Marshal.FreeHGlobal.
		/// </summary>
		[DllImport("ole32.dll", EntryPoint = "CoTaskMemAlloc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* CoTaskMemAlloc(uint size);

		/// <summary>
		/// Case-insensitive wide-string compare: 0 for equal strings, otherwise a negative or
		/// positive value giving the order.
		/// </summary>
		[DllImport("msvcr90.dll", EntryPoint = "_wcsicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int _wcsicmp(char* first, char* second);

		[DllImport("ole32.dll", EntryPoint = "CoTaskMemFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void CoTaskMemFree(void* pointer);

		[DllImport("UtlCLib.dll", EntryPoint = "??1CVarUtil@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yo(CVarUtil* instance);

		[DllImport("UtlCLib.dll", EntryPoint = "?getInstance@CVarUtil@@CAPAV1@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CVarUtil* yp(CVarUtil* instance);

		[DllImport("UtlCLib.dll", EntryPoint = "?UtlHelpRequest@@YAXPAUHWND__@@I@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void UtlHelpRequest(HWND__* window, uint helpId);

		[DllImport("mfc90.dll", EntryPoint = "AfxGetThread", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CWinThread* AfxGetThread();

		/// <summary>
		/// A nonzero enable turns the window on and 0 turns it off; EnableWnd passes 1 and
		/// DisableWnd passes 0.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "EnableWindow", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int EnableWindow(HWND__* window, int enable);

		[DllImport("mfc90.dll", EntryPoint = "?GetWindowTextA@CWnd@@QBEXAAV?$CSimpleStringT@D$0A@@ATL@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yq(CWnd* instance, ATL.ay* text);

		[DllImport("mfc90.dll", EntryPoint = "ACRT_AllocCheck", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CRuntimeClass* yr();

		[DllImport("mfc90.dll", EntryPoint = "?IsKindOf@CObject@@QBEHPBUCRuntimeClass@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int ys(CObject* instance, CRuntimeClass* runtimeClass);

		[DllImport("mfc90.dll", EntryPoint = "?FromHandle@CWnd@@SAPAV1@PAUHWND__@@@Z", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CWnd* yt(HWND__* window);

		[DllImport("user32.dll", EntryPoint = "GetParent", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern HWND__* GetParent(HWND__* window);

		[DllImport("mfc90.dll", EntryPoint = "?PreTranslateMessage@CWnd@@UAEHPAUtagMSG@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int yu(CWnd* instance, tagMSG* message);

		[DllImport("MwtNet.dll", EntryPoint = "?SetNetEditorFrame@CNetView@@MAEXPAVIEditorFrame2@Syritia@@@Z", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yv(CNetView* instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(GcRootMarshaler))] IEditorFrame2 editorFrame);

		[DllImport("mfc90.dll", EntryPoint = "?FromHandle@CGdiObject@@SAPAV1@PAX@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int yw(CGdiObject* instance);

		[DllImport("SecurityManager.dll", EntryPoint = "?GetSecurityManagerInterface@@YGJPAPAUISecurityManager@@I@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int GetSecurityManagerInterface(ISecurityManager** securityManager);

		[DllImport("mfc90.dll", EntryPoint = "?Attach@CGdiObject@@QAEHPAX@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int yx(CGdiObject* instance, void* handle);

		/// <summary>
		/// Byte-sized font settings are widened to uint here; FontCreateFont passes its byte
		/// arguments straight through.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "CreateFontA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern HFONT__* CreateFontA(int height, int width, int escapement, int orientation, int weight, uint italic, uint underline, uint strikeOut, uint charSet, uint outPrecision, uint clipPrecision, uint quality, uint pitchAndFamily, sbyte* faceName);

		[DllImport("mfc90.dll", EntryPoint = "??1CStringList@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void yy(CStringList* instance);

		[DllImport("mfc90.dll", EntryPoint = "??_GCStringList@@UAEPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CStringList* yz(CStringList* instance, int flags);

		[DllImport("MwtNet.dll", EntryPoint = "??_ECNetView@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CNetView* za(CNetView* instance);

		[DllImport("MwtNet.dll", EntryPoint = "_CNetView_CDynamicClassCreator@@CGPAUCRuntimeClass@@XZ", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern CRuntimeClass* zb();

		[DllImport("MwtNet.dll", EntryPoint = "??1CNetView@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void zc(CNetView* instance);

		[DllImport("mfc90.dll", EntryPoint = "?IsEmpty@CStringT@ATL@@QBE_NXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static extern bool zd(ATL.be* instance);

		[DllImport("mfc90.dll", EntryPoint = "?Tokenize@CSimpleStringT@ATL@@QBE?AU12@PBDAAH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* ze(ATL.ay* instance, ATL.ay* result, sbyte* tokens, int* start);

		[DllImport("mfc90.dll", EntryPoint = "?Detach@?$StringData@G@ATL@@QAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern ATL.ay* zf(ATL.ay* instance);

		[DllImport("mfc90.dll", EntryPoint = "??1CDC@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int zg(CDC* instance, int flags);

		[DllImport("gdi32.dll", EntryPoint = "GetTextColor", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern uint GetTextColor(HDC__* deviceContext);

		[DllImport("Mwtutl.dll", EntryPoint = "?Release@MwtUnknown@std@@AAGKXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern uint zh(IMwtUnknown* instance);

		[DllImport("mfc90.dll", EntryPoint = "?OnPreparePrinting@CView@@MAEHPAUCPrintInfo@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int zi(CView* instance, CPrintInfo* printInfo);

		[DllImport("gdi32.dll", EntryPoint = "SelectClipRgn", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int SelectClipRgn(HDC__* deviceContext, HRGN__* region);

		/// <summary>
		/// Converts count points in place, so the array behind points must hold at least count
		/// entries.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "LPtoDP", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int LPtoDP(HDC__* deviceContext, tagPOINT* points, int count);

		[DllImport("mfc90.dll", EntryPoint = "?SelectClipRgn@CDC@@QBEHPAVCRgn@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int zj(CDC* instance, CRgn* region);

		[DllImport("gdi32.dll", EntryPoint = "CreateRectRgn", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern HRGN__* CreateRectRgn(int left, int top, int right, int bottom);

		[DllImport("mfc90.dll", EntryPoint = "?AddTail@CStringList@@QAEPAU__POSITION@@ABUCString@@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern __POSITION* zk(CStringList* instance, ATL.ay* text);

		[DllImport("mfc90.dll", EntryPoint = "?RemoveAll@CStringList@@QAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void zl(CStringList* instance);

		[DllImport("gdi32.dll", EntryPoint = "GetObjectA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int GetObjectA(void* handle, int size, void* buffer);

		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int GetDeviceCaps(HDC__* deviceContext, int index);

		[DllImport("mfc90.dll", EntryPoint = "?CreateEx@CWnd@@UAEHABKPBD1KABUtagRECT@@PAV1@IPAX@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int zm(CWnd* instance, sbyte* className, sbyte* windowName, uint style);

		[DllImport("mfc90.dll", EntryPoint = "?LoadString@CSimpleStringT@ATL@@QAEHI@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int zn(ATL.ay* instance, uint resourceId);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* _getFiberPtrId();

		[DllImport("msvcr90.dll", EntryPoint = "_amsg_exit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void _amsg_exit(int message);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void __security_init_cookie();

		[DllImport("kernel32.dll", EntryPoint = "_Sleep@4", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void Sleep(uint milliseconds);

		/// <summary>
		/// zo, zp, zq and zr share one entry point and differ only in their parameters. Initialize
		/// calls zo with the stored stage message and the caught exception, Cleanup calls zq with
		/// the startup exception and the cleanup exception, and RegisterUnloadEvents passes the
		/// DomainUnload handler to zr.
		/// </summary>
		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_native_doexit(_1)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void zo(string message, Exception innerException);

		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_native_doexit(_1)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void zo(string message);

		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_native_doexit(_1)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void zp();

		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_native_doexit(_1)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void zq(Exception innerException, Exception cleanupException);

		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_native_doexit(_1)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void zr(EventHandler handler);

		[DllImport("msvcr90.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void _cexit();

		[DllImport("msvcr90.dll", EntryPoint = "___FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

		/// <summary>
		/// _encode_pointer and _decode_pointer work as a pair. The exit-table pointers are kept
		/// only in encoded form, so the real address needs _decode_pointer.
		/// </summary>
		[DllImport("msvcr90.dll", EntryPoint = "_encode_pointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* _encode_pointer(void* pointer);

		[DllImport("msvcr90.dll", EntryPoint = "_decode_pointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* _decode_pointer(void* pointer);

		[DllImport("msvcr90.dll", EntryPoint = "_decode_pointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public unsafe static extern void* _encoded_null();

		[DllImport("msvcm90.dll", EntryPoint = "__clrcall_magic_am_managed_exit(_2)", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[MethodImpl(MethodImplOptions.Unmanaged)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void terminate();

		/// <summary>
		/// Hands the address of nx to _atexit_m; RegisterDebugEventExitHandler does the same for
		/// ot.
		/// </summary>
		internal unsafe static void RegisterAddInExitHandler()
		{
			_atexit_m(&nx);
		}

		/// <summary>
		/// Zeroes the ints at offsets 8 and 12 and returns the same pointer, as a constructor does.
		/// Offset 8 is the value AddInSetUnchangedTextHashValue uses as a CStView pointer, so a new
		/// add-in reports failure there until a view is stored.
		/// </summary>
		internal unsafe static CStAddIn* ConstructAddIn(CStAddIn* o)
		{
			*(int*)((nint)o + 8) = 0;
			*(int*)((nint)o + 12) = 0;
			return o;
		}

		/// <summary>
		/// Publishes this add-in in the global g_pStAddIn, replacing any earlier one, and reports
		/// success with 0.
		/// </summary>
		internal unsafe static int AddInInitialize(CStAddIn* o)
		{
			g_pStAddIn = o;
			return 0;
		}

		/// <summary>
		/// Clears g_pStAddIn whatever it points to and zeroes offset 12; offset 8 is left
		/// unchanged.
		/// </summary>
		internal unsafe static void AddInTerminate(CStAddIn* o)
		{
			g_pStAddIn = null;
			*(int*)((nint)o + 12) = 0;
		}

		/// <summary>
		/// Writes 1 as a four-byte int through pVal and returns 0. A null pVal writes nothing and
		/// returns a negative failure code.
		/// </summary>
		internal unsafe static int AddInGetKind(CStAddIn* o, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003* pVal)
		{
			if (pVal != null)
			{
				*(int*)pVal = 1;
				return 0;
			}
			return -2147467261;
		}

		/// <summary>
		/// Same pattern as AddInGetKind: 1 is written for a valid pointer, and the same negative
		/// code is returned for null.
		/// </summary>
		internal unsafe static int AddInGetMode(CStAddIn* o, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004* pVal)
		{
			if (pVal != null)
			{
				*(int*)pVal = 1;
				return 0;
			}
			return -2147467261;
		}

		/// <summary>
		/// Forwards the hash to the view pointer stored at offset 8. The result starts as a
		/// negative failure code and becomes 0 only when that pointer is nonzero, so an add-in that
		/// was never given a view returns failure and touches nothing.
		/// </summary>
		internal unsafe static int AddInSetUnchangedTextHashValue(CStAddIn* o, uint ulHashValue)
		{
			int result = -2147467259;
			// The stored int is reinterpreted as an address, which holds only where pointers are
			// four bytes wide.
			uint view = (uint)(*(int*)((nint)o + 8));
			if (view != 0U)
			{
				ViewSetUnchangedTextHashValue((CStView*)view, ulHashValue);
				result = 0;
			}
			return result;
		}

		internal unsafe static void RegisterDebugEventExitHandler()
		{
			_atexit_m(&ot);
		}

		/// <summary>
		/// Placeholder that does nothing and reports success; DebugEventReserved2 and
		/// DebugEventReserved3 behave the same way.
		/// </summary>
		internal unsafe static int DebugEventReserved1(CStDebugEvent* o)
		{
			return 0;
		}

		internal unsafe static int DebugEventReserved2(CStDebugEvent* o)
		{
			return 0;
		}

		internal unsafe static int DebugEventReserved3(CStDebugEvent* o)
		{
			return 0;
		}

		/// <summary>
		/// Posts message 1477 to the view's window and returns at once. The message is queued and
		/// handled later by that window's thread, and the result is 0 whenever a view is set,
		/// whatever PostMessageA returns.
		/// </summary>
		internal unsafe static int DebugEventRefreshView(CStDebugEvent* o)
		{
			int result = -2147467259;
			// Offset 4 holds the view stored by DebugEventSetView; 0 means none has been stored.
			uint view = (uint)(*(int*)((nint)o + 4));
			if (view != 0U)
			{
				PostMessageA(GetViewWindowHandle((CStView*)view), 1477U, 0U, 0);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Uses the same guard as DebugEventRefreshView, but calls sl on the view directly instead
		/// of posting a message.
		/// </summary>
		internal unsafe static int DebugEventUpdateView(CStDebugEvent* o)
		{
			int result = -2147467259;
			uint view = (uint)(*(int*)((nint)o + 4));
			if (view != 0U)
			{
				sl((CStView*)view);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Stores the view at offset 4 unless pStView is null. A null argument leaves any earlier
		/// view in place, so this method cannot clear it.
		/// </summary>
		internal unsafe static void DebugEventSetView(CStDebugEvent* o, CStView* pStView)
		{
			if (pStView != null)
			{
				*(int*)((nint)o + 4) = (int)pStView;
			}
		}

		internal unsafe static int EditorViewReserved(IEditorView* o)
		{
			return 0;
		}

		internal unsafe static int DocumentReserved1(CStDocument* o)
		{
			return 0;
		}

		internal unsafe static int DocumentReserved2(CStDocument* o)
		{
			return 0;
		}

		internal unsafe static CObject* CreateStDocument()
		{
			CStDocument* ptr = (CStDocument*)@new(92U);
			bool constructed = false;
			CStDocument* document;
			try
			{
				if (ptr == null)
				{
					document = null;
					constructed = true;
				}
				else
				{
					document = pm(ptr);
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					___CxxCallUnwindDelDtor(&DeletePointer, ptr);
				}
			}
			return (CObject*)document;
		}

		internal unsafe static CRuntimeClass* GetStDocumentRuntimeClass()
		{
			return yh();
		}

		/// <summary>
		/// Returns the same negative failure code as DocumentRegisterPou, DocumentGetLocalFind and
		/// the other unsupported slots, whatever the input.
		/// </summary>
		internal unsafe static int DocumentNotImplemented1(CStDocument* o)
		{
			return -2147467263;
		}

		internal unsafe static int DocumentNotImplemented2(CStDocument* o)
		{
			return -2147467263;
		}

		internal unsafe static int DocumentNotImplemented3(CStDocument* o)
		{
			return -2147467263;
		}

		/// <summary>
		/// o points 88 bytes into the object that pp takes, so subtracting 88 gives that object's
		/// start. The result is 0 only when a view exists and ViewSetReadOnly succeeds, which needs
		/// an editor frame whose control casts to ITextEditor.
		/// </summary>
		internal unsafe static int DocumentSetViewReadOnly(CStDocument* o)
		{
			CStView* view = pp((CStDocument*)((nint)o - 88));
			int result = -2147467259;
			if (view != null && ViewSetReadOnly(view, true))
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Mirrors DocumentSetViewReadOnly but passes false to ViewSetReadOnly, so success means
		/// the editor control was made editable.
		/// </summary>
		internal unsafe static int DocumentSetViewWritable(CStDocument* o, [MarshalAs(UnmanagedType.U1)] bool state)
		{
			CStView* view = pp((CStDocument*)((nint)o - 88));
			int result = -2147467259;
			if (view != null && ViewSetReadOnly(view, false))
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Takes the registration arguments but reads none of them, and returns the shared negative
		/// failure code.
		/// </summary>
		internal unsafe static int DocumentRegisterPou(CStDocument* o, [MarshalAs(UnmanagedType.U1)] bool keyword, [MarshalAs(UnmanagedType.U1)] bool firmware, sbyte* pouName, sbyte* fileName, sbyte* groupName, uint ulCRC)
		{
			return -2147467263;
		}

		/// <summary>
		/// Returns 0 when the view's int at offset 204 is nonzero, and 1 otherwise, including when
		/// there is no view. Both values are non-negative, so a caller that only checks for failure
		/// sees success either way and must compare with 0 instead.
		/// </summary>
		internal unsafe static int DocumentQueryViewState(CStDocument* o)
		{
			CStView* view = pp((CStDocument*)((nint)o - 88));
			int result = 1;
			if (view != null && ViewIsStateSet(view))
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Leaves *ppvObject unwritten, so callers must not read it after this failure code;
		/// DocumentGetTranslate behaves the same way.
		/// </summary>
		internal unsafe static int DocumentGetLocalFind(CStDocument* o, ILocalFind** ppvObject)
		{
			return -2147467263;
		}

		internal unsafe static int DocumentGetTranslate(CStDocument* o, ITranslate** ppITranslate)
		{
			return -2147467263;
		}

		/// <summary>
		/// Sets ReadOnly to the inverse of bWriteAccess, so true yields an editable control. It
		/// works on the editor frame directly rather than through ViewSetReadOnly, but fails in the
		/// same three cases: no view, no frame, or a control that is not an ITextEditor.
		/// </summary>
		internal unsafe static int DocumentSetWriteAccess(CStDocument* o, [MarshalAs(UnmanagedType.U1)] bool bWriteAccess)
		{
			int result = -2147467259;
			CStView* view = pp((CStDocument*)((nint)o - 88));
			if (view != null)
			{
				IEditorFrame2 editorFrame = xy((CNetView*)view);
				if (editorFrame != null)
				{
					try
					{
						// A direct cast throws InvalidCastException for any other control type;
						// the empty catch keeps result at the failure code.
						Syritia.Text.ITextEditor textEditor = (Syritia.Text.ITextEditor)editorFrame.Control;
						textEditor.ReadOnly = !bWriteAccess;
						result = 0;
					}
					catch (InvalidCastException)
					{
					}
				}
			}
			return result;
		}

		internal unsafe static int DocumentSetPlcAccessState(CStDocument* o, PlcPwdManUtl_PlcAccessType eNewPlcAccessState)
		{
			return -2147467263;
		}

		/// <summary>
		/// Dumping, validity checks and serialization do nothing for these objects.
		/// </summary>
		internal unsafe static void ObjectDump(CObject* o, CDumpContext* dc)
		{
		}

		internal unsafe static void ObjectAssertValid(CObject* o)
		{
		}

		internal unsafe static void ObjectSerialize(CObject* o, CArchive* ar)
		{
		}

		/// <summary>
		/// Reads the CWinApp pointer stored at offset 4 of the current module state.
		/// </summary>
		internal unsafe static CWinApp* AfxGetApp()
		{
			return *(CWinApp**)((nint)AfxGetModuleState() + 4);
		}

		/// <summary>
		/// The modified flag is the int at offset 72 of the document; DocumentSetModifiedFlag
		/// writes that same int, and any nonzero value counts as modified.
		/// </summary>
		internal unsafe static int DocumentIsModified(CDocument* o)
		{
			return *(int*)((nint)o + 72);
		}

		internal unsafe static void DocumentSetModifiedFlag(CDocument* o, int bModified)
		{
			*(int*)((nint)o + 72) = bModified;
		}

		/// <summary>
		/// Serves as the deleter that CreateStDocument and CreateStView pass to
		/// ___CxxCallUnwindDelDtor when construction throws.
		/// </summary>
		internal unsafe static void DeletePointer(void* p)
		{
			delete(p);
		}

		/// <summary>
		/// Returns 0, meaning equal, when either argument is null or has an empty InstanceName;
		/// otherwise it uses culture-sensitive String.CompareTo. Names compare as text, not as
		/// numbers: for Pump2 against Pump10, '2' meets '1' first and the result is positive, so
		/// Pump10 sorts before Pump2.
		/// </summary>
		internal static int FunctionBlockInstanceComparer(FunctionBlockInstanceData fbFirst, FunctionBlockInstanceData fbSecond)
		{
			int result = 0;
			if (fbFirst != null && fbSecond != null && !string.IsNullOrEmpty(fbFirst.InstanceName) && !string.IsNullOrEmpty(fbSecond.InstanceName))
			{
				result = fbFirst.InstanceName.CompareTo(fbSecond.InstanceName);
			}
			return result;
		}

		internal unsafe static void WinFormsViewOnDraw(Microsoft.VisualC.MFC.CWinFormsView* o, CDC* p)
		{
		}

		internal unsafe static int ViewReserved1(CStView* o)
		{
			return 0;
		}

		/// <summary>
		/// Uses the same allocate-then-construct pattern as CreateStDocument, with 288 bytes and rw
		/// in place of pm; if rw throws, the block is released through DeletePointer.
		/// </summary>
		internal unsafe static CObject* CreateStView()
		{
			CStView* ptr = (CStView*)@new(288U);
			bool constructed = false;
			CStView* view;
			try
			{
				if (ptr == null)
				{
					view = null;
					constructed = true;
				}
				else
				{
					view = rw(ptr);
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					___CxxCallUnwindDelDtor(&DeletePointer, ptr);
				}
			}
			return (CObject*)view;
		}

		internal unsafe static CRuntimeClass* GetStViewRuntimeClass()
		{
			return zb();
		}

		internal unsafe static AFX_MSGMAP* GetViewMessageMap(CStView* o)
		{
			return rv();
		}

		/// <summary>
		/// The window handle is the pointer at offset 32, the same offset EnableWnd and DisableWnd
		/// read from a CWnd.
		/// </summary>
		internal unsafe static HWND__* GetViewWindowHandle(CStView* o)
		{
			return *(HWND__**)((nint)o + 32);
		}

		/// <summary>
		/// Sets ReadOnly on the view's editor control to bState. Returns true only when xy yields a
		/// frame whose Control casts to ITextEditor; with a null frame or another control type, it
		/// changes nothing and returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ViewSetReadOnly(CStView* o, [MarshalAs(UnmanagedType.U1)] bool bState)
		{
			bool result = false;
			IEditorFrame2 editorFrame = xy((CNetView*)o);
			if (editorFrame != null)
			{
				try
				{
					((Syritia.Text.ITextEditor)editorFrame.Control).ReadOnly = bState;
					result = true;
				}
				catch (InvalidCastException)
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Asks the ISTComponent service whether the view's control is checked. When tl(o) is true
		/// and the event sink's check value lacks any of the three handler flags, the control is
		/// first added as unchecked, so IsObjectChecked sees that change. An InvalidCastException
		/// from the service cast returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ViewIsObjectChecked(CStView* o)
		{
			bool result = false;
			// The IEditorFrame2 from xy is used through its IFrameworkWindow2 side, which is
			// enough to reach Control.
			IFrameworkWindow2 frameworkWindow = xy((CNetView*)o);
			if (frameworkWindow != null)
			{
				try
				{
					Syritia.ST.ISTComponent stComponent = (Syritia.ST.ISTComponent)Syritia.ST.AFIntegration.AFHost.GetService(typeof(Syritia.ST.ISTComponent));
					if (tl(o))
					{
						// The event sink's GCHandle is stored at offset 192 of the view, the same
						// slot that ViewSetUnchangedTextHashValue and ViewPreTranslateMessage
						// read.
						int functionCallCheckValue = GetEventSinkConst((bn*)((nint)o + 192)).GetFunctionCallCheckValue();
						// Each test masks one flag and compares the result with that flag, so it
						// passes only when the bit is set. For example, a value with the changing
						// and changed flags but not the text-check flag fails the third test, and
						// the control is added as unchecked.
						if ((functionCallCheckValue & CStEventSink.CHANGING_HANDLER_CALLED) != CStEventSink.CHANGING_HANDLER_CALLED
							|| (functionCallCheckValue & CStEventSink.CHANGED_HANDLER_CALLED) != CStEventSink.CHANGED_HANDLER_CALLED
							|| (functionCallCheckValue & CStEventSink.CHECK_TEXT_CHANGE_CALLED) != CStEventSink.CHECK_TEXT_CHANGE_CALLED)
						{
							stComponent.AddUncheckedObject(frameworkWindow.Control);
						}
					}
					result = stComponent.IsObjectChecked(frameworkWindow.Control);
				}
				catch (InvalidCastException)
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Registers the view's control with the ISTComponent service as unchecked;
		/// ViewRemoveUncheckedObject undoes this. Nothing happens when there is no frame or a cast
		/// throws InvalidCastException.
		/// </summary>
		internal unsafe static void ViewAddUncheckedObject(CStView* o)
		{
			IFrameworkWindow2 frameworkWindow = xy((CNetView*)o);
			if (frameworkWindow != null)
			{
				try
				{
					Syritia.ST.ISTComponent stComponent = (Syritia.ST.ISTComponent)Syritia.ST.AFIntegration.AFHost.GetService(typeof(Syritia.ST.ISTComponent));
					stComponent.AddUncheckedObject(frameworkWindow.Control);
				}
				catch (InvalidCastException)
				{
				}
			}
		}

		/// <summary>
		/// Offset 192 holds a GCHandle stored as an int. Its target is cast to CStEventSink and
		/// given the hash only when the handle still has a target.
		/// </summary>
		internal unsafe static void ViewSetUnchangedTextHashValue(CStView* o, uint ulHashValue)
		{
			if (((GCHandle)new IntPtr(*(int*)((nint)o + 192))).Target != null)
			{
				((CStEventSink)((GCHandle)new IntPtr(*(int*)((nint)o + 192))).Target).SetUnchangedTextHashValue(ulHashValue);
			}
		}

		/// <summary>
		/// Handles a request for interface id 65 only. A null ppvObject returns one negative code,
		/// and any other id returns a different negative code with *ppvObject left untouched; id 65
		/// writes an address and returns 0.
		/// </summary>
		internal unsafe static int ViewQueryInterface(CStView* o, int interfaceId, void** ppvObject)
		{
			int result = -2147467261;
			if (ppvObject != null)
			{
				result = -2147467262;
				if (interfaceId == 65)
				{
					*ppvObject = ((nint)o - 184 != 0) ? (void*)((nint)o + 4) : null;
					result = 0;
				}
			}
			return result;
		}

		internal unsafe static void ViewRemoveUncheckedObject(CStView* o)
		{
			IFrameworkWindow2 frameworkWindow = xy((CNetView*)o);
			if (frameworkWindow != null)
			{
				try
				{
					Syritia.ST.ISTComponent stComponent = (Syritia.ST.ISTComponent)Syritia.ST.AFIntegration.AFHost.GetService(typeof(Syritia.ST.ISTComponent));
					stComponent.RemoveUncheckedObject(frameworkWindow.Control);
				}
				catch (InvalidCastException)
				{
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ViewIsStateSet(CStView* o)
		{
			bool result = false;
			// Any nonzero int at offset 204 counts as set.
			if (*(int*)((nint)o + 204) != 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Offset 196 holds the GCHandle of the OnlineMediator. Returns 0 after forwarding the
		/// change, or 1 when the handle has no target.
		/// </summary>
		internal unsafe static int ViewOnOnlineValuesChanged(CStView* o, uint wParam, int lParam)
		{
			int result = 1;
			if (((GCHandle)new IntPtr(*(int*)((nint)o + 196))).Target != null)
			{
				((Syritia.AFMediator.OnlineMediator)((GCHandle)new IntPtr(*(int*)((nint)o + 196))).Target).OnlineValuesChanged();
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Intercepts message 1804, reading the id from offset 4, the second field of the Win32 MSG
		/// structure. For that message it calls td, resets the event sink's undo marker and returns
		/// 1 so the message counts as handled. Every other message, and a null pMsg, goes to yu,
		/// whose result is returned.
		/// </summary>
		internal unsafe static int ViewPreTranslateMessage(CStView* o, tagMSG* pMsg)
		{
			int result;
			if (pMsg != null && *(int*)((nint)pMsg + 4) == 1804)
			{
				td(o);
				if (((GCHandle)new IntPtr(*(int*)((nint)o + 192))).Target != null)
				{
					((CStEventSink)((GCHandle)new IntPtr(*(int*)((nint)o + 192))).Target).ResetUndoMarker();
				}
				result = 1;
			}
			else
			{
				result = yu((CWnd*)o, pMsg);
			}
			return result;
		}

		/// <summary>
		/// Frees the GCHandle whose value is stored in the first int of o, then zeroes that int.
		/// The slot must not be freed again or read until a new handle is stored.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static void FreeEventSinkHandle(bn* o)
		{
			((GCHandle)new IntPtr(*(int*)o)).Free();
			*(int*)o = 0;
		}

		/// <summary>
		/// GetEventSink and GetEventSinkConst read the same handle and cast its target; a target of
		/// any other type throws InvalidCastException.
		/// </summary>
		internal unsafe static CStEventSink GetEventSink(bn* o)
		{
			return (CStEventSink)((GCHandle)new IntPtr(*(int*)o)).Target;
		}

		internal unsafe static CStEventSink GetEventSinkConst(bn* o)
		{
			return (CStEventSink)((GCHandle)new IntPtr(*(int*)o)).Target;
		}

		/// <summary>
		/// Uses the same free-and-zero steps as FreeEventSinkHandle, applied to the OnlineMediator
		/// slot.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static void FreeOnlineMediatorHandle(bo* o)
		{
			((GCHandle)new IntPtr(*(int*)o)).Free();
			*(int*)o = 0;
		}

		/// <summary>
		/// Casts the target the same way; a target of any other type throws InvalidCastException.
		/// </summary>
		internal unsafe static Syritia.AFMediator.OnlineMediator GetOnlineMediator(bo* o)
		{
			return (Syritia.AFMediator.OnlineMediator)((GCHandle)new IntPtr(*(int*)o)).Target;
		}

		internal unsafe static Syritia.AFMediator.OnlineMediator GetOnlineMediatorConst(bo* o)
		{
			return (Syritia.AFMediator.OnlineMediator)((GCHandle)new IntPtr(*(int*)o)).Target;
		}

		/// <summary>
		/// Passes 1 to EnableWindow for the handle at offset 32; DisableWnd passes 0 for the same
		/// handle.
		/// </summary>
		internal unsafe static void EnableWnd(CWnd* o)
		{
			EnableWindow(*(HWND__**)((nint)o + 32), 1);
		}

		internal unsafe static void DisableWnd(CWnd* o)
		{
			EnableWindow(*(HWND__**)((nint)o + 32), 0);
		}

		internal unsafe static void WndDoDataExchange(CWnd* o, CDataExchange* pDX)
		{
		}

		/// <summary>
		/// Creates the font with CreateFontA, attaches the new handle to o through yx and returns
		/// yx's result. If CreateFontA fails, its null handle is still passed to yx.
		/// </summary>
		internal unsafe static int FontCreateFont(CFont* o, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, sbyte* lpszFacename)
		{
			return yx((CGdiObject*)o, CreateFontA(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
		}

		internal unsafe static int ViewReserved2(CStView* o)
		{
			return 0;
		}

		internal unsafe static int ViewPreparePrintingReserved(CStView* o, CPrintInfo* pInfo, [MarshalAs(UnmanagedType.U1)] bool initView)
		{
			return 0;
		}

		/// <summary>
		/// Entered with o pointing 188 bytes into the view. Writes 3 to the int at o + 96, then
		/// calls vd with o - 188, and always returns 0.
		/// </summary>
		internal unsafe static int ViewBeginPrintingThunk(CStView* o, CDC* pDC, CPrintInfo* pInfo)
		{
			*(int*)((nint)o + 96) = 3;
			vd((CStView*)((nint)o - 188), pDC, pInfo);
			return 0;
		}

		/// <summary>
		/// Makes the same 188-byte adjustment as ViewBeginPrintingThunk before calling vf, but
		/// writes no field.
		/// </summary>
		internal unsafe static int ViewEndPrintingThunk(CStView* o, CDC* pDC, CPrintInfo* pInfo)
		{
			vf((CStView*)((nint)o - 188), pDC, pInfo);
			return 0;
		}

		/// <summary>
		/// Returns the shared negative failure code without touching ctrlList.
		/// </summary>
		internal unsafe static int ViewGetControlList(CStView* o, bs* ctrlList)
		{
			return -2147467263;
		}

		/// <summary>
		/// Stores 1 at offset 284 when the int at offset 8 of pInfo is 1, and 2 for any other
		/// value. Returns 1 only if ViewDoPreparePrinting succeeds; a null pInfo writes nothing and
		/// returns 0. For example, 0 at pInfo offset 8 stores 2, and the result then depends on zi.
		/// </summary>
		internal unsafe static int ViewOnPreparePrinting(CStView* o, CPrintInfo* pInfo)
		{
			int result = 0;
			if (pInfo != null)
			{
				if (*(int*)((nint)pInfo + 8) == 1)
				{
					*(int*)((nint)o + 284) = 1;
				}
				else
				{
					*(int*)((nint)o + 284) = 2;
				}
				if (ViewDoPreparePrinting(o, pInfo))
				{
					result = 1;
				}
			}
			return result;
		}

		/// <summary>
		/// Called with the view itself, so unlike ViewBeginPrintingThunk there is no 188-byte
		/// adjustment and offset 96 is not written.
		/// </summary>
		internal unsafe static void ViewOnBeginPrinting(CStView* o, CDC* pDC, CPrintInfo* pInfo)
		{
			vd(o, pDC, pInfo);
		}

		internal unsafe static void ViewOnEndPrinting(CStView* o, CDC* pDC, CPrintInfo* pInfo)
		{
			vf(o, pDC, pInfo);
		}

		/// <summary>
		/// Only an exact 1 from zi counts as success; 0 or any other value returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ViewDoPreparePrinting(CStView* o, CPrintInfo* pInfo)
		{
			bool result = false;
			if (zi((CView*)o, pInfo) == 1)
			{
				result = true;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool IsNativeReasonValid()
		{
			// uint.MaxValue in the DllMain reason counts as valid, and so does any vcclrit reason
			// but uint.MaxValue. Otherwise the DllMain reason must be neither 0 nor 1.
			if (__native_dllmain_reason == uint.MaxValue)
			{
				return true;
			}
			if (__native_vcclrit_reason != uint.MaxValue)
			{
				return true;
			}
			// For example, DllMain reason 1 with vcclrit reason uint.MaxValue reaches this line
			// and returns false, while DllMain reason 2 returns true.
			return __native_dllmain_reason != 1U && __native_dllmain_reason != 0U;
		}

		/// <summary>
		/// Boxes int.MaxValue, passes it to GC.KeepAlive and returns 0; cookie is never read.
		/// </summary>
		internal unsafe static int KeepAliveCallback(void* cookie)
		{
			GC.KeepAlive(int.MaxValue);
			return 0;
		}

		/// <summary>
		/// True in two cases: vl() holds while nd is false, or vm() holds while nf is false and the
		/// native startup state still has its default value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool IsNativeInitializationPending()
		{
			return (vl() && !nd) || (vm() && !nf && __native_startup_state == default(__enative_startup_state));
		}

		/// <summary>
		/// These Reset methods return each fixed-address static to its zero or default value.
		/// </summary>
		internal static void ResetDomainInitialized()
		{
			s_domainInitialized = 0;
		}

		internal static void ResetAppDomainExiting()
		{
			s_appDomainExiting = 0;
		}

		internal static void ResetInitFlag()
		{
			s_initFlag = false;
		}

		internal static void ResetProgressState3()
		{
			s_progressState3 = default(Progress.State);
		}

		internal static void ResetProgressState2()
		{
			s_progressState2 = default(Progress.State);
		}

		internal static void ResetProgressState4()
		{
			s_progressState4 = default(Progress.State);
		}

		internal static void ResetProgressState1()
		{
			s_progressState1 = default(Progress.State);
		}

		/// <summary>
		/// Stores this stage's message in the GC root before vo runs, so after a failure
		/// GetGcRootTarget reads back a message naming this stage.
		/// </summary>
		internal unsafe static void InitializeDefaultDomain(LanguageSupport* o)
		{
			SetGcRootTarget((bu*)o, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
			vo();
		}

		/// <summary>
		/// Stores its own stage message, then registers DomainUnload through zr.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static void RegisterUnloadEvents(LanguageSupport* o)
		{
			SetGcRootTarget((bu*)o, "The C++ module failed to load during registration for the unload events.\n");
			zr(new EventHandler(DomainUnload));
		}

		internal static void CallAppExitCallback()
		{
			_app_exit_callback();
		}

		/// <summary>
		/// Runs _exit_callback, then clears nd and nf. When nj is set, it also calls _cexit and
		/// resets the native startup state to its default before clearing nj, so _cexit runs at
		/// most once each time nj is set. Returns 0.
		/// </summary>
		internal unsafe static int NativeExitCallback(void* cookie)
		{
			_exit_callback();
			nd = false;
			if (nj)
			{
				_cexit();
				__native_startup_state = default(__enative_startup_state);
				nj = false;
			}
			nf = false;
			return 0;
		}

		/// <summary>
		/// Runs the exit work at most once per domain. The domain must have finished initializing,
		/// and Interlocked.Exchange lets through only the first caller that changes
		/// s_appDomainExiting from 0 to 1. Example: with two domains loaded, the first unload takes
		/// ng from 2 to 1 and skips wf; the second takes it to 0 and runs wf.
		/// </summary>
		[PrePrepareMethod]
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		internal static void DomainUnload(object source, EventArgs arguments)
		{
			if (s_domainInitialized != 0 && Interlocked.Exchange(ref s_appDomainExiting, 1) == 0)
			{
				bool lastDomain = Interlocked.Decrement(ref ng) == 0;
				_app_exit_callback();
				if (lastDomain)
				{
					wf();
				}
			}
		}

		/// <summary>
		/// Undoes the count taken by Initialize after a failed start: it lowers ng, runs the app
		/// exit callback, and runs wf when the count reaches 0. Any exception, including one not
		/// derived from Exception, goes to zq with the startup exception.
		/// </summary>
		[DebuggerStepThrough]
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		internal unsafe static void Cleanup(LanguageSupport* o, Exception innerException)
		{
			try
			{
				bool lastDomain = Interlocked.Decrement(ref ng) == 0;
				CallAppExitCallback();
				if (lastDomain)
				{
					wf();
				}
			}
			catch (Exception exception)
			{
				zq(innerException, exception);
			}
			catch
			{
				zq(innerException, null);
			}
		}

		/// <summary>
		/// Starts module support for one domain. The ng increment sits in a finally block under
		/// PrepareConstrainedRegions, so a thread abort cannot land between the increment and
		/// setting initialized. The handlers use that flag to decide whether Cleanup must undo the
		/// count, then pass zo the message last stored in the GC root.
		/// </summary>
		[DebuggerStepThrough]
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		internal unsafe static void Initialize(LanguageSupport* o)
		{
			bool initialized = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Stores the generic failure message before any step that can throw.
				SetGcRootTarget((bu*)o, "The C++ module failed to load.\n");
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
				}
				finally
				{
					Interlocked.Increment(ref ng);
					initialized = true;
				}
				// wc runs only after the count is raised, so an exception from wc always goes
				// through Cleanup.
				wc(o);
			}
			catch (Exception exception)
			{
				if (initialized)
				{
					Cleanup(o, exception);
				}
				// Cleanup runs before zo, so the count is lowered before the failure is reported.
				zo(GetGcRootTarget((bu*)o), exception);
			}
			catch
			{
				if (initialized)
				{
					Cleanup(o, null);
				}
				zo(GetGcRootTarget((bu*)o), null);
			}
		}

		/// <summary>
		/// Allocates the GC root slot at the start of LanguageSupport; DestructLanguageSupport
		/// frees it, so each construction needs exactly one destruction.
		/// </summary>
		internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* o)
		{
			ConstructGcRoot((bu*)o);
			return o;
		}

		internal unsafe static void DestructLanguageSupport(LanguageSupport* o)
		{
			DestructGcRoot((bu*)o);
		}

		/// <summary>
		/// Allocates a normal GCHandle with no target and stores its value as an int in the first
		/// four bytes of o; SetGcRootTarget fills in the target later.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static bu* ConstructGcRoot(bu* o)
		{
			IntPtr handle = (IntPtr)GCHandle.Alloc(null);
			*(int*)o = (int)handle.ToPointer();
			return o;
		}

		[DebuggerStepThrough]
		internal unsafe static void DestructGcRoot(bu* o)
		{
			((GCHandle)new IntPtr(*(int*)o)).Free();
			*(int*)o = 0;
		}

		/// <summary>
		/// Setting Target on the local GCHandle copy still changes the shared handle, because a
		/// GCHandle value only refers to the runtime's handle slot. The value stored in o stays the
		/// same, and no new handle is allocated.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static bu* SetGcRootTarget(bu* o, string t)
		{
			GCHandle handle = (GCHandle)new IntPtr(*(int*)o);
			handle.Target = t;
			return o;
		}

		/// <summary>
		/// Casts the target to string. It is null until SetGcRootTarget runs, and a target that is
		/// not a string would throw InvalidCastException.
		/// </summary>
		internal unsafe static string GetGcRootTarget(bu* o)
		{
			return (string)((GCHandle)new IntPtr(*(int*)o)).Target;
		}

		/// <summary>
		/// Returns the stored handle boxed as a ValueType, or null when s_lockHandle is null, so
		/// callers must check for null before unboxing to GCHandle.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static ValueType GetLockHandle()
		{
			if (s_lockHandle != null)
			{
				return GCHandle.FromIntPtr(new IntPtr(s_lockHandle));
			}
			return null;
		}

		[DebuggerStepThrough]
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool IsLockInitialized()
		{
			return wr() != null;
		}

		/// <summary>
		/// If no lock object exists, this makes a new object, clears s_lockHandle, passes the
		/// object to wq and restarts the count at 0; every call then adds one reference. Example:
		/// two calls on a fresh module leave the count at 2.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static void AddLockReference()
		{
			if (!IsLockInitialized())
			{
				object value = new object();
				s_lockHandle = null;
				wq(value);
				s_lockRefCount = 0;
			}
			s_lockRefCount += 1;
		}

		/// <summary>
		/// Enters the monitor on the object from wr and returns true, or returns false without
		/// blocking when no lock exists. Each true result must be matched by ExitLock on the same
		/// thread, because Monitor.Exit throws on a thread that does not own the monitor.
		/// </summary>
		[DebuggerStepThrough]
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool EnterLock()
		{
			bool result = false;
			if (IsLockInitialized())
			{
				Monitor.Enter(wr());
				result = true;
			}
			return result;
		}

		[DebuggerStepThrough]
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool ExitLock()
		{
			bool result = false;
			if (IsLockInitialized())
			{
				Monitor.Exit(wr());
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Adds a reference and reports whether a lock object now exists; the reference is counted
		/// even when the result is false.
		/// </summary>
		[DebuggerStepThrough]
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool InitializeLock()
		{
			AddLockReference();
			return IsLockInitialized();
		}

		/// <summary>
		/// Undoes one AddLockReference or InitializeLock call; ws runs only when the count reaches
		/// exactly 0, so every release must pair with an earlier add.
		/// </summary>
		[DebuggerStepThrough]
		internal static void ReleaseLockReference()
		{
			s_lockRefCount -= 1;
			if (s_lockRefCount == 0)
			{
				ws();
			}
		}

		/// <summary>
		/// Sets up the module exit table: 128 bytes from the unmanaged heap, stored only in encoded
		/// form, with begin equal to end so it starts empty. Its capacity is 32 entries of 4 bytes
		/// each. Returns 1 on success, and 0 with nothing allocated when the lock cannot be set up.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static int _initatexit_m()
		{
			int result = 0;
			if (InitializeLock())
			{
				IntPtr hglobal = Marshal.AllocHGlobal(128);
				no = (delegate*<void>*)_encode_pointer(hglobal.ToPointer());
				np = no;
				nn = 32U;
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Does the same setup as _initatexit_m for the per-domain table, but returns 1 whether or
		/// not the table was allocated.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static int _initatexit_app_domain()
		{
			if (InitializeLock())
			{
				IntPtr hglobal = Marshal.AllocHGlobal(128);
				__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(hglobal.ToPointer());
				__onexitend_app_domain = __onexitbegin_app_domain;
				__exit_list_size_app_domain = 32U;
			}
			return 1;
		}

		/// <summary>
		/// typeof(ThisModule).Module is the module this code belongs to, so tokens are resolved
		/// against that module's metadata.
		/// </summary>
		[DebuggerStepThrough]
		internal static ModuleHandle GetThisModuleHandle()
		{
			return typeof(ThisModule).Module.ModuleHandle;
		}

		/// <summary>
		/// Reads the numeric value of methodToken as a metadata method token, resolves it in this
		/// module and returns that method's native entry point. Only the low 32 bits are used, and
		/// a value that is not a method token of this module makes ResolveMethodHandle throw.
		/// </summary>
		[DebuggerStepThrough]
		internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
		{
			ModuleHandle moduleHandle = GetThisModuleHandle();
			RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
			IntPtr functionPointer = methodHandle.GetFunctionPointer();
			return (delegate*<void*>)functionPointer.ToPointer();
		}
	}
}

// Stand-in: the native half of the ST editor add-in (b: the C++ members of CStDocument and
// CStView that are compiled to native code) and the C++/CLI runtime support linked into it (the
// msvcm start-up and exit lists), for the members of b.Module1 that the managed half
// calls. The objects are memory the host gets through operator new. Beside the offsets the managed
// half uses, the host stand-in and this file share two: the view's document at view +64 (CView)
// and the document's first view at document +80 (its view list, which the host fills).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Syritia.AFMediator;
using Syritia.Text;
using Syritia.UIFramework;
using Syncfusion.Windows.Forms.Edit;

// The host stand-in plays the add-in's native callers.
[assembly: InternalsVisibleTo("EngineeringHost")]
[assembly: InternalsVisibleTo("Syritia.Tests")]

namespace b
{
    internal partial class Module1
    {
        /// <summary>
        /// The add-in object the host initialized, or null.
        /// </summary>
        internal unsafe static CStAddIn* g_pStAddIn;

        /// <summary>
        /// Set once the native part of the module is initialized in this process.
        /// </summary>
        internal static bool nd;

        /// <summary>
        /// Set once the native start-up ran in the default domain.
        /// </summary>
        internal static bool nf;

        /// <summary>
        /// Set while the C runtime's exit (_cexit) is due.
        /// </summary>
        internal static bool nj;

        /// <summary>
        /// The application domains the module is initialized in.
        /// </summary>
        internal static int ng;

        /// <summary>
        /// The process exit list: its size in 4-byte units, its begin and end (encoded).
        /// </summary>
        internal static uint nn;

        internal unsafe static delegate*<void>* no;

        internal unsafe static delegate*<void>* np;

        /// <summary>
        /// The reasons the native entry points were called for; uint.MaxValue while not called.
        /// </summary>
        internal static uint __native_dllmain_reason = uint.MaxValue;

        internal static uint __native_vcclrit_reason = uint.MaxValue;

        internal static __enative_startup_state __native_startup_state;

        private unsafe static AFX_MSGMAP* s_viewMessageMap;

        /// <summary>
        /// CStDocument's constructor: a document without view, not modified.
        /// </summary>
        internal unsafe static CStDocument* pm(CStDocument* o)
        {
            for (int i = 0; i < sizeof(CStDocument); i++)
            {
                ((byte*)o)[i] = 0;
            }

            return o;
        }

        /// <summary>
        /// CStView's constructor: the view holds a new event sink and online mediator, and becomes
        /// the add-in's view.
        /// </summary>
        internal unsafe static CStView* rw(CStView* o)
        {
            for (int i = 0; i < sizeof(CStView); i++)
            {
                ((byte*)o)[i] = 0;
            }

            *(int*)((nint)o + 192) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new CStEventSink())).ToPointer();
            *(int*)((nint)o + 196) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new OnlineMediator())).ToPointer();
            if (g_pStAddIn != null)
            {
                *(int*)((nint)g_pStAddIn + 8) = (int)o;
            }

            return o;
        }

        /// <summary>
        /// The document's view.
        /// </summary>
        internal unsafe static CStView* pp(CStDocument* o)
        {
            return *(CStView**)((nint)o + 80);
        }

        /// <summary>
        /// Whether the view's document is modified.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool tl(CStView* o)
        {
            CDocument* document = *(CDocument**)((nint)o + 64);
            return document != null && DocumentIsModified(document) != 0;
        }

        /// <summary>
        /// Redraws the view's editor.
        /// </summary>
        internal unsafe static void sl(CStView* o)
        {
            IEditorFrame2 editorFrame = xy((CNetView*)o);
            if (editorFrame != null)
            {
                editorFrame.Control.Invalidate();
            }
        }

        /// <summary>
        /// The view's handler of its posted undo (message 1804): the editor goes back one step.
        /// </summary>
        internal unsafe static void td(CStView* o)
        {
            IEditorFrame2 editorFrame = xy((CNetView*)o);
            EditControl editor = editorFrame == null ? null : editorFrame.Control as EditControl;
            if (editor != null)
            {
                editor.Undo();
            }
        }

        /// <summary>
        /// Begin printing: the view takes no input until printing ends.
        /// </summary>
        internal unsafe static void vd(CStView* o, CDC* pDC, CPrintInfo* pInfo)
        {
            DisableWnd((CWnd*)o);
        }

        /// <summary>
        /// End printing.
        /// </summary>
        internal unsafe static void vf(CStView* o, CDC* pDC, CPrintInfo* pInfo)
        {
            EnableWnd((CWnd*)o);
        }

        /// <summary>
        /// CStView's message map: the online debugger's message 1477 (WM_USER + 453) goes to
        /// ViewOnOnlineValuesChanged.
        /// </summary>
        internal unsafe static AFX_MSGMAP* rv()
        {
            if (s_viewMessageMap == null)
            {
                AFX_MSGMAP_ENTRY* entries = (AFX_MSGMAP_ENTRY*)Marshal.AllocHGlobal(2 * sizeof(AFX_MSGMAP_ENTRY));
                entries[0] = new AFX_MSGMAP_ENTRY { nMessage = 1477U, pfn = (delegate*<CStView*, uint, int, int>)&ViewOnOnlineValuesChanged };
                entries[1] = default(AFX_MSGMAP_ENTRY);
                AFX_MSGMAP* map = (AFX_MSGMAP*)Marshal.AllocHGlobal(sizeof(AFX_MSGMAP));
                *map = new AFX_MSGMAP { lpEntries = entries };
                s_viewMessageMap = map;
            }

            return s_viewMessageMap;
        }

        /// <summary>
        /// The exit handler of the add-in's global object: the add-in is gone.
        /// </summary>
        internal unsafe static void nx()
        {
            g_pStAddIn = null;
        }

        /// <summary>
        /// The exit handler of the debug event's global object; the object owns nothing (its view
        /// belongs to the host), so nothing is released.
        /// </summary>
        internal static void ot()
        {
        }

        /// <summary>
        /// Calls the destructor on an object whose construction failed.
        /// </summary>
        internal unsafe static void ___CxxCallUnwindDelDtor(delegate*<void*, void> destructor, void* o)
        {
            destructor(o);
        }

        /// <summary>
        /// Adds a function to the process exit list; -1 when the list is missing or full.
        /// </summary>
        internal unsafe static int _atexit_m(delegate*<void> function)
        {
            int result = -1;
            if (no != null && EnterLock())
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)_decode_pointer(no);
                    delegate*<void>* end = (delegate*<void>*)_decode_pointer(np);
                    if ((end - begin + 1) * sizeof(void*) <= nn * 4)
                    {
                        *end = (delegate*<void>)_encode_pointer(function);
                        np = (delegate*<void>*)_encode_pointer(end + 1);
                        result = 0;
                    }
                }
                finally
                {
                    ExitLock();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the application domain's exit list.
        /// </summary>
        internal unsafe static void _app_exit_callback()
        {
            RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
            __onexitbegin_app_domain = null;
            __onexitend_app_domain = null;
        }

        /// <summary>
        /// Runs the process exit list.
        /// </summary>
        internal unsafe static void _exit_callback()
        {
            RunExitList(no, np);
            no = null;
            np = null;
        }

        /// <summary>
        /// Initializes the module in the current application domain, stage by stage.
        /// </summary>
        internal unsafe static void wc(LanguageSupport* o)
        {
            _initatexit_app_domain();
            if (vm())
            {
                InitializeDefaultDomain(o);
            }

            RegisterUnloadEvents(o);
            s_domainInitialized = 1;
        }

        /// <summary>
        /// The native start-up, once in the process: the process exit list.
        /// </summary>
        internal static void vo()
        {
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                __native_startup_state = __enative_startup_state.__initializing;
                _initatexit_m();
                __native_startup_state = __enative_startup_state.__initialized;
                nj = true;
            }

            nd = true;
            nf = true;
        }

        /// <summary>
        /// The process's end, after the last application domain.
        /// </summary>
        internal unsafe static void wf()
        {
            NativeExitCallback(null);
        }

        /// <summary>
        /// Whether the native entry point was called for the process.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool vl()
        {
            return IsNativeReasonValid();
        }

        /// <summary>
        /// Whether this is the default application domain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool vm()
        {
            return AppDomain.CurrentDomain.IsDefaultAppDomain();
        }

        /// <summary>
        /// Keeps the lock object.
        /// </summary>
        internal unsafe static void wq(object value)
        {
            s_lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
        }

        /// <summary>
        /// The lock object, or null.
        /// </summary>
        internal unsafe static object wr()
        {
            return s_lockHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(s_lockHandle)).Target;
        }

        /// <summary>
        /// Lets the lock object go.
        /// </summary>
        internal unsafe static void ws()
        {
            GCHandle.FromIntPtr(new IntPtr(s_lockHandle)).Free();
            s_lockHandle = null;
        }

        /// <summary>
        /// Calls an exit list's functions, the last added first, and frees the list.
        /// </summary>
        private unsafe static void RunExitList(delegate*<void>* encodedBegin, delegate*<void>* encodedEnd)
        {
            if (encodedBegin != null)
            {
                delegate*<void>* begin = (delegate*<void>*)_decode_pointer(encodedBegin);
                for (delegate*<void>* entry = (delegate*<void>*)_decode_pointer(encodedEnd) - 1; entry >= begin; entry--)
                {
                    ((delegate*<void>)_decode_pointer(*entry))();
                }

                Marshal.FreeHGlobal(new IntPtr(begin));
            }
        }
    }
}

/// <summary>
/// CStView's members of the native half.
/// </summary>
internal partial struct CStView
{
    /// <summary>
    /// The view takes dropped ST objects while its editor is a text editor the user may edit.
    /// </summary>
    public unsafe bool IsValidForStObjects()
    {
        fixed (CStView* view = &this)
        {
            IEditorFrame2 editorFrame = b.Module1.xy((CNetView*)view);
            TextEditorControl editor = editorFrame == null ? null : editorFrame.Control as TextEditorControl;
            return editor != null && !editor.ReadOnly;
        }
    }
}

/// <summary>
/// Passes a managed object to native code as the GCHandle a gcroot holds, and back; the native
/// side keeps the handle, so it is not freed after the call.
/// </summary>
internal class GcRootMarshaler : ICustomMarshaler
{
    private static readonly GcRootMarshaler Instance = new GcRootMarshaler();

    public static ICustomMarshaler GetInstance(string cookie)
    {
        return Instance;
    }

    public IntPtr MarshalManagedToNative(object managedObject)
    {
        return managedObject == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(managedObject));
    }

    public object MarshalNativeToManaged(IntPtr nativeData)
    {
        return nativeData == IntPtr.Zero ? null : GCHandle.FromIntPtr(nativeData).Target;
    }

    public void CleanUpNativeData(IntPtr nativeData)
    {
    }

    public void CleanUpManagedData(object managedObject)
    {
    }

    public int GetNativeDataSize()
    {
        return -1;
    }
}

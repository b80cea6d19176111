using System.Runtime.InteropServices;

// The native C++ types of the add-in, of MFC, ATL, the C++ library and Windows that the add-in's
// code reaches through pointers. Only pointers to them are used, and the fields the code reads at
// fixed offsets; so they are declared with the size the code allocates, where it allocates them.

/// <summary>
/// The add-in object: +8 the view, +12 reserved.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CStAddIn
{
}

/// <summary>
/// The ST document: its document interface at +88.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 92)]
internal struct CStDocument
{
}

/// <summary>
/// The ST view: +32 window, +184/+188 interfaces, +192 event sink, +196 online mediator,
/// +204 state, +284 print mode.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 288)]
internal partial struct CStView
{
}

/// <summary>
/// The debug event object: +4 its view.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CStDebugEvent
{
}

/// <summary>
/// A gcroot&lt;CStEventSink&gt;: a GCHandle in 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct bn
{
}

/// <summary>
/// A gcroot&lt;OnlineMediator&gt;.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct bo
{
}

/// <summary>
/// A gcroot&lt;String&gt;.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct bu
{
}

/// <summary>
/// A view's list of controls.
/// </summary>
internal struct bs
{
}

internal struct CNetView
{
}

internal struct CNetDocument
{
}

internal struct CMwtMultiDocTemplate
{
}

internal struct CUtlCrc
{
}

internal struct CVarUtil
{
}

internal struct CMfcUtlResTxtSingle
{
}

internal struct UtlResTxtSingle
{
}

internal struct CUtlModule
{
}

internal struct ISecurityManager
{
}

internal struct IMwtUnknown
{
}

internal struct IEditorView
{
}

internal struct ILocalFind
{
}

internal struct ITranslate
{
}

internal enum ChildFrameType
{
}

internal enum PlcPwdManUtl_PlcAccessType
{
}

/// <summary>
/// The add-in's kind.
/// </summary>
internal enum __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003
{
}

/// <summary>
/// The add-in's mode.
/// </summary>
internal enum __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004
{
}

internal struct CObject
{
}

internal struct CCmdTarget
{
}

internal struct CWnd
{
}

internal struct CView
{
}

/// <summary>
/// +72 the modified flag.
/// </summary>
internal struct CDocument
{
}

internal struct CWinApp
{
}

internal struct CWinThread
{
}

internal struct CDC
{
}

internal struct CGdiObject
{
}

internal struct CFont
{
}

internal struct CRgn
{
}

internal struct CStringList
{
}

internal struct CRuntimeClass
{
}

/// <summary>
/// +8 the preview flag.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CPrintInfo
{
}

internal struct CDumpContext
{
}

internal struct CArchive
{
}

internal struct CDataExchange
{
}

/// <summary>
/// A message map: the function that gives the base class's map (an AFX_MSGMAP* function; Mono
/// cannot lay out a struct whose function pointer names the struct) and the entries, ended by one
/// with message 0.
/// </summary>
internal unsafe struct AFX_MSGMAP
{
    public void* pfnGetBaseMap;

    public AFX_MSGMAP_ENTRY* lpEntries;
}

/// <summary>
/// A message and the handler that takes it.
/// </summary>
internal unsafe struct AFX_MSGMAP_ENTRY
{
    public uint nMessage;

    public uint nCode;

    public uint nID;

    public uint nLastID;

    public nuint nSig;

    public void* pfn;
}

/// <summary>
/// +4 the current application.
/// </summary>
internal struct AFX_MODULE_STATE
{
}

internal struct AFX_MAINTAIN_STATE2
{
}

internal struct __POSITION
{
}

internal struct HWND__
{
}

internal struct HDC__
{
}

internal struct HRGN__
{
}

internal struct HFONT__
{
}

internal struct HINSTANCE__
{
}

/// <summary>
/// +4 the message.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct tagMSG
{
}

internal struct tagPOINT
{
}

internal struct _RTL_CRITICAL_SECTION
{
}

internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// The start-up progress of the module's runtime support.
/// </summary>
internal class Progress
{
    internal enum State
    {
    }
}

/// <summary>
/// Names this module.
/// </summary>
internal class ThisModule
{
}

/// <summary>
/// The runtime support of the module: a gcroot&lt;String&gt; with the message of the start-up
/// stage.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LanguageSupport
{
}

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

namespace ATL
{
    /// <summary>
    /// CSimpleStringT&lt;char&gt;.
    /// </summary>
    internal struct ay
    {
    }

    /// <summary>
    /// CStringT&lt;char, StrTraitMFC&lt;char&gt;&gt;.
    /// </summary>
    internal struct be
    {
    }

    internal struct IAtlStringMgr
    {
    }
}

namespace std
{
    /// <summary>
    /// basic_string&lt;unsigned short&gt;.
    /// </summary>
    internal struct bf
    {
    }
}

namespace Microsoft.VisualC.MFC
{
    internal struct CWinFormsView
    {
    }
}

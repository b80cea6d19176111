/*
 * Turns editor, compiler and drag-and-drop events into actions on the text editor it holds.
 * TextChangedHandler records that it ran in the m_nFunctionCallCheck bit set and starts a timer
 * once both change markers are set. The timer's tick runs CheckTextChange with the current line
 * count and then clears the markers, so the next check waits until they are set again. After a
 * compile, or when SwitchOnlineState is called, it refreshes syntax coloring and parameter format
 * from m_fbParameter and m_baseLanguageLexems. Drags carrying function or function block data are
 * accepted as copies, and on drop a call text built from the dropped item is inserted at the drop
 * point.
 */
#define CODE_ANALYSIS

using Syritia.AFIntegration;
using Syritia.ST.AFIntegration;
using Syritia.Text;
using Syritia.UIFramework;
using Syritia.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

////////////////////////////////////////////////////////////////////////////////

internal partial class CStEventSink : IDisposable
{
    /// <summary>
    /// Bit values ORed into m_nFunctionCallCheck, one per handler, so one int records which of them
    /// have run; for example, 1 | 2 = 3 means both the changing and changed handlers ran.
    /// </summary>
    public static int CHECK_TEXT_CHANGE_CALLED = 4;
    public static int CHANGING_HANDLER_CALLED = 1;
    public static int CHANGED_HANDLER_CALLED = 2;

    private static int MAXIMUM_LINE_COUNT = 5000;
    private static int MAXIMUM_CHARACTER_COUNT = 200000;

    ///////////////////////////////////////////////////////////////////////////

    private void TextChangedHandler(object sender, EventArgs args)
    {
        // Start only when the timer is idle and both markers differ from -1, so repeated
        // TextChanged events before the tick do not restart it.
        if ((m_CheckTextChangesTimer.Enabled == false) && (m_nFirstChangedLine != -1)
            && (m_nUnchangedBottomLines != -1))
        {
            m_CheckTextChangesTimer.Start();
        }

        // The is test is false for null, so with no editor attached the parameter format update is
        // skipped.
        if (m_iTextEditor is ITextEditor)
        {
            StSafetyContext.UpdateParameterFormat(m_iTextEditor, m_fbParameter);
        }

        m_nFunctionCallCheck |= CHANGED_HANDLER_CALLED;
    }

    /////////////////////////////////////////////////////////////////////////

    private void CheckTextChangesTimer_Tick(object sender, EventArgs args)
    {
        // Stop first so each Start yields exactly one tick, even if CheckTextChange takes longer
        // than the interval.
        m_CheckTextChangesTimer.Stop();

        if (m_iTextEditorEdit is ITextEditorEdit)
        {
            // The line count is read at tick time, so edits made since the timer started are
            // already included.
            CheckTextChange(m_iTextEditorEdit.LineCount);
        }

        // Setting both markers back to -1 makes TextChangedHandler leave the timer off until they
        // are set again.
        m_nFirstChangedLine = -1;
        m_nUnchangedBottomLines = -1;
    }

    /////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
    private void CompilerManager_AfterCompile(object sender, EventArgs args)
    {
        if (m_editorFrame != null)
        {
            try
            {
                // If the service cannot be cast to IUIFramework2, the catch below swallows the
                // InvalidCastException and nothing is updated.
                IUIFramework2 framework = (IUIFramework2)AFHost.GetService(typeof(IUIFramework2));

                // Only the frame that has focus is refreshed; other open frames are left as they
                // are.
                if (m_editorFrame == framework.FocusedFrameworkWindow)
                {
                    StSafetyContext.UpdateSyntaxColoringConfiguration(m_editorFrame, m_fbParameter, m_baseLanguageLexems);
                    StSafetyContext.UpdateParameterFormat(m_iTextEditor, m_fbParameter);
                }
            }
            catch (System.InvalidCastException)
            { // no dock panel
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////

    unsafe private void DragEnter(object sender, DragEventArgs args)
    {
        if (args != null)
        {
            // Reset to None first, so any failed test below leaves the drop refused.
            args.Effect = DragDropEffects.None;

            if (m_pView != null && m_pView->IsValidForStObjects())
            {
                if (args.Data != null)
                {
                    if (args.Data.GetDataPresent(StDropData.DRAG_DROP_TYPE_FB) || args.Data.GetDataPresent(typeof(String)))
                    {
                        // Data that also carries either bus navigator address format is refused,
                        // even when it has function block or string data.
                        if (!args.Data.GetDataPresent(StDropData.BUSNAV_ADDRESS_TYPE)
                            && !args.Data.GetDataPresent(StDropData.BUSNAV_ADDRESS_TYPE_2))
                        {
                            args.Effect = DragDropEffects.Copy;
                        }
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////

    unsafe private void DragOver(object sender, DragEventArgs args)
    {
        if (args != null)
        {
            // The same test as in DragEnter runs on every move, so the cursor effect keeps
            // matching what a drop would be allowed to do.
            args.Effect = DragDropEffects.None;

            if (m_pView != null && m_pView->IsValidForStObjects())
            {
                if (args.Data != null)
                {
                    if (args.Data.GetDataPresent(StDropData.DRAG_DROP_TYPE_FB) || args.Data.GetDataPresent(typeof(String)))
                    {
                        if (!args.Data.GetDataPresent(StDropData.BUSNAV_ADDRESS_TYPE)
                            && !args.Data.GetDataPresent(StDropData.BUSNAV_ADDRESS_TYPE_2))
                        {
                            args.Effect = DragDropEffects.Copy;
                        }
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////

    unsafe private void DragDrop(object sender, DragEventArgs args)
    {
        if (args != null)
        {
            if (m_pView != null && m_pView->IsValidForStObjects())
            {
                if (args.Data != null)
                {
                    // Only the function block format is inserted; a drag that carried only a
                    // string is accepted by DragEnter and DragOver but inserts nothing here.
                    if (args.Data.GetDataPresent(StDropData.DRAG_DROP_TYPE_FB))
                    {
                        StDropData dropData = new StDropData(args.Data);

                        string buffer = GetDropString(dropData);

                        // An empty result, for example from a kind that is neither function nor
                        // function block, leaves the text and the undo history unchanged.
                        if (!string.IsNullOrEmpty(buffer))
                        {
                            if (m_iTextEditorEdit is ITextEditorEdit)
                            {
                                Syritia.Text.TextEditorControl control = (Syritia.Text.TextEditorControl)m_iTextEditorEdit;

                                if (control != null)
                                {
                                    // args.X and args.Y are screen coordinates: they are converted
                                    // to client coordinates and then to a text position whose Y is
                                    // the line and X the column.
                                    Point point = new Point(args.X, args.Y);
                                    Point client = control.PointToClient(point);
                                    Point pos = control.PointToVirtualPosition(client);

                                    // Wrapping the insert in an undo group makes the whole dropped
                                    // text one undo step.
                                    control.UndoGroupOpen();
                                    m_iTextEditorEdit.InsertText(pos.Y, pos.X, buffer);
                                    control.UndoGroupClose();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////

    private string GetDropString(StDropData dropData)
    {
        // Builds an empty string for kinds other than Function and FunctionBlock. For a function
        // ADD with inputs (IN1, ANY_NUM) and (IN2, ANY_NUM) it gives "ADD((* ANY_NUM *), (*
        // ANY_NUM *))". For a function block whose instance name is inst it gives "inst(IN1:=(*
        // ANY_NUM *), IN2:=(* ANY_NUM *));". With no inputs the results are "ADD()" and "inst();".
        StringBuilder builder = new StringBuilder();

        if (dropData != null)
        {
            string buf = String.Empty;

            if (dropData.PouKind == PouType.Function)
            {
                buf = dropData.PouName;
            }
            else if (dropData.PouKind == PouType.FunctionBlock)
            {
                // A function block is called through an instance, so the name comes from
                // GetFBInstanceName instead of the block name.
                buf = GetFBInstanceName(dropData.PouName);
            }

            if (!String.IsNullOrEmpty(buf))
            {
                builder.Append(buf);
                builder.Append('(');

                if (dropData.InputParameter != null && dropData.InputParameter.Count > 0)
                {
                    int nInput = 0;

                    while (nInput < dropData.InputParameter.Count)
                    {
                        // Functions get positional arguments with only the value in a comment;
                        // function blocks get named assignments Key:=(* Value *).
                        if (dropData.PouKind == PouType.Function)
                        {
                            builder.Append("(* ");
                            builder.Append(dropData.InputParameter[nInput].Value);
                            builder.Append(" *)");
                        }
                        else
                        {
                            builder.Append(dropData.InputParameter[nInput].Key);
                            builder.Append(":=(* ");
                            builder.Append(dropData.InputParameter[nInput].Value);
                            builder.Append(" *)");
                        }

                        // The separator is added after every entry except the last, so there is no
                        // trailing comma.
                        if (nInput < dropData.InputParameter.Count - 1)
                        {
                            builder.Append(", ");
                        }

                        ++nInput;
                    }
                }

                // A function call is an expression inside other code, while a function block call
                // is a statement of its own and ends with a semicolon.
                if (dropData.PouKind == PouType.Function)
                {
                    builder.Append(')');
                }
                else
                {
                    builder.Append(");");
                }
            }
        }

        return builder.ToString();
    }

    /////////////////////////////////////////////////////////////////////////

    public void ResetUndoMarker()
    {
        m_bUndoActive = false;
    }

    /////////////////////////////////////////////////////////////////////////

    public void SetUnchangedTextHashValue(UInt32 ulHashValue)
    {
        // The cast keeps the bits: in an unchecked context values above int.MaxValue wrap to
        // negative, for example 0x80000000 becomes -2147483648.
        m_nPreUpperHashCode = (int)ulHashValue;
    }

    /////////////////////////////////////////////////////////////////////////

    public int GetFunctionCallCheckValue()
    {
        // Callers test single bits with the flag constants, for example value &
        // CHANGED_HANDLER_CALLED.
        return m_nFunctionCallCheck;
    }

    //////////////////////////////////////////////////////////////////////////

    public void SwitchOnlineState()
    {
        if (m_editorFrame != null)
        {
            StSafetyContext.UpdateSyntaxColoringConfiguration(m_editorFrame, m_fbParameter, m_baseLanguageLexems);
        }
    }

    public CStEventSink()
    {
    }

    /// <summary>
    /// Only the check timer is released, and only when called from Dispose; the finalizer path does
    /// nothing.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
        if (fDisposing)
        {
            // cleanup managed memory.
            if (m_CheckTextChangesTimer != null)
                m_CheckTextChangesTimer.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Bit set of the *_HANDLER_CALLED and CHECK_TEXT_CHANGE_CALLED flags; TextChangedHandler only
    /// ever adds bits to it.
    /// </summary>
    private int m_nFunctionCallCheck;
    private ITextEditor m_iTextEditor;
    private IEditorFrame2 m_editorFrame;
    private ITextEditorEdit m_iTextEditorEdit;
    /// <summary>
    /// The value -1 means unset; the tick resets both markers to -1.
    /// </summary>
    private int m_nFirstChangedLine;
    private int m_nUnchangedBottomLines;
    private int m_nPreUpperHashCode;
    private int m_nPreBottomHashCode;

    private bool m_bUndoActive;
    private Timer m_CheckTextChangesTimer;

    /// <summary>
    /// Pointer to the native view, checked for null and for IsValidForStObjects before any drag is
    /// accepted or dropped.
    /// </summary>
    private unsafe CStView* m_pView;
    private Dictionary<string, StringDictionary> m_fbParameter;
    private ArrayList m_baseLanguageLexems;
}

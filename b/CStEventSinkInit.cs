using Syritia.AFIntegration;
using Syritia.Compiler;
using Syritia.ST;
using Syritia.ST.AFIntegration;
using Syritia.Text;
using Syritia.UIFramework;
using Syncfusion.Windows.Forms.Edit;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Windows.Forms;

////////////////////////////////////////////////////////////////////////////////

internal partial class CStEventSink
{
    /// <summary>
    /// Joins the sink to its view and the view's editor frame: the timer of the change check, the
    /// editor's change and drag events, and the compiler's AfterCompile. The editor's lexems as
    /// they are now are the base lexems each colouring starts from.
    /// </summary>
    public unsafe void Initialize(CStView* pView, IEditorFrame2 editorFrame)
    {
        m_pView = pView;
        m_editorFrame = editorFrame;
        m_iTextEditor = (ITextEditor)editorFrame.Control;
        m_iTextEditorEdit = (ITextEditorEdit)editorFrame.Control;
        m_fbParameter = new Dictionary<string, StringDictionary>();
        m_baseLanguageLexems = new ArrayList(((TextEditor)editorFrame.Control).Language.Lexems);
        m_nFirstChangedLine = -1;
        m_nUnchangedBottomLines = -1;

        // A burst of edits within the interval gives one check.
        m_CheckTextChangesTimer = new Timer();
        m_CheckTextChangesTimer.Interval = 1000;
        m_CheckTextChangesTimer.Tick += CheckTextChangesTimer_Tick;

        TextEditorControl control = (TextEditorControl)editorFrame.Control;
        control.TextChanging += TextChangingHandler;
        control.TextChanged += TextChangedHandler;
        control.AllowDrop = true;
        control.DragEnter += DragEnter;
        control.DragOver += DragOver;
        control.DragDrop += DragDrop;
        ((ICompilerManager)AFHost.GetService(typeof(ICompilerManager))).AfterCompile += CompilerManager_AfterCompile;
    }

    /////////////////////////////////////////////////////////////////////////

    private void TextChangingHandler(object sender, TextChangingEventArgs args)
    {
        // Widens the recorded range to the lines about to change: the first changed line, and the
        // lines below the range counted from the end, so that lines inserted or removed later in
        // the burst do not shift them.
        int unchangedBottomLines = m_iTextEditorEdit.LineCount - args.EndLine;

        if (m_nFirstChangedLine == -1 || args.StartLine < m_nFirstChangedLine)
        {
            m_nFirstChangedLine = args.StartLine;
        }

        if (m_nUnchangedBottomLines == -1 || unchangedBottomLines < m_nUnchangedBottomLines)
        {
            m_nUnchangedBottomLines = unchangedBottomLines;
        }

        m_nFunctionCallCheck |= CHANGING_HANDLER_CALLED;
    }

    /////////////////////////////////////////////////////////////////////////

    private void CheckTextChange(int lineCount)
    {
        // The text above the recorded range must hash to the value the host set for the unchanged
        // text. A text that differs there, or one too long to be hashed, makes the worksheet
        // unchecked.
        int upperHashCode = 0;
        int bottomHashCode = 0;
        bool hashed = lineCount <= MAXIMUM_LINE_COUNT && m_iTextEditor.Text.Length <= MAXIMUM_CHARACTER_COUNT;

        if (hashed)
        {
            StSafetyContext.GetCrcFromUnchangedText(m_iTextEditor, m_nFirstChangedLine, lineCount - m_nUnchangedBottomLines, out upperHashCode, out bottomHashCode);
        }

        if (!hashed || upperHashCode != m_nPreUpperHashCode)
        {
            ISTComponent stComponent = (ISTComponent)AFHost.GetService(typeof(ISTComponent));
            stComponent.AddUncheckedObject(m_editorFrame.Control);
        }

        m_nFunctionCallCheck |= CHECK_TEXT_CHANGE_CALLED;
    }

    /////////////////////////////////////////////////////////////////////////

    private string GetFBInstanceName(string fbName)
    {
        // The type's name with the first number the text does not use yet, e.g. "TON_1".
        int number = 1;
        string text = m_iTextEditor.Text;

        while (Regex.IsMatch(text, @"\b" + Regex.Escape(fbName + "_" + number) + @"\b", RegexOptions.IgnoreCase))
        {
            ++number;
        }

        return fbName + "_" + number;
    }
}

// Stand-in: the engineering program's native workbench (MFC) around the ST editor add-in in the
// folder b. It creates and initializes the add-in object, opens an ST worksheet as the add-in's
// document and view, whose window is the worksheet's editor frame in the main window, and makes
// the calls the add-in gets from the workbench: drops from its library browser, the unchanged-text
// hash, the checked state, read-only and write access, the view state, the online debugger's
// refresh, printing, and the add-in's kind and mode. Its window procedures carry out the add-in's
// PostMessageA and EnableWindow; its ST component keeps the editors whose text is unchecked.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using b;
using Syritia.AFIntegration;
using Syritia.AFMediator;
using Syritia.ST;
using Syritia.StandardUI;
using Syritia.Text;
using Syritia.UIFramework;
using Syritia.Utilities;

namespace EngineeringHost
{
    internal static unsafe class StWorkbench
    {
        /// <summary>
        /// The window procedures, kept alive while the native side holds them.
        /// </summary>
        private static readonly PostMessageProcedure PostProcedure = PostMessage;

        private static readonly EnableWindowProcedure EnableProcedure = EnableWindow;

        private static readonly Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>
        {
            { "open", Open },
            { "drop", Drop },
            { "type", Type },
            { "hash", Hash },
            { "checked", a => Console.WriteLine("IsObjectChecked: " + Module1.ViewIsObjectChecked(view)) },
            { "passed", a => Module1.ViewRemoveUncheckedObject(view) },
            { "readonly", a => Show("SetViewReadOnly", Module1.DocumentSetViewReadOnly(DocumentInterface)) },
            { "writable", a => Show("SetViewWritable", Module1.DocumentSetViewWritable(DocumentInterface, true)) },
            { "writeaccess", a => Show("SetWriteAccess", Module1.DocumentSetWriteAccess(DocumentInterface, bool.Parse(a[0]))) },
            { "viewstate", ViewState },
            { "marks", Marks },
            { "online", a => RefreshView() },
            { "print", Print },
            { "addin", AddIn },
        };

        private static Form mainWindow;

        private static CStAddIn* addIn;

        private static CStDocument* document;

        private static CStView* view;

        private static CStDebugEvent* debugEvent;

        private static IEditorFrame2 frame;

        private static TextEditor editor;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PostMessageProcedure(IntPtr window, uint message, uint wParam, int lParam);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int EnableWindowProcedure(IntPtr window, int enable);

        /// <summary>
        /// The document's interface, through which the workbench calls the document.
        /// </summary>
        private static CStDocument* DocumentInterface
        {
            get { return (CStDocument*)((nint)document + 88); }
        }

        /// <summary>
        /// The open view's online mediator, or null.
        /// </summary>
        internal static OnlineMediator ViewMediator
        {
            get { return view == null ? null : Module1.GetOnlineMediator((bo*)((nint)view + 196)); }
        }

        /// <summary>
        /// The online debugger's event object tells the view that values changed.
        /// </summary>
        internal static void RefreshView()
        {
            Show("RefreshView", Module1.DebugEventRefreshView(debugEvent));
        }

        /// <summary>
        /// st &lt;command&gt; ...: runs on the workbench's UI thread; "st wait &lt;ms&gt;" lets it run.
        /// </summary>
        public static void St(string[] args)
        {
            if (mainWindow == null)
            {
                Start();
            }

            if (args[0] == "wait")
            {
                Thread.Sleep(int.Parse(args[1]));
                return;
            }

            mainWindow.Invoke((Action)(() => Commands[args[0]](args.Skip(1).ToArray())));
        }

        [DllImport("libstaddinstub.so")]
        private static extern void staddin_set_window_procedures(PostMessageProcedure post, EnableWindowProcedure enable);

        /// <summary>
        /// Shows the main window on the workbench's UI thread and creates the add-in.
        /// </summary>
        private static void Start()
        {
            var shown = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                var window = StandardUIFramework.GetMainForm();
                window.Shown += (s, e) => shown.Set();
                Application.Run(window);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne();
            mainWindow = StandardUIFramework.GetMainForm();

            // The program's end closes the main window, unless that ended it.
            SafetyBuild.Framework.Terminated += (s, e) =>
            {
                if (mainWindow.InvokeRequired)
                {
                    mainWindow.Invoke((Action)mainWindow.Close);
                    thread.Join();
                }
            };
            staddin_set_window_procedures(PostProcedure, EnableProcedure);
            SafetyBuild.Framework.GetService<IServiceContainer>().AddService(typeof(ISTComponent), new StComponent());
            addIn = (CStAddIn*)Module1.@new((uint)sizeof(CStAddIn));
            Module1.ConstructAddIn(addIn);
            Show("AddIn Initialize", Module1.AddInInitialize(addIn));
        }

        /// <summary>
        /// open &lt;project&gt; &lt;node path&gt;: the worksheet's document and view; the view's
        /// window is the editor frame the UI framework opens on the worksheet.
        /// </summary>
        private static void Open(string[] a)
        {
            var uri = SafetyBuild.WorksheetUri(a[0], a[1]);
            document = (CStDocument*)Module1.CreateStDocument();
            view = (CStView*)Module1.CreateStView();
            frame = SafetyEditor.OpenStEditor(uri);
            editor = (TextEditor)frame.Control;

            // The view's window and document, as CView's creation and CDocument::AddView set them.
            *(IntPtr*)((nint)view + 32) = ((Control)frame).Handle;
            *(CStDocument**)((nint)view + 64) = document;
            *(CStView**)((nint)document + 80) = view;
            Module1.yv((CNetView*)view, frame);

            // The view's initial update joins its sink and mediator to the frame; the view reports
            // each change of the text to its document.
            Module1.GetEventSink((bn*)((nint)view + 192)).Initialize(view, frame);
            ViewMediator.Initialize(frame);
            editor.TextChanged += (s, e) => Module1.DocumentSetModifiedFlag((CDocument*)document, 1);
            debugEvent = (CStDebugEvent*)Module1.@new((uint)sizeof(CStDebugEvent));
            Module1.DebugEventSetView(debugEvent, view);
            editor.Focus();
            Console.WriteLine("Opened " + uri + ": " + editor.LineCount + " lines");
        }

        /// <summary>
        /// drop &lt;POU&gt; &lt;.pt file&gt; &lt;line&gt; &lt;column&gt; [format ...]: the library
        /// browser drags a POU (and data in further formats) onto a position of the text.
        /// </summary>
        private static void Drop(string[] a)
        {
            var file = Path.GetFullPath(a[1]);
            var utility = new Utility();
            utility.CalculateCrc32FromUnicodeString(File.Exists(file) ? File.ReadAllText(file) : string.Empty);
            var payload = new MemoryStream();
            var writer = new BinaryWriter(payload);
            writer.Write(false);
            writer.Write(false);
            foreach (var field in new[] { a[0], file, string.Empty })
            {
                writer.Write(Encoding.ASCII.GetBytes(field.PadRight(260, '\0')), 0, 260);
            }

            writer.Write(utility.ActualCrc32);
            payload.Position = 0;
            var source = new DataObject();
            source.SetData(StDropData.DRAG_DROP_TYPE_FB, payload);
            foreach (var format in a.Skip(4))
            {
                source.SetData(format, format);
            }

            var line = int.Parse(a[2]);
            var point = editor.PointToScreen(editor.GetTextRectangle(line, int.Parse(a[3]), int.Parse(a[3])).Location + new System.Drawing.Size(1, 1));
            var args = new DragEventArgs(new OleDataObject(source), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.None);
            foreach (var step in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" }.TakeWhile(s => s == "OnDragEnter" || args.Effect == DragDropEffects.Copy))
            {
                Raise(step, args);
                Console.WriteLine(step.Substring(2) + ": " + args.Effect);
            }

            Console.WriteLine("Line " + line + ": " + editor.GetLineText(line));
        }

        /// <summary>
        /// type &lt;line&gt; &lt;column&gt; &lt;text&gt;: a click on the position and the keys of
        /// the text ("\n" for Enter, "\b" for Backspace, "\z" for Ctrl+Z).
        /// </summary>
        private static void Type(string[] a)
        {
            var click = editor.GetTextRectangle(int.Parse(a[0]), int.Parse(a[1]), int.Parse(a[1])).Location + new System.Drawing.Size(1, 1);
            Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, click.X, click.Y, 0));
            foreach (var key in a[2].Replace("\\n", "\r").Replace("\\b", "\b").Replace("\\z", "\u001a"))
            {
                if (key == '\u001a')
                {
                    Raise("OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z));
                }
                else
                {
                    Raise("OnKeyPress", new KeyPressEventArgs(key));
                }
            }

            Console.WriteLine("Line " + a[0] + ": " + editor.GetLineText(int.Parse(a[0])));
        }

        /// <summary>
        /// The editor handles an event as if its window got it.
        /// </summary>
        private static void Raise(string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { e });
        }

        /// <summary>
        /// hash &lt;line&gt;: the safety component's hash of the text above the line becomes the
        /// add-in's unchanged-text hash.
        /// </summary>
        private static void Hash(string[] a)
        {
            int upper, bottom;
            StSafetyContext.GetCrcFromUnchangedText(editor, int.Parse(a[0]), int.Parse(a[0]), out upper, out bottom);
            Show("SetUnchangedTextHashValue", Module1.AddInSetUnchangedTextHashValue(addIn, (uint)upper));
        }

        /// <summary>
        /// viewstate [value]: sets the view's state, then asks the document for it.
        /// </summary>
        private static void ViewState(string[] a)
        {
            if (a.Length > 0)
            {
                *(int*)((nint)view + 204) = int.Parse(a[0]);
            }

            Show("QueryViewState", Module1.DocumentQueryViewState(DocumentInterface));
        }

        /// <summary>
        /// marks: the lexems the editor's language got beyond its own, and the background marks.
        /// </summary>
        private static void Marks(string[] a)
        {
            foreach (var lexem in editor.Language.Lexems.Cast<Syncfusion.Windows.Forms.Edit.Implementation.Config.ConfigLexem>().Where(l => l.FormatName != "KeyWord"))
            {
                Console.WriteLine("Lexem " + lexem.BeginBlock + " " + lexem.FormatName);
            }

            foreach (var mark in editor.BackgroundMarks)
            {
                Console.WriteLine("Mark " + mark.Item1 + " " + mark.Item2.Y + ":" + mark.Item2.X + "-" + mark.Item3.Y + ":" + mark.Item3.X + " " + editor.GetLineText(mark.Item2.Y).Substring(mark.Item2.X - 1, mark.Item3.X - mark.Item2.X + 1));
            }
        }

        /// <summary>
        /// print [preview|host]: MFC's printing of the view, or the host's through the view's
        /// printing interface; the view's window takes no input while it prints.
        /// </summary>
        private static void Print(string[] a)
        {
            byte* memory = stackalloc byte[sizeof(CPrintInfo)];
            var info = (CPrintInfo*)memory;
            *(int*)((nint)info + 8) = a.Contains("preview") ? 1 : 0;
            var printing = (CStView*)((nint)view + 188);
            var prepared = a.Contains("host") ? 1 : Module1.ViewOnPreparePrinting(view, info);
            Console.WriteLine("OnPreparePrinting: " + prepared + ", print mode " + *(int*)((nint)view + 284));
            if (prepared == 1)
            {
                if (a.Contains("host"))
                {
                    Module1.ViewBeginPrintingThunk(printing, null, info);
                }
                else
                {
                    Module1.ViewOnBeginPrinting(view, null, info);
                }

                Console.WriteLine("Printing " + editor.LineCount + " lines, print mode " + *(int*)((nint)view + 284) + ", view enabled: " + editor.Enabled);
                if (a.Contains("host"))
                {
                    Module1.ViewEndPrintingThunk(printing, null, info);
                }
                else
                {
                    Module1.ViewOnEndPrinting(view, null, info);
                }

                Console.WriteLine("Printed, view enabled: " + editor.Enabled);
            }
        }

        /// <summary>
        /// addin: the add-in object's kind and mode.
        /// </summary>
        private static void AddIn(string[] a)
        {
            int kind = 0, mode = 0;
            Show("GetKind", Module1.AddInGetKind(addIn, (__MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003*)&kind));
            Show("GetMode", Module1.AddInGetMode(addIn, (__MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004*)&mode));
            Console.WriteLine("Kind " + kind + ", mode " + mode);
            Show("GetKind without a result", Module1.AddInGetKind(addIn, null));
        }

        private static void Show(string call, int result)
        {
            Console.WriteLine(call + ": " + (result == 0 ? "S_OK" : result == 1 ? "S_FALSE" : "0x" + result.ToString("X8")));
        }

        /// <summary>
        /// The message goes to the window's thread, whose procedure hands it to the handler that
        /// the view's message map names for it.
        /// </summary>
        private static void PostMessage(IntPtr window, uint message, uint wParam, int lParam)
        {
            Control.FromHandle(window).BeginInvoke((Action)(() =>
            {
                for (var entry = Module1.GetViewMessageMap(view)->lpEntries; entry->nMessage != 0; entry++)
                {
                    if (entry->nMessage == message)
                    {
                        Console.WriteLine("View message " + message + ": " + ((delegate*<CStView*, uint, int, int>)entry->pfn)(view, wParam, lParam));
                    }
                }
            }));
        }

        private static int EnableWindow(IntPtr window, int enable)
        {
            var control = Control.FromHandle(window);
            var wasDisabled = !control.Enabled;
            control.Enabled = enable != 0;
            return wasDisabled ? 1 : 0;
        }

        /// <summary>
        /// A drop from a native source as .NET Framework hands it to a control: a data object whose
        /// innerData holds the source's data.
        /// </summary>
        private class OleDataObject : DataObject
        {
            private readonly IDataObject innerData;

            public OleDataObject(IDataObject innerData)
            {
                this.innerData = innerData;
                foreach (var format in innerData.GetFormats())
                {
                    this.SetData(format, innerData.GetData(format));
                }
            }
        }

        /// <summary>
        /// The safety component's record of unchecked editors.
        /// </summary>
        private class StComponent : ISTComponent
        {
            private readonly HashSet<object> uncheckedObjects = new HashSet<object>();

            public void AddUncheckedObject(object control)
            {
                Console.WriteLine("ST component: unchecked " + (control == editor ? frame.Caption : control));
                this.uncheckedObjects.Add(control);
            }

            public void RemoveUncheckedObject(object control)
            {
                this.uncheckedObjects.Remove(control);
            }

            public bool IsObjectChecked(object control)
            {
                return !this.uncheckedObjects.Contains(control);
            }
        }
    }
}

// Stand-in: the engineering program's ST editor window and the safety editor (SafetyAF) that
// calls the program's services: an editor opened on a worksheet is set up by the program's
// editor initializers; the verbs convert online values, ask for resources, manage solutions
// through IAFIntegrationHelper and convert FBD files, as the safety editor does.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Syritia.Compiler;
using Syritia.Components;
using Syritia.Online;
using Syritia.Plc.Internal;
using Syritia.Project;
using Syritia.ST.AFIntegration;
using Syritia.ST.CommonServices;
using Syritia.Text;
using Syritia.UIFramework;

namespace EngineeringHost
{
    internal static class SafetyEditor
    {
        /// <summary>
        /// The open ST editor, or null.
        /// </summary>
        private static EditorFrame editor;

        /// <summary>
        /// The program's framework, as the plug-ins find it.
        /// </summary>
        private static ISyritiaComponentFramework framework
        {
            get { return (ISyritiaComponentFramework)AFHost.ServiceProvider; }
        }

        /// <summary>
        /// editor open &lt;project&gt; &lt;node path&gt;[?InstancePath=...] | edit &lt;old&gt;
        /// &lt;new&gt; | save | revert | close | text | contexts (the services the editor got)
        /// </summary>
        public static void Editor(string[] args)
        {
            switch (args[0])
            {
                case "open":
                    SafetyBuild.Open(args[1]);
                    var solution = framework.GetService<ISolutionManagerService>().ActiveSolution;
                    var path = args[2].Split('?');
                    var node = solution.GetContentNode(new Uri(solution.Content.Nodes[0].CreateUri().OriginalString + "/" + path[0].TrimStart('/')));
                    editor = new EditorFrame(new Uri(node.CreateUri().OriginalString + (path.Length > 1 ? "?" + path[1] : string.Empty)), node);
                    foreach (var initializer in framework.Components.OfType<IEditorInitializer>())
                    {
                        initializer.Initialize(editor);
                    }

                    editor.EndInit();
                    Editor(new[] { "contexts" });
                    break;
                case "edit":
                    editor.Model.Text = editor.Model.Text.Replace(args[1], args[2]);
                    editor.EditorControl.IsModified = true;
                    break;
                case "save":
                    using (var writer = new StreamWriter(editor.Node.OpenWrite(), Encoding.UTF8))
                    {
                        writer.Write(editor.Model.Text);
                    }

                    editor.EditorControl.IsModified = false;
                    break;
                case "revert":
                    editor.Model.Text = Read(editor.Node);
                    editor.EditorControl.IsModified = false;
                    break;
                case "close":
                    editor.Close();
                    editor = null;
                    break;
                case "text":
                    Console.WriteLine(editor.Model.Text);
                    break;
                default:
                    var compiler = (ICompilerContext)editor.GetService(typeof(ICompilerContext));
                    var online = (OnlineContext)editor.GetService(typeof(IOnlineContext));
                    Console.WriteLine("Compiler context: " + (compiler == null ? "none" : "POU " + compiler.ProgramOrganizationUnit.Name + ", worksheet " + compiler.WorksheetName));
                    Console.WriteLine("Online context: " + (online == null ? "none" : "instance path prefix " + (online.InstancePathPrefix ?? "none")));
                    break;
            }
        }

        /// <summary>
        /// value from|from-eu|to|to-eu &lt;data type&gt; &lt;text&gt;: an entered text as the
        /// value it gives, or a value (as online values come, a text) as the text shown.
        /// </summary>
        public static void Value(string[] args)
        {
            var service = framework.GetService<IValueConversionService>();
            var descriptor = new OnlineItemDescriptor { DataType = args[1] };
            var value = args[0] == "from" ? service.FromString(args[2], descriptor)
                : args[0] == "from-eu" ? service.FromEUString(args[2], descriptor)
                : args[0] == "to" ? "\"" + service.ToString(args[2], descriptor) + "\""
                : "\"" + service.ToEUString(args[2], descriptor) + "\"";
            Console.WriteLine(value + " (" + value.GetType().Name + ")");
        }

        /// <summary>
        /// resource icon &lt;id&gt; [width height] | string &lt;id&gt;: an icon's size and the
        /// colour of its centre, or a text.
        /// </summary>
        public static void Resource(string[] args)
        {
            var resources = framework.GetService<ICommonResourceService2>();
            if (args[0] == "string")
            {
                Console.WriteLine(resources.GetString(args[1]) ?? "none");
                return;
            }

            var icon = args.Length > 2 ? resources.GetIcon(args[1], int.Parse(args[2]), int.Parse(args[3])) : resources.GetIcon(args[1]);
            using (var image = icon == null ? null : icon.ToBitmap())
            {
                Console.WriteLine(image == null ? "none" : image.Width + "x" + image.Height + " " + image.GetPixel(image.Width / 2, image.Height / 4).Name);
            }
        }

        /// <summary>
        /// solution template|open|save|saveas|close|add-pou|add-worksheet|add-library|read|write
        /// ...: the safety editor's calls of ISolutionManager; node paths are below the project,
        /// e.g. "/Logical Elements/Main.pou".
        /// </summary>
        public static void Solution(string[] args)
        {
            var solutions = framework.GetService<IAFIntegrationHelper>().SolutionManager;
            object result;
            switch (args[0])
            {
                case "template":
                    result = solutions.OpenTemplateSolution("TemplateSolutionNodes", args[1]);
                    break;
                case "open":
                    result = AnswerMessageBoxes(() => solutions.OpenSolution(args[1], args.Length > 2 ? (FileAccess)Enum.Parse(typeof(FileAccess), args[2]) : FileAccess.ReadWrite));
                    break;
                case "save":
                    result = solutions.SaveActiveSolution();
                    break;
                case "saveas":
                    result = solutions.SaveSolutionAs(args[1], args.Length > 2 && bool.Parse(args[2]));
                    break;
                case "close":
                    result = solutions.CloseActiveSolution();
                    break;
                case "add-pou":
                    result = Show(solutions.AddPouContentNode(args[1], args[2], solutions.GetContentNodeByPath(args[3])));
                    break;
                case "add-worksheet":
                    result = Show(solutions.AddCodeWorksheetContentNode(args[1], solutions.GetContentNodeByPath(args[2])));
                    break;
                case "add-library":
                    result = Show(solutions.AddFirmwareLibraryContentNode(args[1], solutions.GetContentNodeByPath(args[2])));
                    break;
                case "read":
                    result = solutions.GetContentNodeByPath(args[1]).Content;
                    break;
                case "write":
                    solutions.GetContentNodeByPath(args[1]).Content = args[2].Replace("\\n", Environment.NewLine);
                    result = "written";
                    break;
                default:
                    throw new ArgumentException("Unknown operation '" + args[0] + "'.");
            }

            Console.WriteLine(result + Environment.NewLine + "Active solution: " + (solutions.IsSolutionOpen() ? solutions.ActiveSolutionPath : "none"));
        }

        /// <summary>
        /// convert-fbd &lt;file&gt;: the FBD body of a version 2 file in the version 1 layout.
        /// </summary>
        public static void ConvertFbd(string[] args)
        {
            Console.WriteLine(framework.GetService<IAFIntegrationHelper>().GraphicDataConverter.ConvertFbdData(Path.GetFullPath(args[0])));
        }

        private static string Show(IContentNode node)
        {
            return node == null ? "none" : node.Name + " " + node.UriPath;
        }

        private static string Read(ContentNode node)
        {
            using (var reader = new StreamReader(node.OpenRead(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The program's console shows each message box a call opens and answers it with OK.
        /// </summary>
        private static T AnswerMessageBoxes<T>(Func<T> call)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        Console.WriteLine("[" + box.Text + "] " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                return call();
            }
        }

        /// <summary>
        /// An ST editor window on a worksheet: its document model is the text.
        /// </summary>
        private class EditorFrame : ServiceContainer, IEditorFrame2, IEditorDocument
        {
            public EditorFrame(Uri uri, ContentNode node)
            {
                this.Uri = uri;
                this.Node = node;
                this.Model = new TextEditorModel { Text = Read(node) };
                this.EditorControl = new StEditorControl();
                this.Caption = node.Name;
            }

            public event CancelEventHandler Closing;

            public event EventHandler Closed;

            public ContentNode Node { get; private set; }

            public TextEditorModel Model { get; private set; }

            public StEditorControl EditorControl { get; private set; }

            public string Caption { get; set; }

            public Control Control
            {
                get { return this.EditorControl; }
            }

            public string DocumentType
            {
                get { return ".st"; }
            }

            public string IconName { get; set; }

            public IEditorDocument Document
            {
                get { return this; }
            }

            public Uri Uri { get; private set; }

            public object Data
            {
                get { return this.Model; }
            }

            /// <summary>
            /// The text as the editor holds it.
            /// </summary>
            public Stream GetStream()
            {
                return new MemoryStream(Encoding.UTF8.GetBytes(this.Model.Text));
            }

            public void EndInit()
            {
                Console.WriteLine("Editor " + this.Caption + " opened on " + this.Uri);
            }

            /// <summary>
            /// Closes unless a Closing handler cancels.
            /// </summary>
            public void Close()
            {
                var e = new CancelEventArgs();
                this.Closing?.Invoke(this, e);
                if (!e.Cancel)
                {
                    this.Closed?.Invoke(this, EventArgs.Empty);
                    this.EditorControl.Dispose();
                }
            }
        }

        private class StEditorControl : Control, IEditorControl
        {
            private bool modified;

            public event EventHandler IsModifiedChanged;

            public bool IsModified
            {
                get
                {
                    return this.modified;
                }

                set
                {
                    if (this.modified != value)
                    {
                        this.modified = value;
                        this.IsModifiedChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}

// Stand-in: the safety editor (SafetyAF) calling the engineering program's services: it opens
// the main window's ST editor (".st") on a worksheet, which the program's editor initializers
// set up, converts online values, asks for resources, manages solutions through
// IAFIntegrationHelper and converts FBD files.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Syritia.Compiler;
using Syritia.Components;
using Syritia.Documents;
using Syritia.Online;
using Syritia.Plc.Internal;
using Syritia.Project;
using Syritia.ST.CommonServices;
using Syritia.Text;
using Syritia.UIFramework;

namespace EngineeringHost
{
    internal static class SafetyEditor
    {
        /// <summary>
        /// The open ST editor's frame in the main window, or null, and its worksheet.
        /// </summary>
        private static IEditorFrame2 frame;

        private static ContentNode node;

        /// <summary>
        /// editor open &lt;project&gt; &lt;node path&gt;[?InstancePath=...] | edit &lt;old&gt;
        /// &lt;new&gt; | save | revert | close | text | contexts (the services the editor got)
        /// </summary>
        public static void Editor(string[] args)
        {
            var editor = frame == null ? null : (TextEditor)frame.Control;
            switch (args[0])
            {
                case "open":
                    var path = args[2].Split('?');
                    var uri = SafetyBuild.WorksheetUri(args[1], path[0]);
                    node = SafetyBuild.Framework.GetService<ISolutionManagerService>().ActiveSolution.GetContentNode(uri);
                    frame = OpenStEditor(new Uri(node.CreateUri().OriginalString + (path.Length > 1 ? "?" + path[1] : string.Empty)));
                    Console.WriteLine("Editor " + node.Name + " opened on " + frame.Document.Uri);
                    Editor(new[] { "contexts" });
                    break;
                case "edit":
                    editor.Text = editor.Text.Replace(args[1], args[2]);
                    break;
                case "save":
                    using (var writer = new StreamWriter(node.OpenWrite(), Encoding.UTF8))
                    {
                        writer.Write(editor.Text);
                    }

                    break;
                case "revert":
                    using (var reader = new StreamReader(node.OpenRead(), Encoding.UTF8))
                    {
                        editor.Text = reader.ReadToEnd();
                    }

                    break;
                case "close":
                    SafetyBuild.Framework.GetService<IUIFramework2>().CloseEditors(new[] { frame });
                    ((IDocument)frame.Document).Release();
                    frame = null;
                    break;
                case "text":
                    Console.WriteLine(editor.Text);
                    break;
                default:
                    var compiler = (ICompilerContext)frame.GetService(typeof(ICompilerContext));
                    var online = (OnlineContext)frame.GetService(typeof(IOnlineContext));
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
            var service = SafetyBuild.Framework.GetService<IValueConversionService>();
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
            var resources = SafetyBuild.Framework.GetService<ICommonResourceService2>();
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
            var solutions = SafetyBuild.Framework.GetService<IAFIntegrationHelper>().SolutionManager;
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
                    // Worksheets are CRLF text, as the edit control writes them.
                    solutions.GetContentNodeByPath(args[1]).Content = args[2].Replace("\\n", "\r\n");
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
            Console.WriteLine(SafetyBuild.Framework.GetService<IAFIntegrationHelper>().GraphicDataConverter.ConvertFbdData(Path.GetFullPath(args[0])));
        }

        /// <summary>
        /// The main window's ST editor on the worksheet, set up by the editor initializers.
        /// </summary>
        internal static IEditorFrame2 OpenStEditor(Uri uri)
        {
            var editorFrame = SafetyBuild.Framework.GetService<IUIFramework2>().OpenEditor(".st", uri);
            ((TextEditor)editorFrame.Control).Model = (TextEditorModel)editorFrame.Document.Data;
            editorFrame.EndInit();
            return editorFrame;
        }

        private static string Show(IContentNode node)
        {
            return node == null ? "none" : node.Name + " " + node.UriPath;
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
    }
}

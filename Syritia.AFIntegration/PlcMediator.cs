/*
 * PlcMediator ties the editors, the project tree and the compiler together. Initialize only
 * subscribes to startup completion, and that handler hooks BeforeCompile so the shared error list
 * is cleared before every build. Each editor frame that opens with a document URI gets an online
 * context and, for code worksheets under a program organization unit, a compiler context. The
 * frame is tracked in openEditors so that save and close events can queue a background syntax
 * check. For builds, GetBuildItems walks the active solution's content tree into BuildItems and
 * records each item's node, which QueryBuildItemData later uses to supply a stream; value
 * conversions go to a shared ValueConversionService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Syritia.Utilities;
using Syritia.Components;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Online;
using Syritia.Project;
using Syritia.ST.AFIntegration;
using Syritia.ST.CommonServices;
using Syritia.UIFramework;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// Represents the mediator between the different PLC Components.
    /// </summary>
    /// <remarks>This class also implements the glue for parts of the UI framework.</remarks>
    public class PlcMediator : SyritiaComponent, IEditorInitializer, IBuildInformationService, ICompilerService, ICodeTransformationService, IValueConversionService
    {
        /// <summary>
        /// Log shared by the background syntax check, the compiler contexts and the toolbar
        /// compiler; CompilerManager_BeforeCompile clears it by this key.
        /// </summary>
        private const string ErrorListMessageLogKey = "ErrorList";
        /// <summary>
        /// Target queued when a closed editor needs recompiling; CancelBackgroundCompiler compares
        /// the running build against this name.
        /// </summary>
        private const string BackgroundCompileTargetName = "BackgroundSyntaxCheck";
        /// <summary>
        /// When Compile is asked for this target it first writes a processing message to the build
        /// log.
        /// </summary>
        private const string WorksheetConversionTargetName = "GenerateGsFile";
        /// <summary>
        /// Key of the log returned by BuildMessageLog, which Compile wraps in a filter for each
        /// synchronous build.
        /// </summary>
        private const string CompileMessageLogKey = "Build";
        /// <summary>
        /// These two flags are ORed together into the style passed to SafeMessageBox in FromString.
        /// </summary>
        private const UInt32 MessageBoxStateIconExclamation = 0x00000030;
        private const UInt32 MessageBoxStateTaskModal = 0x00002000;

        /// <summary>
        /// Holds one entry per editor frame that passed the checks in InitializeEditor;
        /// EditorFrame_Closed removes it, and lookups go by frame, by control or by content node.
        /// </summary>
        private readonly List<DecoratedEditorFrame> openEditors = new List<DecoratedEditorFrame>();
        /// <summary>
        /// Emptied and refilled by each GetBuildItems call, so QueryBuildItemData only resolves
        /// items from the latest item list.
        /// </summary>
        private readonly Dictionary<BuildItem, ContentNode> buildItemDictionary = new Dictionary<BuildItem, ContentNode>();
        private readonly List<ISolution> buildSolutions = new List<ISolution>();
        /// <summary>
        /// One converter instance serves all four IValueConversionService members.
        /// </summary>
        private readonly ValueConversionService valueConversionService = new ValueConversionService();

        /// <summary>
        /// Services below are resolved on first use through their properties and then cached for
        /// the component's lifetime.
        /// </summary>
        private ISolutionManagerService solutionManagerService;
        private ICompilerManager compilerManagerService;
        private FilterMessageLog errorLogField;
        private IMessageLogs2 messageLogsField;
        private ICompilerUtilityService compilerUtilitiesField;

        /// <summary>
        /// Provides the initialization required by the component.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override void Initialize()
        {
            // The base initialization runs before the handler is attached.
            base.Initialize();
            // Hooking the compiler manager waits for startup completion, when the service can be
            // resolved; see ComponentFramework_StartupCompleted.
            ComponentFramework.StartupCompleted += this.ComponentFramework_StartupCompleted;
        }

        #region IEditorInitializer Members

        /// <summary>
        /// Initializes the specified editor frame.
        /// </summary>
        /// <param name="editorFrame">The editor frame.</param>
        public void Initialize(IEditorFrame2 editorFrame)
        {
            // The editor-framework entry point; all the work is in InitializeEditor.
            this.InitializeEditor(editorFrame);
        }

        #endregion

        /// <summary>
        /// Returns null for a missing service only when throwException is false; with true it
        /// throws ServiceNotFoundException carrying the type's full name. Every caller in this
        /// class passes true.
        /// </summary>
        private T GetService<T>(bool throwException) where T : class
        {
            // The as cast also turns a service of the wrong type into null, which is then treated
            // like a missing service.
            T serviceQuery = this.GetService(typeof(T)) as T;
            if (serviceQuery == null)
            {
                if (throwException)
                {
                    throw new ServiceNotFoundException(typeof(T).FullName);
                }
            }
            return serviceQuery;
        }

        /// <summary>
        /// Resolved once; because the lookup throws when the service is absent, a successful get
        /// always returns a non-null value.
        /// </summary>
        private ISolutionManagerService SolutionManager
        {
            get
            {
                if (this.solutionManagerService == null)
                {
                    this.solutionManagerService = this.GetService<ISolutionManagerService>(true);
                }
                return this.solutionManagerService;
            }
        }

        /// <summary>
        /// Same lazy, throwing lookup as SolutionManager, used for every build, cancel and
        /// compiler-context call.
        /// </summary>
        private ICompilerManager CompilerManager
        {
            get
            {
                if (this.compilerManagerService == null)
                {
                    this.compilerManagerService = this.GetService<ICompilerManager>(true);
                }
                return this.compilerManagerService;
            }
        }

        /// <summary>
        /// Frames without an active solution, document or document URI are left untouched: no
        /// services, no event handlers and no openEditors entry.
        /// </summary>
        private void InitializeEditor(IEditorFrame2 editorFrame)
        {
            if (editorFrame == null)
            {
                throw new ArgumentNullException("editorFrame");
            }

            // All four conditions must hold; the later steps dereference both the active solution
            // and the document URI.
            if ((SolutionManager != null) &&
                (SolutionManager.ActiveSolution != null) &&
                (editorFrame.Document != null) &&
                (editorFrame.Document.Uri != null))
            {
                // Add the OnlineContext-Service to give the editor access to the current online context.

                String instancePrefix = DecoratedEditorFrame.CreateInstancePathPrefix(editorFrame.Document.Uri);
                // The prefix is computed from the document URI, so each frame gets its own online
                // context registered as a frame service.
                IOnlineContext onlineContext = new OnlineContextExtension(instancePrefix);
                ((IServiceContainer)editorFrame).AddService(typeof(IOnlineContext), onlineContext);

                // Hook event handlers.

                editorFrame.Closed += this.EditorFrame_Closed;

                // Set the compiler context.

                SetCompilerContext(editorFrame);

                // Hook the event handler

                IEditorControl editorControl = ((IFrameworkWindow2)editorFrame).Control as IEditorControl;
                // A frame whose control is not an IEditorControl is still tracked with a null
                // control; EditorFrame_Closed and QueryBuildItemData test for that.
                if (editorControl != null)
                {
                    // Only this event drives IsCompilationNecessary, so editors without a control
                    // never request a background compile on close.
                    editorControl.IsModifiedChanged += this.EditorControl_IsModifiedChanged;
                }
                // The node is stored with the frame so QueryBuildItemData can match a build item's
                // node to an open editor and read its unsaved text.
                ContentNode contentNode = this.SolutionManager.ActiveSolution.GetContentNode(editorFrame.Document.Uri);
                DecoratedEditorFrame decoratedEditorFrame = new DecoratedEditorFrame(editorFrame, editorControl, contentNode);
                this.openEditors.Add(decoratedEditorFrame);
            }
        }

        /// <summary>
        /// Queues an asynchronous build; does nothing when no solution is active. With
        /// saveBeforeCompilation the solution is saved first, so the build reads stored content.
        /// </summary>
        private void StartCompilation(string target, bool saveBeforeCompilation)
        {
            if (this.SolutionManager.ActiveSolution != null)
            {
                if (saveBeforeCompilation)
                {
                    this.SolutionManager.ActiveSolution.Save();
                }

                // The filtered ErrorList log is shared, which is why BeforeCompile clears it
                // before each build starts.
                IMessageLog2 errorLog = this.ErrorLog;
                // No state object is passed; the callback only completes the build.
                this.CompilerManager.BeginBuild(target, errorLog, null, this.BeginBuildCallback, null);
            }
        }

        /// <summary>
        /// Runs when the asynchronous build finishes; EndBuild's result is discarded, as outcomes
        /// reach the user through the error log.
        /// </summary>
        private void BeginBuildCallback(IAsyncResult result)
        {
            this.CompilerManager.EndBuild(result);
        }

        /// <summary>
        /// Created on first use and reused, so all compiler contexts and background builds write
        /// through the same filter.
        /// </summary>
        private FilterMessageLog ErrorLog
        {
            get
            {
                if (this.errorLogField == null)
                {
                    // The filter passes Error, Fatal, Warning and Info messages to the ErrorList
                    // log.
                    this.errorLogField = new FilterMessageLog(this.MessageLogs.GetMessageLog(ErrorListMessageLogKey), new[] { MessageSeverity.Error, MessageSeverity.Fatal, MessageSeverity.Warning, MessageSeverity.Info });
                }
                return this.errorLogField;
            }
        }

        private IMessageLogs2 MessageLogs
        {
            get
            {
                if (this.messageLogsField == null)
                {
                    this.messageLogsField = this.GetService<IMessageLogs2>(true);
                }
                return this.messageLogsField;
            }
        }

        /// <summary>
        /// Adds an ICompilerContext service to the frame only when the document's node exists and a
        /// context could be built for it; otherwise the frame has no such service.
        /// </summary>
        private void SetCompilerContext(IEditorFrame2 editorFrame)
        {
            if (editorFrame == null)
            {
                throw new ArgumentNullException("editorFrame");
            }

            // Unlike InitializeEditor, no active-solution check is made here; the caller has
            // already done it.
            if ((editorFrame.Document != null) && (editorFrame.Document.Uri != null))
            {
                // Same lookup as in InitializeEditor, done here to choose the kind of context.
                ContentNode contentNode = this.SolutionManager.ActiveSolution.GetContentNode(editorFrame.Document.Uri);

                // A URI with no matching node yields no compiler context, and no exception.
                if (contentNode != null)
                {
                    // Only ArgumentException is caught; other failures from context creation reach
                    // InitializeEditor's caller.
                    try
                    {
                        // Every context shares the ErrorLog, so syntax errors from all editors go
                        // to one list.
                        ICompilerContext compilerContext = CreateCompilerContextForContentNode(contentNode, editorFrame.Document.Uri, this.ErrorLog);
                        if (compilerContext != null)
                        {
                            ((IServiceContainer)editorFrame).AddService(typeof(ICompilerContext), compilerContext);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // This exception is expected and can safely be ignored.
                        // It is thrown when the uri of the content node cannot be converted into
                        // a compilable uri.
                    }
                }
            }
        }

        /// <summary>
        /// Returns a context only when a compiler project is loaded, the node is a CodeWorksheet
        /// and its parent is a ProgramOrganizationUnit; every other case returns null.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private ICompilerContext CreateCompilerContextForContentNode(ContentNode contentNode, Uri worksheetUri, IMessageLog2 messageLog)
        {
            if (contentNode == null)
            {
                throw new ArgumentNullException("contentNode");
            }

            if (worksheetUri == null)
            {
                throw new ArgumentNullException("worksheetUri");
            }

            if (messageLog == null)
            {
                throw new ArgumentNullException("messageLog");
            }

            ICompilerContext result = null;

            // OriginalString keeps the URI text as it was given, before the option part is cut
            // off.
            String uriString = worksheetUri.OriginalString;
            // Everything from the first '#' or '?' is dropped, e.g. "unit/sheet?x=1#2" becomes
            // "unit/sheet".
            Int32 optionIndex = uriString.IndexOfAny(new[] { '#', '?' });
            if (optionIndex != -1)
            {
                uriString = uriString.Substring(0, optionIndex);
            }

            // With no current compiler project, no context is created, whatever the node type.
            if (this.CompilerManager.CurrentCompilerProject != null)
            {
                switch (contentNode.NodeType)
                {
                    case "CodeWorksheet":
                        {
                            if (contentNode.Parent != null)
                            {
                                switch (contentNode.Parent.NodeType)
                                {
                                    case "ProgramOrganizationUnit":
                                        {
                                            // The context receives the trimmed URI, so worksheet
                                            // URIs that differ only in query or fragment text map
                                            // to the same string.
                                            CompilerContextWrapper compilerContext = new CompilerContextWrapper(this.CompilerManager, this.CompilerUtilities, uriString, messageLog);
                                            // The unit name is the parent's name without extension
                                            // ("Main.pou" becomes "Main"); its Kind metadata is
                                            // passed along unchanged.
                                            compilerContext.InitCodeWorksheetContext(Path.GetFileNameWithoutExtension(contentNode.Parent.Name), contentNode.Parent.GetMetadataValue("Kind"));
                                            result = compilerContext;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same lazy, throwing pattern as the other service properties; only compiler-context
        /// creation uses it.
        /// </summary>
        private ICompilerUtilityService CompilerUtilities
        {
            get
            {
                if (this.compilerUtilitiesField == null)
                {
                    this.compilerUtilitiesField = this.GetService<ICompilerUtilityService>(true);
                }
                return this.compilerUtilitiesField;
            }
        }

        /// <summary>
        /// Depth-first pre-order walk: a node's item is appended before its children's, and for the
        /// active project its core-library reference items come before the project item. Each
        /// node's item is also recorded in buildItemDictionary.
        /// </summary>
        private void CreateBuildItemForContentNode(ContentNode contentNode, IList<BuildItem> buildItems)
        {
            if (contentNode == null)
            {
                throw new ArgumentNullException("contentNode");
            }

            if (buildItems == null)
            {
                throw new ArgumentNullException("buildItems");
            }

            // The item type starts as the node type and is replaced only for Configuration and
            // Resource folders.
            string buildItemNodeType = contentNode.NodeType;
            // Default timestamp; only Resource folders may replace it below.
            DateTime buildItemTimeStamp = contentNode.Timestamp;

            if (contentNode.NodeType == "Folder")
            {
                string folderType = contentNode.GetMetadataValue("FolderType");
                if (folderType == "Configuration")
                {
                    buildItemNodeType = "Configuration";
                }
                else if (folderType == "Resource")
                {
                    // A Resource folder's timestamp is taken from its ResourceSettings stream, so
                    // regeneration follows changes to that stream.
                    buildItemNodeType = "Resource";

                    // Because coprocessor resources are temporarily not present in the pc/instances configuration list (which pc/instances are present in the variable resources list)
                    // the time stamp of the resource configuration is altered (set to the date of the content node that contains the variables of the respective resource). 
                    // This leads to a re-generation of the resource file in GenerateGsFile of the Syritia.PlcProject.targets only if the time stamp of the *.variables or *.resource streams has changed.

                    IEnumerable<ContentNode> subTree = contentNode.Subtree();
                    // Only the first ResourceSettings node anywhere in the folder's subtree is
                    // used.
                    ContentNode resourceVariablesNode = subTree.FirstOrDefault(temp => temp.NodeType == "ResourceSettings");
                    if (resourceVariablesNode != null)
                    {
                        // The timestamp is read from solution storage by stream name, not from the
                        // node's own Timestamp.
                        string fileName = resourceVariablesNode.GetStreamName();

                        var solutionStorage = resourceVariablesNode.Implementation().Solution.SolutionStorage;
                        // If that stream is missing, the folder keeps its own timestamp.
                        if (solutionStorage.ExistsStream(fileName))
                        {
                            buildItemTimeStamp = solutionStorage.GetStreamDate(fileName);
                        }
                    }
                }
            }

            // The remapped type goes into the item, but the switch further down still tests the
            // node's own NodeType.
            BuildItem buildItem = new BuildItem(buildItemNodeType, contentNode.Name);
            buildItem.TimeStamp = buildItemTimeStamp;
            buildItem.Uri = contentNode.CreateUri();

            // All node metadata is copied first, so the user-data values set below overwrite any
            // metadata with the same key.
            foreach (KeyValuePair<string, string> metaData in contentNode.Metadata)
            {
                buildItem.MetaData.Add(metaData);
            }

            // Only the node types listed here, compared as raw NodeType strings, have user data
            // copied into metadata.
            switch (contentNode.NodeType)
            {
                case "ProgramOrganizationUnit":
                case "CodeWorksheet":
                case "Resouce":
                case "Task":
                case "ProgramInstance":
                    // Keys not listed in the inner switch are ignored.
                    foreach (KeyValuePair<string, object> pair in contentNode.UserData)
                    {
                        switch (pair.Key)
                        {
                            case "Type":
                            case "Kind":
                            case "Interval":
                            case "Priority":
                            case "EventID":
                            case "Watchdog":
                            case "ReturnType":
                                // Each value is stored as its ToString text, e.g. an integer
                                // interval 100 becomes "100"; a null value would throw here.
                                buildItem.MetaData[pair.Key] = pair.Value.ToString();
                                break;
                        }
                    }
                    break;
            }

            // Only the project node belonging to the active solution gets the automatic
            // core-library references.
            if (buildItem.BuildItemType == "Project" && (contentNode.Implementation().Solution == SolutionManager.ActiveSolution))
            {
                // Add the dlls in the CoreLibraries folder as project references.

                String coreLibrariesDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CoreLibraries");
                // Library names come from the CoreLibraries folder beside the executable; only
                // file names are kept, e.g. "x/CoreLibraries/A.dll" becomes "A.dll". A missing
                // folder makes Directory.GetFiles throw.
                String[] coreLibraries = Directory.GetFiles(coreLibrariesDirectory, "*.dll").Select(lib => Path.GetFileName(lib)).ToArray();
                foreach (String libraryName in coreLibraries)
                {
                    BuildItem referenceBuildItem;
                    // This one library is never added as a reference, whatever the project
                    // contains.
                    if (!libraryName.Equals("eClrlib.dll", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only add a reference if there is not already a reference to the library.

                        ContentNode referenceNode = contentNode.Subtree().FirstOrDefault(tempNode =>
                        {
                            String temp;
                            // A Reference node counts as existing only when it has a HintPath
                            // whose file name matches, ignoring case; a reference without HintPath
                            // does not block the automatic one.
                            return ((tempNode.NodeType == "Reference") && tempNode.Metadata.TryGetValue("HintPath", out temp) && Path.GetFileName(temp).Equals(libraryName, StringComparison.OrdinalIgnoreCase));
                        });

                        if (referenceNode == null)
                        {
                            referenceBuildItem = new BuildItem("Reference", libraryName);
                            // MaxValue makes this reference look newer than any other timestamp.
                            referenceBuildItem.TimeStamp = DateTime.MaxValue;
                            // The URI is the project URI plus "/References/" and the file name,
                            // e.g. ".../Proj" gives ".../Proj/References/A.dll".
                            referenceBuildItem.Uri = new Uri(contentNode.CreateUri().OriginalString + "/" + "References" + "/" + libraryName);
                            // The placeholder names the CoreLibrariesPath property that
                            // GetProperties supplies, so the build resolves it to the folder
                            // scanned above.
                            referenceBuildItem.MetaData["HintPath"] = Path.Combine("$(CoreLibrariesPath)", libraryName);
                            referenceBuildItem.MetaData["SearchPaths"] = "$(CoreLibrariesPath)";
                            // Synthetic references go into the list but not into
                            // buildItemDictionary, so QueryBuildItemData leaves their Data unset.
                            buildItems.Add(referenceBuildItem);
                        }
                    }
                }
            }
            // The project item follows its synthetic references.
            buildItems.Add(buildItem);
            // Dictionary.Add throws on a key already present; each call adds a freshly created
            // item.
            this.buildItemDictionary.Add(buildItem, contentNode);

            // Children are handled after the node itself, giving the pre-order sequence.
            foreach (ContentNode childNode in contentNode.Nodes)
            {
                this.CreateBuildItemForContentNode(childNode, buildItems);
            }
        }

        /// <summary>
        /// Builds a description tree that mirrors the content tree, using the same folder-type
        /// remapping as CreateBuildItemForContentNode; each child's parent is the description just
        /// created.
        /// </summary>
        private ContentNodeDescription CreateContentNodeDescription(ContentNode contentNode, ContentNodeDescription parent)
        {
            string nodeType = contentNode.NodeType;

            if (contentNode.NodeType == "Folder")
            {
                string folderType = contentNode.GetMetadataValue("FolderType");
                if (folderType == "Configuration")
                {
                    nodeType = "Configuration";
                }
                else if (folderType == "Resource")
                {
                    nodeType = "Resource";
                }
            }

            ContentNodeDescription result = new ContentNodeDescription(contentNode.Name, nodeType, parent, contentNode.CreateUri());

            // Tested on the raw node, so a folder remapped above to Configuration or Resource
            // cannot also take this branch.
            if ((contentNode.NodeType == "Folder") && (contentNode.GetMetadataValue("FolderType") == "References"))
            {
                // Same folder, scan and exclusion as CreateBuildItemForContentNode; these entries
                // are added before the folder's real children.
                String coreLibrariesDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CoreLibraries");
                String[] coreLibraries = Directory.GetFiles(coreLibrariesDirectory, "*.dll").Select(lib => Path.GetFileName(lib)).ToArray();
                foreach (string libraryName in coreLibraries)
                {
                    if (!libraryName.Equals("eClrlib.dll", StringComparison.OrdinalIgnoreCase))
                    {
                        // The entry's parent is the folder's description, and its URI is the folder
                        // URI plus "/" plus the library name.
                        result.Childs.Add(new ContentNodeDescription(libraryName, "Reference", result, new Uri(contentNode.CreateUri().OriginalString + "/" + libraryName)));
                    }
                }
            }

            // Real children follow the synthetic library entries in Childs.
            foreach (ContentNode childNode in contentNode.Nodes)
            {
                ContentNodeDescription childDescription = this.CreateContentNodeDescription(childNode, result);
                if (childDescription != null)
                {
                    result.Childs.Add(childDescription);
                }
            }

            return result;
        }

        /// <summary>
        /// Derives the build output folder from the solution storage path: the extension is removed
        /// and "_bin" appended, e.g. "dir/Demo.ext" becomes "dir/Demo_bin".
        /// </summary>
        internal string GetBuildPath()
        {
            // ChangeExtension with null removes the extension together with its dot.
            String result = System.IO.Path.ChangeExtension(SolutionManager.ActiveSolution.SolutionStorage.StoragePath, null);

            result += "_bin";

            return result;
        }

        #region Event Handler

        /// <summary>
        /// Runs once at startup completion; from then on every build start clears the error list.
        /// </summary>
        private void ComponentFramework_StartupCompleted(object sender, EventArgs e)
        {
            this.CompilerManager.BeforeCompile += this.CompilerManager_BeforeCompile;
        }

        /// <summary>
        /// Unhooks the frame, stops tracking it and, when a save during editing marked it, forces
        /// and queues a background syntax check before disposing the frame's compiler context.
        /// </summary>
        private void EditorFrame_Closed(object sender, EventArgs e)
        {
            IEditorFrame2 editorFrame = (IEditorFrame2)sender;
            // Detached first so this handler cannot run again for the same frame.
            editorFrame.Closed -= this.EditorFrame_Closed;

            DecoratedEditorFrame decoratedEditorFrame = this.openEditors.FirstOrDefault(temp => temp.EditorFrame == editorFrame);
            if (decoratedEditorFrame != null)
            {
                if (decoratedEditorFrame.EditorControl != null)
                {
                    decoratedEditorFrame.EditorControl.IsModifiedChanged -= this.EditorControl_IsModifiedChanged;
                }
                // From here on QueryBuildItemData reads this node from storage instead of from the
                // editor.
                this.openEditors.Remove(decoratedEditorFrame);

                ICompilerContext compilerContext = editorFrame.GetService(typeof(ICompilerContext)) as ICompilerContext;
                if (compilerContext != null)
                {
                    // Set by EditorControl_IsModifiedChanged; otherwise the context is only
                    // disposed.
                    if (decoratedEditorFrame.IsCompilationNecessary)
                    {
                        if (!String.IsNullOrEmpty(compilerContext.WorksheetName) &&
                            compilerContext.ProgramOrganizationUnit != null &&
                            compilerContext.Method != null)
                        {
                            // Force update.

                            CodeWorksheet codeWorksheet = compilerContext.Method.CodeWorksheets[compilerContext.WorksheetName];
                            if (codeWorksheet != null)
                            {
                                // MinValue marks the worksheet as older than any source, so the
                                // next build processes it again.
                                codeWorksheet.TimeStamp = DateTime.MinValue;
                            }
                        }

                        // No save: the queued check runs on what is already stored.
                        this.StartCompilation(BackgroundCompileTargetName, false);
                    }
                    // The context is disposed only after the build has been queued, and on every
                    // path where it exists.
                    compilerContext.Dispose();
                }
            }
        }

        /// <summary>
        /// Acts only when the editor becomes unmodified, such as after a save, and only for tracked
        /// editors with a content node and a compiler context.
        /// </summary>
        private void EditorControl_IsModifiedChanged(object sender, EventArgs e)
        {
            IEditorControl editorControl = (IEditorControl)sender;

            DecoratedEditorFrame decoratedEditorFrame = this.openEditors.FirstOrDefault(temp => temp.EditorControl == editorControl);

            if ((decoratedEditorFrame != null) && (editorControl.IsModified == false) && (decoratedEditorFrame.ContentNode != null))
            {
                ICompilerContext compilerContext = decoratedEditorFrame.EditorFrame.GetService(typeof(ICompilerContext)) as ICompilerContext;
                if (compilerContext != null)
                {
                    // Stays MinValue when the worksheet cannot be found, which then makes the
                    // comparison below fail.
                    DateTime compileTimeStamp = DateTime.MinValue;

                    if (!String.IsNullOrEmpty(compilerContext.WorksheetName) &&
                        compilerContext.ProgramOrganizationUnit != null &&
                        compilerContext.Method != null)
                    {
                        CodeWorksheet codeWorksheet = compilerContext.Method.CodeWorksheets[compilerContext.WorksheetName];
                        if (codeWorksheet != null)
                        {
                            compileTimeStamp = codeWorksheet.TimeStamp;
                        }
                    }

                    // Both timestamps must be set and the compile time must be later; e.g.
                    // compiled at 10:05 with a node stamped 10:00 marks the editor for compilation
                    // on close.
                    if ((compileTimeStamp > DateTime.MinValue) && (decoratedEditorFrame.ContentNode.Timestamp > DateTime.MinValue) && (compileTimeStamp > decoratedEditorFrame.ContentNode.Timestamp))
                    {
                        decoratedEditorFrame.IsCompilationNecessary = true;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The shared error log is cleared whenever any build starts, including those started by
        /// Compile.
        /// </summary>
        private void CompilerManager_BeforeCompile(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Since the error log is shared between the background compiler and
            // the compiler that is started from the toolbar, the error log must be cleared whenever
            // a compilation process is started; otherwise the errors are doubled.

            MessageLogs.ClearMessageLog(ErrorListMessageLogKey);
        }

        #region IBuildInformationService Members

        /// <summary>
        /// Rebuilds the item list for the active solution: node items from the recursive walk, then
        /// one ProjectStructure item whose Data is the description tree. With no active solution
        /// both caches are emptied and an empty list is returned.
        /// </summary>
        IList<BuildItem> IBuildInformationService.GetBuildItems()
        {
            List<BuildItem> result = new List<BuildItem>();

            // Build the dictionary mapping build items to content nodes.

            this.buildItemDictionary.Clear();
            this.buildSolutions.Clear();

            if (SolutionManager.ActiveSolution != null)
            {
                ContentNode rootNode = SolutionManager.ActiveSolution.Content;

                this.CreateBuildItemForContentNode(rootNode, result);
                // Appended last and not recorded in buildItemDictionary, so QueryBuildItemData
                // leaves its Data as set here.
                BuildItem structureBuildItem = new BuildItem("ProjectStructure", rootNode.Name);
                structureBuildItem.Data = this.CreateContentNodeDescription(rootNode, null);
                result.Add(structureBuildItem);
            }

            return result;
        }

        /// <summary>
        /// Collects DefaultTargets from the top-level Project nodes only; values are split on ';'
        /// and spaces, e.g. "Build; Check" gives "Build" and "Check".
        /// </summary>
        IList<string> IBuildInformationService.GetDefaultTargets()
        {
            List<string> result = new List<string>();

            if (SolutionManager.ActiveSolution != null)
            {
                foreach (ContentNode rootNode in SolutionManager.ActiveSolution.Content.Nodes)
                {
                    if (rootNode.NodeType == "Project")
                    {
                        String tempTarget = rootNode.GetMetadataValue("DefaultTargets");
                        // RemoveEmptyEntries drops the gaps left by adjacent separators.
                        result.AddRange(tempTarget.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same collection and splitting as GetDefaultTargets, using each project's Import
        /// metadata.
        /// </summary>
        IList<string> IBuildInformationService.GetImports()
        {
            List<string> result = new List<string>();

            if (SolutionManager.ActiveSolution != null)
            {
                foreach (ContentNode rootNode in SolutionManager.ActiveSolution.Content.Nodes)
                {
                    if (rootNode.NodeType == "Project")
                    {
                        String tempImport = rootNode.GetMetadataValue("Import");
                        result.AddRange(tempImport.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty dictionary without an active solution; otherwise the five build
        /// properties below.
        /// </summary>
        IDictionary<string, string> IBuildInformationService.GetProperties()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (SolutionManager.ActiveSolution != null)
            {
                String librariesPath;
                // A global LibrariesPath setting takes precedence; otherwise the Libraries folder
                // beside the executable is used.
                if (!SolutionManager.GlobalProperties.TryGetValue("LibrariesPath", out librariesPath))
                {
                    librariesPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Libraries");
                }

                result["ProjectName"] = SolutionManager.ActiveSolution.Content.Name;
                // This path uses the application domain's base directory, while the library paths
                // use the executable's directory.
                result["SyritiaProjectTargetsPath"] = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Syritia.PlcProject.targets");
                result["LibrariesPath"] = librariesPath;
                // Same folder that GetBuildPath derives from the solution storage path.
                result["BuildPath"] = this.GetBuildPath();
                // Resolves the "$(CoreLibrariesPath)" placeholders written into automatic
                // reference items.
                result["CoreLibrariesPath"] = System.IO.Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CoreLibraries");
            }

            return result;
        }

        /// <summary>
        /// Supplies an item's source stream: items unknown to the latest GetBuildItems call are
        /// ignored, an open editor with a control provides its document stream, and otherwise the
        /// node is opened for reading.
        /// </summary>
        void IBuildInformationService.QueryBuildItemData(BuildItem buildItem)
        {
            if (buildItem == null)
            {
                throw new ArgumentNullException("buildItem");
            }

            ContentNode contentNode;
            if (this.buildItemDictionary.TryGetValue(buildItem, out contentNode))
            {
                if (contentNode != null)
                {
                    Stream stream = null;

                    // Matches by content node, so only editors tracked through InitializeEditor
                    // take part.
                    DecoratedEditorFrame editorFrame = this.openEditors.FirstOrDefault(temp => temp.ContentNode == contentNode);
                    if ((editorFrame != null) && (editorFrame.EditorControl != null))
                    {
                        stream = editorFrame.EditorFrame.Document.GetStream();
                        // Now makes an item read from an open editor look newer than anything
                        // built before.
                        buildItem.TimeStamp = DateTime.Now;
                    }

                    // Also covers an open editor whose document returned no stream.
                    if (stream == null)
                    {
                        stream = contentNode.OpenRead();
                    }

                    // The stream is handed over through Data; this method neither reads nor
                    // disposes it.
                    buildItem.Data = stream;
                }
            }
        }

        #endregion

        #region ICompilerService Members

        /// <summary>
        /// Gets the message log where notifications are written about the build and results.
        /// </summary>
        /// <value>The build log.</value>
        public IMessageLog2 BuildMessageLog
        {
            // Looked up on every access; Compile wraps it in a new filter for each build.
            get
            {
                return this.MessageLogs.GetMessageLog(CompileMessageLogKey);
            }
        }

        /// <summary>
        /// Starts the compilation process with the specified target.
        /// </summary>
        /// <param name="target">The name of the build target that is executed.</param>
        public void StartCompiler(string target)
        {
            // Unlike Compile, this does not save first and returns at once.
            this.StartCompilation(target, false);
        }

        /// <summary>
        /// Cancels the background compiler.
        /// </summary>
        public void CancelBackgroundCompiler()
        {
            // The queue is suspended while the running build is inspected and cancelled, and
            // resumed afterwards whether or not anything was cancelled.
            CompilerManager.SuspendBuildQueue();
            // Only a running background syntax check is cancelled; any other build continues.
            if ((CompilerManager.CurrentState == CompilerState.Compiling) && (CompilerManager.CurrentBuild == BackgroundCompileTargetName))
            {
                CompilerManager.CancelCurrentBuild();
                // Queued background checks are removed too, so none starts after the cancelled
                // one.
                CompilerManager.ClearBuildQueue(BackgroundCompileTargetName);
            }
            CompilerManager.ResumeBuildQueue();
        }

        /// <summary>
        /// Initiates a synchronous compile operation for the solution with the specified target.
        /// </summary>
        /// <param name="target">The name of the build target that is executed.</param>
        /// <returns>True if the operation was executed successfully; otherwise false.</returns>
        /// <remarks>The operation blocks until it finishes executing.</remarks>
        public bool Compile(string target)
        {
            // Stays false when no solution is active or BeginBuild returns null.
            bool result = false;

            // The calling thread's UI culture is set to the application's before any message is
            // written.
            System.Threading.Thread.CurrentThread.CurrentUICulture = AFHost.ApplicationUICulture;

            if (this.SolutionManager.ActiveSolution != null)
            {
                // Saved first so the build reads the current content.
                SolutionManager.ActiveSolution.Save();

                // A new filter is created for each call, passing the same four severities as
                // ErrorLog.
                FilterMessageLog filteredLog = new FilterMessageLog(this.BuildMessageLog, new[] { MessageSeverity.Error, MessageSeverity.Fatal, MessageSeverity.Warning, MessageSeverity.Info });
                if (target == WorksheetConversionTargetName)
                {
                    this.BuildMessageLog.Message(Messages.ProcessingSTCodeWorksheets);
                }
                // No callback is given, so EndBuild below blocks this thread until the build ends
                // and gives its result.
                IAsyncResult buildAsyncResult = this.CompilerManager.BeginBuild(target, filteredLog, null, null, null);
                if (buildAsyncResult != null)
                {
                    result = this.CompilerManager.EndBuild(buildAsyncResult);
                }
            }

            return result;
        }
        #endregion

        #region ICodeTransformationService Members

        /// <summary>
        /// Transforms the specified code worksheet into an equivalent network graph.
        /// </summary>
        /// <param name="worksheet">The code worksheet to be transformed.</param>
        /// <returns>A code worksheet object containing the network graph.</returns>
        public CodeWorksheet TransformToNetworkGraph(CodeWorksheet worksheet)
        {
            // A new transformer is created for each call.
            CodeTransformer transformer = new CodeTransformer();
            return transformer.TransformToNetworkGraph(worksheet);
        }

        #endregion

        #region IValueConversionService Members

        /// <summary>
        /// Converts the string representation of the value into an object 
        /// based on the specified information of the assigned online item.
        /// </summary>
        /// <param name="value">The value of the online item as EU string.</param>
        /// <param name="onlineItemDescriptor">The descriptor of the online item. Typically there is no need for this parameter.</param>
        /// <returns>The object that represents the converted value.</returns>
        public object FromEUString(string value, OnlineItemDescriptor onlineItemDescriptor)
        {
            // Delegated as is; unlike FromString there are no null checks or format dialog here.
            return this.valueConversionService.FromEUString(value, onlineItemDescriptor);
        }

        /// <summary>
        /// Converts the string representation of the value into an object 
        /// based on the specified information of the assigned online item.
        /// </summary>
        /// <param name="value">The value of the online item as string.</param>
        /// <param name="onlineItemDescriptor">The descriptor of the online item. Typically there is no need for this parameter.</param>
        /// <returns>The object that represents the converted value.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Syritia.AFIntegration.NativeMethods.SafeMessageBox(System.IntPtr,System.String,System.String,System.UInt32)")]
        public object FromString(string value, OnlineItemDescriptor onlineItemDescriptor)
        {
            // Null arguments throw before any conversion or dialog.
            if(value == null)
            {
                throw new ArgumentNullException("value");
            }
            if(onlineItemDescriptor == null)
            {
                throw new ArgumentNullException("onlineItemDescriptor");
            }

            try
            {
                // Rejects input when exactly one of the data type and the value contains "SAFE",
                // e.g. type "SAFEBOOL" with value "TRUE".
                if((onlineItemDescriptor.DataType.Contains("SAFE") && !value.Contains("SAFE")) 
                    || (!onlineItemDescriptor.DataType.Contains("SAFE") && value.Contains("SAFE")))
                {
                    throw new NotSupportedException();
                }

                // A NotSupportedException from the converter leads to the same dialog as the
                // mismatch check.
                return this.valueConversionService.FromString(value, onlineItemDescriptor);
            }
            catch(NotSupportedException)
            {
                // The dialog has no owner window and its return value is ignored.
                NativeMethods.SafeMessageBox(IntPtr.Zero, Messages.WrongInputFormat, NativeMethods.GetProductName(), MessageBoxStateIconExclamation | MessageBoxStateTaskModal);
                // After the dialog the original exception goes on to the caller.
                throw;
            }
        }

        /// <summary>
        /// Converts the specified value into its string representation based on the specified
        /// information of the assigned online item. The string representation must be formatted
        /// according to the default EU type.
        /// </summary>
        /// <param name="value">The value of the online item.</param>
        /// <param name="onlineItemDescriptor">The descriptor of the online item. Typically there is no need for this parameter.</param>
        /// <returns>The string representation of the value of the online item.</returns>
        /// <example>A bool value 'false' for an online item is converted into '0' string for eu type TYP_USINT[0..1] and to 'FALSE' for eu types TYP_BOOL.</example>
        public string ToEUString(object value, OnlineItemDescriptor onlineItemDescriptor)
        {
            // Delegated without argument checks.
            return this.valueConversionService.ToEUString(value, onlineItemDescriptor);
        }

        /// <summary>
        /// Converts the specified value into its string representation based on the specified
        /// information of the assigned online item. The string representation is used as edit
        /// text for the value of the online item.
        /// </summary>
        /// <param name="value">The value of the online item.</param>
        /// <param name="onlineItemDescriptor">The descriptor of the online item. Typically there is no need for this parameter.</param>
        /// <returns>The string representation of the the value of the online item.</returns>
        public string ToString(object value, OnlineItemDescriptor onlineItemDescriptor)
        {
            if(value == null)
            {
                throw new ArgumentNullException("value");
            }

            if(onlineItemDescriptor == null)
            {
                throw new ArgumentNullException("onlineItemDescriptor");
            }

            // The text "???" becomes an empty edit string; any other value goes to the converter,
            // e.g. 5 gives whatever the converter returns for it.
            return value.ToString().Equals("???") ? "" : this.valueConversionService.ToString(value, onlineItemDescriptor);
        }
        #endregion
    }
}

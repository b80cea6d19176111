/*
 * Hosts a per-process named-pipe service that takes two project file paths, opens both as
 * solutions, compares them on a background task and publishes the resulting edit-script tree to a
 * difference log window. Selections made in the log or in a side-by-side worksheet view all pass
 * through SelectedDifference, which finds the enclosing code worksheet, opens or reuses an editor
 * for its type, and builds the worksheet's graphic models and detailed differences once, caching
 * them per script. An outbound jump-service channel turns a difference into a source path and
 * sends it to another endpoint, with one reconnect attempt after a communication failure. The
 * Commands property exposes the about dialog, the jump, printing and bulk worksheet comparison,
 * and the print commands first compute any worksheet differences not yet cached. Initialize wires
 * events and opens the pipes, while StartupCompleted fetches the services and windows that the
 * rest of the class depends on.
 */
namespace ProjectComparerTool
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Syritia.Components;
    using Syritia.Documents;
    using Syritia.Graphic;
    using Syritia.Project;
    using Syritia.Project.Implementation;
    using Syritia.ProjectCompare;
    using Syritia.UIFramework;
    using ProjectComparerTool.Reporting;

    /// <summary>
    /// Single instance mode makes the host dispatch every incoming call to this one component
    /// object, the instance handed to ServiceHost in initiateProjectComparerService, so service
    /// calls share its fields with the UI code.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ToolMediator : SyritiaComponent, IProjectComparerService
    {
        /// <summary>
        /// Appended to the absolute URI of the first content node of a solution to locate an
        /// optional file of extra results; see findAdditionalResultsNode and
        /// readAdditionalCompareResults.
        /// </summary>
        internal const string AdditionalResultsPath = @"\Hardware\AdditionalCompareResults.txc";
        /// <summary>
        /// This key and the next are passed to Resources.GetString for the caption and text of the
        /// message box shown when a comparison produces no entries.
        /// </summary>
        private const string ProjectsIdenticalMessage = "ProjectsAreIdentical";
        private const string NoDiffsFoundMessage = "NoDiffsFound";

        /// <summary>
        /// Maps each code-worksheet edit script to its (source, reference) graphic models built by
        /// createModelData. A key here also means the worksheet's detailed differences were already
        /// merged into that script, which is what NonComparedWorksheets relies on. resetViews
        /// clears it for every new comparison.
        /// </summary>
        private Dictionary<EditScript, KeyValuePair<IGraphicDataAccess, IGraphicDataAccess>> cachedDifferences = new Dictionary<EditScript, KeyValuePair<IGraphicDataAccess, IGraphicDataAccess>>();

        private IIecGraphicDataFactoryService graphicDataFactoryService;

        private ICompareManagerService compareManager;

        private IDocumentHandler documentHandler;

        private ISolutionManagerService solutionManager;

        private ISolutionStorageService solutionStorageService;

        private IUIFramework2 uiFramework;

        /// <summary>
        /// Set to null after a retried jump fails, which makes EditSourceCommandState report the
        /// jump command as invisible from then on.
        /// </summary>
        private IJumpService jumpSink;

        /// <summary>
        /// Static, so the current comparison tree is held by the type rather than by one instance.
        /// </summary>
        private static EditScript rootScript;

        private IDifferenceView differenceLog;

        private ISideBySideDifferenceView worksheetView;

        /// <summary>
        /// The code-worksheet script whose models are shown in the side-by-side view, always an
        /// ancestor-or-self of SelectedDifference when that is set.
        /// </summary>
        private EditScript selectedWorksheet;

        private EditScript selectedDifference;

        /// <summary>
        /// Reentrancy guard for the SelectedDifference setter, whose updates to the views raise
        /// SelectedDifferenceChanged events that call the setter again.
        /// </summary>
        private bool inSelectDifference;

        private ServiceHost serviceHost;

        private ChannelFactory<IJumpService> channelFactory;

        private ProjectFilesWatcher watcher;

        private ProjectComparerSettings settings;

        /// <summary>
        /// frame_Closing cancels any editor close while this is false; it becomes true for
        /// application shutdown and briefly while accessDifferenceView closes all editors.
        /// </summary>
        private bool allowClosingEditor = false;

        public override void Initialize()
        {
            // The services used by CompareSolutions and the selection logic are only fetched in
            // this StartupCompleted handler, so they are unset until startup completes.
            this.ComponentFramework.StartupCompleted += new EventHandler(this.ComponentFramework_StartupCompleted);
            this.ComponentFramework.Terminated += new EventHandler(this.ComponentFramework_Terminated);

            // The jump channel is created before the incoming service is opened;
            // connectToJumpService also stores the factory used later for abort and close.
            this.jumpSink = this.connectToJumpService();
            this.initiateProjectComparerService();
        }

        /// <summary>
        /// Returns silently unless both files exist and both extensions equal .plcproj in any
        /// letter case. The file passed as referenceProject is opened as sourceSolution and
        /// compareToProject as referencsolution, and the compare call receives them in that order.
        /// Synchronous failures are caught below; failures in the background work are handled by
        /// the faulted continuation.
        /// </summary>
        public void CompareSolutions(string referenceProject, string compareToProject)
        {
            if (!File.Exists(referenceProject) || !File.Exists(compareToProject))
            {
                return;
            }

            if (!Path.GetExtension(referenceProject).ToUpperInvariant().Equals(".PLCPROJ"))
            {
                return;
            }

            if (!Path.GetExtension(compareToProject).ToUpperInvariant().Equals(".PLCPROJ"))
            {
                return;
            }

            // Disposes the watcher from a previous comparison before a new one is created for the
            // two new paths.
            if (this.watcher != null)
            {
                this.watcher.Dispose();
            }

            Utilities.BringApplicationToFront();

            ISolution sourceSolution = null;
            ISolution referencsolution = null;
            this.watcher = new ProjectFilesWatcher(referenceProject, compareToProject, this.ComponentFramework);
            try
            {
                // ToList copies the open solutions before any Close call runs, so closing does not
                // enumerate the live collection.
                this.solutionManager.OpenSolutions.ToList().ForEach(s => s.Close());

                ISolutionStorage sourcesolutionstorage = this.solutionStorageService.OpenStorage("FileBased", referenceProject, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

                sourceSolution = this.solutionManager.OpenSolution(sourcesolutionstorage);
                // Returns before the second project is opened when the first yields no content;
                // the first solution stays open in that case.
                if (sourceSolution.Content == null)
                {
                    return;
                }

                ISolutionStorage referencesolutionstorage = this.solutionStorageService.OpenStorage("FileBased", compareToProject, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                referencsolution = this.solutionManager.OpenSolution(referencesolutionstorage);
                // Both display names are read here on the calling thread and captured by the
                // continuation for the window title.
                string refSolutionDisplayName = referencsolution.Content.DisplayName;
                string sourceSolutionDisplayName = sourceSolution.Content.DisplayName;
                this.ensureUniqueProjectNames(sourceSolution, referencsolution);

                IMarqueeService marquee = this.GetService<IMarqueeService>();
                marquee.Begin();
                marquee.SetMessage(this.ComponentFramework.Localize("Comparing solutions..."));
                // The caller's UI culture is passed as task state and set on the worker thread, so
                // localized text produced during the comparison uses the same language.
                var task = Task.Factory.StartNew(uiCulture =>
                    {
                        Thread.CurrentThread.CurrentUICulture = (CultureInfo)uiCulture;
                        return this.compareManager.Compare(sourceSolution, referencsolution, "solution");
                    },
                    CultureInfo.CurrentUICulture);

                // FromCurrentSynchronizationContext throws InvalidOperationException when the
                // calling thread has none, which lands in the catch below. The continuation runs
                // whether or not the compare task succeeded; the marquee is ended first, then
                // antecedent.Result rethrows a fault of the task as an AggregateException.
                var taskCont = task.ContinueWith(
                    antecedent =>
                    {
                    marquee.End();
                    marquee.SetMessage(string.Empty);

                    // Setting RootScript resets the views, reorders the tree, appends extra
                    // results and publishes it; see the setter.
                    this.RootScript = antecedent.Result;

                    // The solution opened from compareToProject becomes the active one.
                    this.solutionManager.ActiveSolution = referencsolution;

                    this.uiFramework.SolutionName = refSolutionDisplayName + " <---> " + sourceSolutionDisplayName;
                    // The status line names compareToProject first and referenceProject second,
                    // each shortened by extractRelevantPath.
                    this.uiFramework.StatusText = string.Format(this.ComponentFramework.Localize("Compared project '{0}' to '{1}'."), extractRelevantPath(compareToProject), extractRelevantPath(referenceProject));
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());

                // Runs only when the UI continuation faulted, which includes a faulted compare
                // task because Result rethrows it; Flatten merges nested aggregate exceptions into
                // one text before both solutions are closed.
                taskCont.ContinueWith(antecedent => closeSolutionsOnError(antecedent.Exception.Flatten().ToString(), sourceSolution, referencsolution), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                // Covers failures while opening storages or solutions and scheduling the tasks;
                // only those solution variables already assigned are non-null and get closed.
                closeSolutionsOnError(ex.Message, sourceSolution, referencsolution);
            }
        }

        /// <summary>
        /// Shows the message first, then closes each of the two solutions that is non-null, in
        /// either order of availability.
        /// </summary>
        private void closeSolutionsOnError(string errorMessage, ISolution sol1, ISolution sol2)
        {
            MessageBox.Show("An error occured: " + errorMessage);
            if (sol1 != null)
            {
                sol1.Close();
                sol1 = null;
            }
            
            if (sol2 != null)
            {
                sol2.Close();
                sol2 = null;
            }
        }

        /// <summary>
        /// The setter detaches the log handler first so the reset, publish and first selection
        /// below do not echo back through differenceLog_SelectedDifferenceChanged, and reattaches
        /// it at the end.
        /// </summary>
        public EditScript RootScript
        {
            get
            {
                return rootScript;
            }

            set
            {
                this.differenceLog.SelectedDifferenceChanged -= this.differenceLog_SelectedDifferenceChanged;
                this.resetViews();
                // placeWorksheetUpatesOnTop returns a new tree, so the stored root is not the
                // object the compare manager produced.
                rootScript = this.placeWorksheetUpatesOnTop(value);
                // Looks for the extra results file in the open solution whose first node URI
                // equals the root's Location.Reference; the parsed entries are appended as one
                // child with a localized description.
                var sdiodiffs = readAdditionalCompareResults(rootScript);
                if (sdiodiffs != null)
                {
                    sdiodiffs.Description = this.CommonResourceService.GetString("SDIO changes", CultureInfo.CurrentUICulture);
                    rootScript.Add(sdiodiffs);
                }

                this.differenceLog.Publish(rootScript, null, null);
                // FirstOrDefault gives null for an empty tree, and the SelectedDifference setter
                // then falls back to SelectedWorksheet, which resetViews has cleared.
                this.SelectedDifference = rootScript.Entries.FirstOrDefault();
                // The count is taken after the extra results were added, so a comparison whose
                // only differences come from that file does not show the message.
                if (rootScript.Count == 0)
                {
                    MessageBox.Show(this.uiFramework.UIParent as IWin32Window, Resources.GetString(NoDiffsFoundMessage), Resources.GetString(ProjectsIdenticalMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                this.differenceLog.SelectedDifferenceChanged += this.differenceLog_SelectedDifferenceChanged;
            }
        }

        /// <summary>
        /// When both solutions' content URIs are equal ignoring case, the reference solution's name
        /// gets "(2)" appended, for example Main becomes Main(2), so the two names differ.
        /// </summary>
        private void ensureUniqueProjectNames(ISolution source, ISolution reference)
        {
            if (string.Compare(reference.Content.CreateUri().ToString(), source.Content.CreateUri().ToString(), StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                ((IProjectContentProviderContentNode)reference.Content).Name = reference.Content.Name + "(2)";
            }
        }

        private void ComponentFramework_Terminated(object sender, EventArgs e)
        {
            // Close on a faulted channel factory throws, so the faulted state is skipped, and any
            // other exception while closing is ignored during termination.
            this.serviceHost.Close();
            if (this.channelFactory != null && this.channelFactory.State != CommunicationState.Faulted)
            {
                try
                {
                    this.channelFactory.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private void initiateProjectComparerService()
        {
            // Appending the current process id gives each running process its own pipe address;
            // connectToJumpService uses the same id for its peer.
            Uri baseAddress = new Uri("net.pipe://localhost/comparerservice/" + Process.GetCurrentProcess().Id);
            this.serviceHost = new ServiceHost(this, baseAddress);
            // An empty relative address places the endpoint at the base address itself.
            this.serviceHost.AddServiceEndpoint(typeof(IProjectComparerService), new NetNamedPipeBinding(), string.Empty);
            this.serviceHost.Open();
        }

        private void ComponentFramework_StartupCompleted(object sender, EventArgs e)
        {
            this.graphicDataFactoryService = this.GetService<IIecGraphicDataFactoryService>();
            this.compareManager = this.GetService<ICompareManagerService>();
            this.solutionManager = this.GetService<ISolutionManagerService>();
            this.solutionStorageService = this.GetService<ISolutionStorageService>();
            
            this.uiFramework = this.GetService<IUIFramework2>();
            this.uiFramework.ApplicationClosing += new CancelEventHandler(this.uiFramework_ApplicationClosing);

            this.documentHandler = this.GetService<IDocumentHandler>();

            // The difference log is the control of the control bar registered as
            // "DifferencesWindow", cast to IDifferenceView.
            this.differenceLog = (IDifferenceView)((IFrameworkWindow2)this.uiFramework.ControlBarFrameDictionary["DifferencesWindow"]).Control;

            this.differenceLog.SelectedDifferenceChanged += new EventHandler(this.differenceLog_SelectedDifferenceChanged);

            var commandService = this.GetService<ISyritiaCommandManager>();
            commandService.Execute("Window.UnTabbed", null, null, null);
        }

        private void uiFramework_ApplicationClosing(object sender, CancelEventArgs e)
        {
            // The flag is set before CloseEditors so frame_Closing lets every editor close, and
            // the handler removes itself so this runs at most once.
            this.allowClosingEditor = true;

            e.Cancel = false;
            this.uiFramework.ApplicationClosing -= this.uiFramework_ApplicationClosing;
            this.uiFramework.CloseEditors(this.uiFramework.Editors);
        }

        private IJumpService connectToJumpService()
        {
            // Targets the jump service endpoint keyed by the same process id as the incoming
            // service address.
            this.channelFactory = new ChannelFactory<IJumpService>(new NetNamedPipeBinding(),
                new EndpointAddress("net.pipe://localhost/jumpservice/" + Process.GetCurrentProcess().Id));

            return this.channelFactory.CreateChannel();
        }

        /// <summary>
        /// The first parameter is either an EditScript, whose path comes from
        /// findJumpableDestinationPath, or a string object id inside SelectedWorksheet. For a
        /// worksheet with reference R and id "12" the path is "R#12"; a non-numeric id is resolved
        /// with findJumpableObjectId.
        /// </summary>
        private void EditSourceCommand(object context, params object[] parameters)
        {
            if (this.jumpSink != null && parameters.GetLength(0) > 0)
            {
                string referencePath = null;
                var script = parameters[0] as EditScript;
                if (script != null)
                {
                    referencePath = this.findJumpableDestinationPath(script);
                }
                else if (parameters[0] is string)
                {
                    string refPathOid = parameters[0] as string;
                    referencePath = this.findJumpableDestinationPath(this.SelectedWorksheet);
                    if (!string.IsNullOrEmpty(referencePath))
                    {
                        int oid;
                        if (int.TryParse(refPathOid, out oid))
                        {
                            referencePath = referencePath + oid;
                        }
                        else
                        {
                            // When findJumpableObjectId returns null, concatenating the null int?
                            // adds nothing, so the path stays "R#" and only the worksheet is
                            // targeted.
                            referencePath = referencePath + this.findJumpableObjectId(this.SelectedWorksheet, refPathOid);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(referencePath))
                {
                    try
                    {
                        if (this.jumpSink != null)
                        {
                            this.jumpSink.Jump(referencePath);
                        }
                    }
                    catch (CommunicationException)
                    {
                        // A faulted channel cannot be reused, so the factory is aborted and
                        // rebuilt and the jump is retried once; a second CommunicationException
                        // leaves jumpSink null, which hides the command.
                        this.channelFactory.Abort();
                        this.jumpSink = this.connectToJumpService();
                        if (this.jumpSink != null)
                        {
                            try
                            {
                                this.jumpSink.Jump(referencePath);
                            }
                            catch (CommunicationException)
                            {
                                this.jumpSink = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes an identifier of the form "a#b" and uses the first part that parses as an int,
        /// e.g. "12#7" gives 12. It is resolved in the reference model of the given worksheet, and
        /// the parent's LocalId is returned when there is one. The cache indexer throws if the
        /// worksheet has not been cached.
        /// </summary>
        private int? findJumpableObjectId(EditScript worksheet, string objectIdentifier)
        {
            var idsplit = objectIdentifier.Split('#');
            // Only identifiers with exactly one '#' go on; "12" or "1#2#3" return null.
            if (idsplit == null || idsplit.Length != 2)
            {
                return null;
            }

            int objectId;
            if (int.TryParse(idsplit[0], out objectId) || int.TryParse(idsplit[1], out objectId))
            {
                // The reference-side model (Value) is searched, matching the Location.Reference
                // the path is built from.
                var model = this.cachedDifferences[worksheet].Value;
                var locObj = model.GraphicObjects.FirstOrDefault(o => o.LocalId == objectId);
                if (locObj != null)
                {
                    // An object with a parent resolves to the parent's LocalId, otherwise to its
                    // own.
                    var locObjparent = locObj.Parent ?? locObj;
                    return locObjparent.LocalId;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds "worksheet reference#" and, for a script below the worksheet, adds its own
        /// reference as an int or as an id resolved in the cached model. For worksheet reference R
        /// and child reference "42" the result is "R#42"; for the worksheet itself it is "R#".
        /// Returns null when the script is null, has no reference, or has no enclosing code
        /// worksheet.
        /// </summary>
        private string findJumpableDestinationPath(EditScript script)
        {
            string referencePath = null;
            if (script != null)
            {
                if (script.Location.Reference != null)
                {
                    var selectedworksheet = this.getCodeWorksheetScript(script);
                    if (selectedworksheet != null)
                    {
                        referencePath = selectedworksheet.Location.Reference.ToString() + "#";
                        if (script != selectedworksheet)
                        {
                            int objectId;
                            if (int.TryParse(script.Location.Reference.ToString(), out objectId))
                            {
                                referencePath += objectId.ToString();
                            }
                            else
                            {
                                referencePath = referencePath + this.findJumpableObjectId(selectedworksheet, script.Location.Reference.ToString());
                            }
                        }
                    }
                }
            }

            return referencePath;
        }

        /// <summary>
        /// Invisible unless the jump channel exists and at least one parameter is passed; a first
        /// parameter that is not an EditScript falls back to SelectedDifference, and the command is
        /// enabled only when that yields a destination path.
        /// </summary>
        private CommandStates EditSourceCommandState(object context, params object[] parameters)
        {
            CommandStates result = CommandStates.Invisible;
            if (this.jumpSink != null && parameters.GetLength(0) > 0)
            {
                var script = parameters[0] as EditScript;
                script = script ?? this.SelectedDifference;
                if (script != null)
                {
                    if (!string.IsNullOrEmpty(this.findJumpableDestinationPath(script)))
                    {
                        result = CommandStates.Enabled;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// An iterator, so each enumeration creates new command objects with fresh closures over
        /// this instance.
        /// </summary>
        public override IEnumerable Commands
        {
            get
            {
                yield return new GlobalSyritiaCommand(
                    "Help.Info",
                    () =>
                    {
                        // Vendor data comes from Settings, which reads the configuration on first
                        // use; the dialog's owner is the first open form.
                        using (var about = new AboutDialog { StartPosition = FormStartPosition.CenterParent, Copyright = this.Settings.Copyright, VendorAddress = this.Settings.VendorAddress })
                        {
                            about.ShowDialog(Application.OpenForms.OfType<IWin32Window>().FirstOrDefault());
                        }
                    },
                    () => CommandStates.Enabled);

                yield return new GlobalSyritiaCommand(
                    "Edit.EditSource",
                    this.EditSourceCommand,
                    this.EditSourceCommandState);

                // Printing covers the whole tree, so worksheet differences not yet cached are
                // computed first under a progress form; the same holds for the two print commands
                // below.
                yield return new GlobalSyritiaCommand("File.Print", () =>
                    {
                        this.ensureAllWorksheetDifferencesComputed();
                        Printer.Print(this.RootScript, this.uiFramework.StatusText, this.CommonResourceService);
                    },
                    () => this.RootScript == null ? CommandStates.Invisible : CommandStates.Enabled);

                yield return new GlobalSyritiaCommand("File.PrintQuick", () =>
                    {
                        this.ensureAllWorksheetDifferencesComputed();
                        Printer.PrintQuick(this.RootScript, this.uiFramework.StatusText, this.CommonResourceService);
                    },
                    () => this.RootScript == null ? CommandStates.Invisible : CommandStates.Enabled);

                yield return new GlobalSyritiaCommand("File.PrintPreview", () =>
                    {
                        this.ensureAllWorksheetDifferencesComputed();
                        Printer.PrintPreview(this.RootScript, this.uiFramework.StatusText, this.CommonResourceService);
                    },
                    () => this.RootScript == null ? CommandStates.Invisible : CommandStates.Enabled);

                // Computes every uncached worksheet diff and republishes the log, since
                // createModelData adds child entries to those worksheet scripts.
                yield return new GlobalSyritiaCommand(
                    "ProjectComparer.CompareWorksheets",
                    () =>
                    {
                        if (this.NonComparedWorksheets.Count > 0)
                        {
                            ProgressForm.Run(this.runCodeWorksheetComparison);
                            this.differenceLog.Publish(this.RootScript, null, null);
                        }
                    },
                    () => this.RootScript == null ? CommandStates.Invisible : CommandStates.Enabled);
            }
        }

        /// <summary>
        /// On change the setter picks or opens the editor for the worksheet's type, sets titles
        /// from Reference on the left and Source on the right, builds the models once under a wait
        /// cursor and publishes them. For null, getWorksheetType yields an empty type, so
        /// accessDifferenceView closes all editors and returns a NullDifferenceView, and a pair of
        /// nulls is published.
        /// </summary>
        private EditScript SelectedWorksheet
        {
            get
            {
                return this.selectedWorksheet;
            }

            set 
            {
                if (this.selectedWorksheet != value)
                {
                    this.selectedWorksheet = value;
                    this.WorksheetView = this.accessDifferenceView(this.selectedWorksheet);

                    string fromtitle = this.selectedWorksheet == null ? string.Empty : getTitleFromReference(this.selectedWorksheet.Location.Reference);
                    string totitle = this.selectedWorksheet == null ? string.Empty : getTitleFromReference(this.selectedWorksheet.Location.Source);
                    this.WorksheetView.LeftTitle = fromtitle;
                    this.WorksheetView.RightTitle = totitle;

                    KeyValuePair<IGraphicDataAccess, IGraphicDataAccess> cached = default(KeyValuePair<IGraphicDataAccess, IGraphicDataAccess>);
                    using (this.uiFramework.DisplayWaitCursor())
                    {
                        if (this.selectedWorksheet != null)
                        {
                            if (!this.cachedDifferences.ContainsKey(this.selectedWorksheet))
                            {
                                // createModelData also adds child entries to the worksheet script,
                                // so it must run only once per script; this key check ensures
                                // that.
                                this.cachedDifferences.Add(this.selectedWorksheet, this.createModelData(this.selectedWorksheet));
                            }

                            cached = this.cachedDifferences[this.selectedWorksheet];
                        }

                        this.WorksheetView.Publish(this.SelectedWorksheet, cached.Key, cached.Value);
                    }

                    // The log is republished because the tree may have gained entries from the new
                    // worksheet comparison.
                    this.differenceLog.Publish(this.RootScript, null, null);
                }
            }
        }

        /// <summary>
        /// Null falls back to the current worksheet, and a set difference selects its enclosing
        /// worksheet. The sheet view is only given the difference when its own difference tree
        /// contains it, while the log is always updated.
        /// </summary>
        private EditScript SelectedDifference
        {
            get
            {
                return this.selectedDifference;
            }

            set
            {
                if (!this.inSelectDifference && this.selectedDifference != value)
                {
                    this.inSelectDifference = true;
                    try
                    {
                        // With value null and a selected worksheet W, the difference becomes W and
                        // the next line selects W again, leaving the worksheet unchanged.
                        this.selectedDifference = value ?? this.SelectedWorksheet;

                        if (this.selectedDifference != null)
                        {
                            this.SelectedWorksheet = this.getCodeWorksheetScript(this.SelectedDifference);
                        }

                        if (this.WorksheetView != null && this.WorksheetView.Differences != null && this.WorksheetView.Differences.Descendants().Contains(SelectedDifference))
                        {
                            this.WorksheetView.SelectedDifference = SelectedDifference;
                        }

                        this.differenceLog.SelectedDifference = SelectedDifference;
                    }
                    finally
                    {
                        this.inSelectDifference = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the SelectedDifferenceChanged subscription to the new view, so only the current
        /// side-by-side view drives selection; accessDifferenceView never returns null, so
        /// subscribing without a check holds for the values it supplies.
        /// </summary>
        private ISideBySideDifferenceView WorksheetView
        {
            get
            {
                return this.worksheetView;
            }

            set
            {
                if (this.worksheetView != value)
                {
                    if (this.worksheetView != null)
                    {
                        this.worksheetView.SelectedDifferenceChanged -= this.worksheetView_SelectedDifferenceChanged;
                    }

                    this.worksheetView = value;
                    this.worksheetView.SelectedDifferenceChanged += this.worksheetView_SelectedDifferenceChanged;
                }
            }
        }

        private void worksheetView_SelectedDifferenceChanged(object sender, EventArgs e)
        {
            // Both this handler and the log's handler feed SelectedDifference, whose
            // inSelectDifference guard stops the resulting event loop.
            this.SelectedDifference = this.worksheetView.SelectedDifference;
        }

        private void differenceLog_SelectedDifferenceChanged(object sender, EventArgs e)
        {
            this.SelectedDifference = this.differenceLog.SelectedDifference;
        }

        /// <summary>
        /// Works only for worksheet types the compare manager can compare, otherwise returns a pair
        /// of nulls. Both sides are opened as ".fbd" documents; when both models exist the
        /// worksheet is compared and its entries merged into the script, or a single "no code
        /// relevant changes" entry is added. A worksheet present on one side only yields a pair
        /// with one null model.
        /// </summary>
        private KeyValuePair<IGraphicDataAccess, IGraphicDataAccess> createModelData(EditScript script)
        {
            KeyValuePair<IGraphicDataAccess, IGraphicDataAccess> retVal = default(KeyValuePair<IGraphicDataAccess, IGraphicDataAccess>);
            string worksheetType = this.getWorksheetType(script);
            // getWorksheetType expects the script's URI to resolve to a node in one of the open
            // solutions.
            if (this.compareManager.CanCompare(worksheetType))
            {
                IGraphicDataAccess sourceModel = null;
                IGraphicDataAccess referenceModel = null;
                if (script.Location.Source != null)
                {
                    var doc = this.documentHandler.OpenDocument(".fbd", script.Location.Source, false);
                    sourceModel = doc.Data as IGraphicDataAccess;
                }

                if (script.Location.Reference != null)
                {
                    var doc = this.documentHandler.OpenDocument(".fbd", script.Location.Reference, false);
                    referenceModel = doc.Data as IGraphicDataAccess;
                }

                if (sourceModel != null && referenceModel != null)
                {
                    // Source is passed before reference, matching the order of the solution
                    // comparison.
                    var worksheetScript = this.compareManager.Compare(sourceModel, referenceModel, worksheetType);
                    if (worksheetScript.EditType == EditType.Update)
                    {
                        script.AddRange(worksheetScript.Entries);
                    }
                    else
                    {
                        var noDifferenceScript = new EditScript
                        {
                            EditType = EditType.None,
                            Description = this.Resources.GetString("NoCodeRelevantChanges", CultureInfo.CurrentUICulture),
                            Type = ".fbd"
                        };

                        script.Add(noDifferenceScript);
                    }
                }

                retVal = new KeyValuePair<IGraphicDataAccess, IGraphicDataAccess>(sourceModel, referenceModel);
            }

            return retVal;
        }

        /// <summary>
        /// Builds "project\folder\worksheet" from the first open solution that knows the URI;
        /// returns an empty string for a null URI or an unknown node.
        /// </summary>
        private string getTitleFromReference(Uri reference)
        {
            string title = string.Empty;
            if (reference != null)
            {
                var node = this.solutionManager.OpenSolutions.Select(s => s.GetContentNode(reference)).FirstOrDefault(n => n != null);
                if (node != null)
                {
                    title = node.ParentProject().DisplayName + "\\" + node.Parent.DisplayName + "\\" + node.DisplayName;
                }
            }

            return title;
        }

        private string getWorksheetType(EditScript script)
        {
            string worksheetType = string.Empty;
            if (script != null)
            {
                // Source is preferred and Reference used when the worksheet exists on the
                // reference side only; the type is read from the node's UserData under "Type".
                Uri reference = script.Location.Source ?? script.Location.Reference;
                var node = this.solutionManager.OpenSolutions.Select(s => s.GetContentNode(reference)).FirstOrDefault(n => n != null);
                worksheetType = node.UserData["Type"].ToString();
            }

            return worksheetType;
        }

        /// <summary>
        /// True only for scripts of type "solution" whose URI maps to a "CodeWorksheet" node in any
        /// open solution.
        /// </summary>
        private bool isWorksheetScript(EditScript script)
        {
            bool isWorksheet = false;
            if (script.Type == "solution")
            {
                Uri reference = script.Location.Source ?? script.Location.Reference;
                if (reference != null)
                {
                    isWorksheet = this.solutionManager.OpenSolutions.Any(s =>
                    {
                        var node = s.GetContentNode(reference);
                        return node != null && node.NodeType == "CodeWorksheet";
                    });
                }
            }

            return isWorksheet;
        }

        private EditScript getCodeWorksheetScript(EditScript script)
        {
            EditScript retVal = null;
            // Starts at the script itself, so a worksheet script returns itself; returns null when
            // no ancestor qualifies.
            for (var scr = script; scr != null; scr = scr.Parent)
            {
                if (this.isWorksheetScript(scr))
                {
                    retVal = scr;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Types other than ".fbd" and ".ld" give an empty icon name.
        /// </summary>
        private static string mapIconName(string documenttype)
        {
            string iconname = string.Empty;
            if (documenttype == ".fbd")
            {
                iconname = "IecWorksheetFbdIcon";
            }
            else if (documenttype == ".ld")
            {
                iconname = "IecWorksheetLdIcon";
            }

            return iconname;
        }

        /// <summary>
        /// The editor's document type is the worksheet type plus "script", for example ".fbd"
        /// becomes ".fbdscript". An existing editor of that type is reused; a new one gets its
        /// icon, EndInit and a Closing handler that blocks user closing. An
        /// InvalidOperationException leaves view null.
        /// </summary>
        private ISideBySideDifferenceView accessDifferenceView(EditScript script)
        {
            ISideBySideDifferenceView view = null;
            string worksheetType = this.getWorksheetType(script);
            if (!string.IsNullOrEmpty(worksheetType))
            {
                IEditorFrame2 frame;
                try
                {
                    var viewtype = worksheetType + "script";
                    frame = this.uiFramework.Editors.FirstOrDefault(f => f.DocumentType == viewtype);
                    if (frame == null)
                    {
                        frame = this.uiFramework.OpenEditor(viewtype);
                        frame.IconName = ToolMediator.mapIconName(worksheetType);
                        frame.EndInit();
                        frame.Closing += this.frame_Closing;
                    }

                    frame.IconName = ToolMediator.mapIconName(worksheetType);
                    view = (ISideBySideDifferenceView)((IFrameworkWindow2)frame).Control;
                }
                catch (InvalidOperationException)
                {
                }
            }

            // With no usable view all editors are closed with the flag raised just for that call,
            // and a NullDifferenceView is returned so callers need no null checks.
            if (view == null)
            {
                this.allowClosingEditor = true;
                this.uiFramework.CloseEditors(this.uiFramework.Editors);
                this.allowClosingEditor = false;
                view = new NullDifferenceView();
            }

            return view;
        }

        private void frame_Closing(object sender, CancelEventArgs e)
        {
            // When the close is allowed the handler unhooks itself, since the frame is going away.
            e.Cancel = !this.allowClosingEditor;
            if (!e.Cancel)
            {
                ((IEditorFrame2)sender).Closing -= this.frame_Closing;
            }
        }

        private void resetViews()
        {
            // Clearing the worksheet first closes all editors through accessDifferenceView, then
            // the difference becomes null because the worksheet fallback is also null.
            this.SelectedWorksheet = null;
            this.SelectedDifference = null;

            this.cachedDifferences.Clear();

            this.differenceLog.Publish(null, null, null);

            // ToList copies the open documents before any Release call runs.
            this.documentHandler.OpenDocuments.ToList().ForEach(d => d.Release());
        }

        private ICommonResourceService2 Resources
        {
            get
            {
                // Looked up from the framework on every access rather than stored.
                return (ICommonResourceService2)this.ComponentFramework.GetService(typeof(ICommonResourceService2));
            }
        }

        private ContentNode findAdditionalResultsNode(ISolution solution)
        {
            // The first node of the solution content is taken as the root, so a root URI U gives U
            // followed by the extra results path.
            var supRoot = solution.Content.Nodes[0];
            var baseUri = supRoot.CreateUri();
            var additionalResultsUri = new Uri(baseUri.AbsoluteUri + ToolMediator.AdditionalResultsPath);
            return solution.GetContentNode(additionalResultsUri);
        }

        private EditScript readAdditionalCompareResults(EditScript root)
        {
            EditScript retVal = null;
            // First throws InvalidOperationException when no open solution's first node URI equals
            // root.Location.Reference; when the results node is absent, null is returned.
            var projectTo = this.solutionManager.OpenSolutions.First(s => s.Content.Nodes.First().CreateUri().Equals(root.Location.Reference));

            var addResultNode = this.findAdditionalResultsNode(projectTo);
            if (addResultNode != null)
            {
                using (var stream = new StreamReader(addResultNode.OpenRead()))
                {
                    retVal = AdditionalResultsParser.Parse(stream.ReadToEnd());
                }
            }

            return retVal;
        }

        private IList<EditScript> NonComparedWorksheets
        {
            get
            {
                // Only top-level entries are examined; each maps to its enclosing worksheet, only
                // updated ones not yet cached are kept, and Except also drops duplicates.
                return this.RootScript.Entries
                    .Select(e => this.getCodeWorksheetScript(e))
                    .Where(e => e != null)
                    .Where(e => e.EditType == EditType.Update)
                    .Except(this.cachedDifferences.Keys).ToList();
            }
        }

        private void ensureAllWorksheetDifferencesComputed()
        {
            if (this.NonComparedWorksheets.Count > 0)
            {
                // The progress form shows a localized "Prepare printing..." caption.
                ProgressForm.Run(this.runCodeWorksheetComparison, this.Resources.GetString("Prepare printing...", CultureInfo.CurrentUICulture));
            }
        }

        private void runCodeWorksheetComparison(Action<int, string> progressCall)
        {
            int progress = 1;
            // The property returns a new list, so the foreach below walks a copy and adding cache
            // entries inside the loop does not disturb it.
            int count = this.NonComparedWorksheets.Count;
            foreach (EditScript script in this.NonComparedWorksheets)
            {
                // Progress is computed before incrementing, so with 4 worksheets the reports are
                // 25, 50, 75 and 100; with none the loop never runs.
                progressCall((int)(((float)progress++ / count) * 100), script.Description);

                var difference = this.createModelData(script);
                this.cachedDifferences.Add(script, difference);
            }
        }

        /// <summary>
        /// When the project file sits in a folder of the same name, such as ...\Main\Main.plcproj,
        /// the folder path ...\Main is returned; otherwise the full file path is kept.
        /// </summary>
        private static string extractRelevantPath(string projectPath)
        {
            string retVal = null;
            string folderName = new FileInfo(projectPath).Directory.Name;
            string fileName = Path.GetFileNameWithoutExtension(projectPath);
            if (folderName == fileName)
            {
                retVal = Path.GetDirectoryName(projectPath);
            }
            else
            {
                retVal = projectPath;
            }

            return retVal;
        }

        /// <summary>
        /// The key orderby sorts false before true, so updated code-worksheet entries come first;
        /// OrderBy is stable, so each group keeps its original order. Every entry is deep-cloned
        /// into the new clone of the root.
        /// </summary>
        private EditScript placeWorksheetUpatesOnTop(EditScript script)
        {
            var newScript = script.Clone();
            var worksheets = from e in script.Entries
                             orderby !(this.isWorksheetScript(e) && e.EditType == EditType.Update)
                             select e;
            foreach (var worksheet in worksheets)
            {
                newScript.Add(worksheet.CloneDeep());
            }

            return newScript;
        }

        private ProjectComparerSettings Settings
        {
            get 
            {
                // The configuration is read once under "ProjectComparer.Settings", and a default
                // ProjectComparerSettings is used when it returns null.
                if (this.settings == null)
                {
                    ISyritiaConfigurationService configurationService = (ISyritiaConfigurationService)this.GetService(typeof(ISyritiaConfigurationService));
                    this.settings = (ProjectComparerSettings)configurationService.ReadConfiguration("ProjectComparer.Settings");
                    this.settings = this.settings ?? new ProjectComparerSettings();
                    return this.settings;
                }

                return this.settings;
            }
        }
    }
}

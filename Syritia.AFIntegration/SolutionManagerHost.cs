using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Syritia.Project;
using Syritia.Project.Implementation;
using Syritia.Components;
using Syritia.ST.CommonServices;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// Implements the ISolutionManager interface and  Offers the APIs to manage the solution, project, pou and resource
    /// </summary>
    internal class SolutionManagerHost : ISolutionManager
    {
        /// <summary>
        /// Holds the file based storage type
        /// </summary>
        private const string storageTypeFileBased = "FileBased";

        /// <summary>
        /// Instance of Syritia Component Framework
        /// </summary>
        private ISyritiaComponentFramework componentFramework;

        /// <summary>
        /// Provides Solution Management functionality
        /// </summary>
        private ISolutionManagerService solutionManager;

        /// <summary>
        /// Provides Solution Storage management functionality
        /// </summary>
        private ISolutionStorageService solutionStorageService;

        /// <summary>
        /// Holds the template project and reference project
        /// </summary>
        private Dictionary<string, ISolution> templateSolutions;

        /// <summary>
        /// Initializes host instance
        /// </summary>
        /// <param name="solutionManagerService">Instance of Solution Manager Service</param>
        /// <param name="syritiaComponentFramework">Instance of Syritia Component Framework</param>
        internal void Initialize(ISolutionManagerService solutionManagerService, ISyritiaComponentFramework syritiaComponentFramework)
        {
            if (solutionManagerService == null)
            {
                throw new ArgumentNullException("solutionManagerService");
            }

            if (syritiaComponentFramework == null)
            {
                throw new ArgumentNullException("syritiaComponentFramework");
            }

            this.solutionManager = solutionManagerService;
            this.componentFramework = syritiaComponentFramework;
            // Calling Initialize again discards previously opened template solutions without
            // closing them.
            this.templateSolutions = new Dictionary<string, ISolution>();
        }

        /// <summary>
        /// Gets Solution Storage Service
        /// </summary>
        internal ISolutionStorageService SolutionStorageService
        {
            get
            {
                if (this.solutionStorageService == null)
                {
                    // Resolved lazily on first use, since the framework may not offer the service
                    // when Initialize runs. A null result is retried on the next access.
                    this.solutionStorageService = (ISolutionStorageService)((IServiceProvider)this.componentFramework).GetService(typeof(ISolutionStorageService));
                }

                return this.solutionStorageService;
            }
        }

        /// <summary>
        /// Opens the Template Solution
        /// </summary>
        /// <param name="solutionKey">Name of the Solution</param>
        /// <param name="fileName">File Name</param>
        /// <returns>True if the solution is successfully opened, false otherwise</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool OpenTemplateSolution(string solutionKey, string fileName)
        {
            bool isLoadSuccess = false;

            if (File.Exists(fileName))
            {
                ISolution newSolution = null;
                ISolutionStorage solutionStorage = null;
                try
                {
                    // Templates are opened read-only with shared read access, so they can be read
                    // while other processes hold the file.
                    solutionStorage = this.SolutionStorageService.OpenStorage(storageTypeFileBased, fileName, FileMode.Open, FileAccess.Read, FileShare.Read, null);
                    newSolution = this.solutionManager.OpenSolution(solutionStorage);

                    // A solution with null Content is not registered and is closed.
                    if (newSolution.Content != null)
                    {
                        // An existing entry under the same key is replaced; the replaced solution
                        // is not closed.
                        this.templateSolutions[solutionKey] = newSolution;
                        isLoadSuccess = true;
                    }
                    else
                    {
                        newSolution.Close();
                    }
                }
                catch (Exception)
                {
                    if (newSolution != null)
                    {
                        newSolution.Close();
                    }
                    else if (solutionStorage != null)
                    {
                        solutionStorage.Close();
                    }
                }
            }

            return isLoadSuccess;
        }

        /// <summary>
        /// check whether solution is opened or not
        /// </summary>
        /// <returns>true of solution is open, false otherwise.</returns>
        public bool IsSolutionOpen()
        {
            bool isSolutionOpen = false;

            if (this.solutionManager.ActiveSolution != null)
            {
                isSolutionOpen = true;
            }

            return isSolutionOpen;
        }

        /// <summary>
        /// Opens the Solution
        /// </summary>
        /// <param name="fileName">The name of the Solution</param>
        /// <param name="fileAccess">File access Mode</param>
        /// <returns>True if the solution is successfully opened, false otherwise</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool OpenSolution(string fileName, FileAccess fileAccess)
        {
            bool isLoadSuccess = false;

            if (File.Exists(fileName))
            {
                FileInfo fileInfo = new FileInfo(fileName);
                if (!fileInfo.IsReadOnly)
                {
                    ISolution oldSolution = solutionManager.ActiveSolution;
                    if (oldSolution != null)
                    {
                        // The current solution is saved when writable before the new file is
                        // checked; it is closed only when the new file has opened, so a failed
                        // open leaves it active.
                        if (oldSolution.SolutionStorage.IsWritable)
                        {
                            solutionManager.ActiveSolution.Save();
                        }
                    }

                    String fileExt = Path.GetExtension(fileName).ToUpperInvariant();

                    //check for valid file extension
                    if (fileExt.Equals(".PLCPROJ"))
                    {
                        ISolution newSolution = null;
                        ISolutionStorage solutionStorage = null;

                        try
                        {
                            // Opened with FileShare.ReadWrite so that other handles to the project
                            // file can keep reading and writing it.
                            solutionStorage = this.SolutionStorageService.OpenStorage(storageTypeFileBased, fileName, FileMode.Open, fileAccess, FileShare.ReadWrite, null);
                            newSolution = this.solutionManager.OpenSolution(solutionStorage);
                            if (newSolution.Content != null)
                            {
                                if (oldSolution != null)
                                {
                                    oldSolution.Close();
                                }

                                this.solutionManager.ActiveSolution = newSolution;
                                isLoadSuccess = true;
                            }
                            else
                            {
                                newSolution.Close();
                            }
                        }
                        catch (Exception)
                        {
                            if (newSolution != null)
                            {
                                newSolution.Close();
                            }
                            else if (solutionStorage != null)
                            {
                                solutionStorage.Close();
                            }
                        }
                    }
                }
                else
                {
                    // A read-only file shows a modal error box and leaves the current solution
                    // open.
                    System.Windows.Forms.MessageBox.Show(Messages.CannotOpenProjectReadOnly, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            return isLoadSuccess;
        }

        /// <summary>
        /// Closes the active solution
        /// </summary>
        /// <returns>true if the solution is closed or none is open, false otherwise.</returns>
        public bool CloseActiveSolution()
        {
            bool closeActiveSolution;
            if (this.solutionManager.ActiveSolution != null)
            {
                if (this.solutionManager.ActiveSolution.SolutionStorage.IsWritable)
                {
                    this.solutionManager.ActiveSolution.Save();
                }

                // The result of Close is returned, so a refused close yields false even after a
                // successful save.
                closeActiveSolution = this.solutionManager.ActiveSolution.Close();
            }
            else
            {
                closeActiveSolution = true;
            }

            return closeActiveSolution;
        }

        /// <summary>
        /// Saves the active solution to the specified file name
        /// </summary>
        /// <param name="fileName">specify the file name</param>
        /// <param name="reopenSolution">specify true, if the new solution should be reopened</param>
        /// <returns>true if the solution succesfully saved , false otherwise.</returns>
        public bool SaveSolutionAs(string fileName, bool reopenSolution)
        {
            bool isSuccess = false;

            ISolution activeSolution = this.solutionManager.ActiveSolution;
            if (activeSolution != null)
            {
                // Saved first so that the copy below contains unsaved changes.
                if (activeSolution.SolutionStorage.IsWritable)
                {
                    activeSolution.Save();
                }
                
                // Saving as the solution's own file is the save above; a copy onto itself would
                // empty it.
                if (string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(activeSolution.SolutionStorage.StoragePath), StringComparison.OrdinalIgnoreCase))
                {
                    return activeSolution.SolutionStorage.IsWritable;
                }

                // FileMode.Create overwrites an existing file at fileName.
                ISolutionStorage newStorage = this.SolutionStorageService.OpenStorage(storageTypeFileBased, fileName, FileMode.Create, null);
                this.SolutionStorageService.CopyStorage(activeSolution.SolutionStorage, newStorage);
                // Closed and reopened so that the copy is loaded as a separate solution that can
                // be renamed.
                newStorage.Close();

                newStorage = this.SolutionStorageService.OpenStorage(storageTypeFileBased, fileName, null);
                ISolution newSolution = this.solutionManager.OpenSolution(newStorage);

                // Assumes the copied solution has at least one node, which is taken to be the
                // project.
                ContentNode projectNode = newSolution.Content.Nodes[0];
                string newSolutionName = Path.GetFileNameWithoutExtension(fileName);
                // When the rename is refused, the copied solution is closed and false is
                // returned, although the file has already been written.
                if (projectNode.CanRename(newSolutionName))
                {
                    projectNode.Rename(newSolutionName);
                    newSolution.Close();

                    if (reopenSolution)
                    {
                        // OpenSolution saves the current active solution before it opens the copy
                        // and closes it once the copy is open.
                        isSuccess = OpenSolution(fileName, FileAccess.ReadWrite);
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }
                else
                {
                    newSolution.Close();
                }
            }
           

            return isSuccess;
        }

        /// <summary>
        /// Gets the active solution path.
        /// </summary>
        public string ActiveSolutionPath
        {
            get
            {
                string solutionPath = string.Empty;
                if (this.solutionManager.ActiveSolution != null)
                {
                    solutionPath = this.solutionManager.ActiveSolution.SolutionStorage.StoragePath;
                }

                return solutionPath;
            }
        }

        /// <summary>
        /// Gets the content node by path.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <returns>specific content node object</returns>
        public IContentNode GetContentNodeByPath(string nodePath)
        {
            IContentNode iContentNode = null;
            if (this.solutionManager.ActiveSolution != null)
            {
                ContentNode projectNode = this.solutionManager.ActiveSolution.Content;
                if (projectNode.Nodes.Count > 0)
                {
                    StringBuilder contentNodePath = new StringBuilder("SyritiaProject:///");
                    contentNodePath.Append(projectNode.Name);
                    contentNodePath.Append("/");
                    contentNodePath.Append(projectNode.Nodes[0].Name);
                    contentNodePath.Append(nodePath);

                    ContentNode scNode = this.solutionManager.ActiveSolution.GetContentNode(new Uri(contentNodePath.ToString()));
                    if (scNode != null)
                    {
                        iContentNode = new ContentNodeWrapper(scNode, this.solutionManager);
                    }
                }
            }

            return iContentNode;
        }

        /// <summary>
        /// Saves the active solution.
        /// </summary>
        /// <returns>true if the solution succesfully saved , false otherwise.</returns>
        public bool SaveActiveSolution()
        {
            bool isSuccess = false;

            if (this.solutionManager.ActiveSolution != null && this.solutionManager.ActiveSolution.SolutionStorage.IsWritable)
            {
                this.solutionManager.ActiveSolution.Save();
                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// Adds the pou content node.
        /// </summary>
        /// <param name="pouKind">PoU kind</param>
        /// <param name="pouLanguage">PoU language</param>
        /// <param name="parentNode">Parent node</param>
        /// <returns>added PoU content node.</returns>
        public IContentNode AddPouContentNode(string pouKind, string pouLanguage, IContentNode parentNode)
        {
            IContentNode iContentNode = null;

            // Requires a template registered under "TemplateSolutionNodes" through
            // OpenTemplateSolution. Otherwise the dictionary throws KeyNotFoundException.
            IEnumerable<ContentNode> pous = this.templateSolutions["TemplateSolutionNodes"].Content.FindChildNodes("ProgramOrganizationUnit");
            if (pous != null)
            {
                IEnumerable<ContentNode> kindPous = pous.Where((node) =>
                {
                    return node.UserData.ContainsKey("Kind") && node.UserData["Kind"].ToString() == pouKind;
                });

                if (kindPous != null)
                {
                    ContentNode nodeToClone = null;
                    // The first template POU of the requested kind that holds a worksheet in the
                    // requested language is chosen. Any others are ignored.
                    foreach (ContentNode pou in kindPous)
                    {
                        IEnumerable<ContentNode> codeWorkSheets = pou.FindChildNodes("CodeWorksheet");
                        ContentNode codWorksheet = codeWorkSheets.FirstOrDefault((node) =>
                        {
                            return node.UserData.ContainsKey("Type") && node.UserData["Type"].ToString() == pouLanguage;
                        });

                        if (codWorksheet != null)
                        {
                            nodeToClone = pou;
                            break;
                        }
                    }

                    if (nodeToClone != null)
                    {
                        // parentNode must be a ContentNodeWrapper; any other IContentNode throws
                        // InvalidCastException.
                        ContentNode parentContentNode = ((ContentNodeWrapper)parentNode).InnerNode;
                        IEnumerable<ContentNode> oldPous = parentContentNode.FindChildNodes("ProgramOrganizationUnit");
                        this.solutionManager.ExecuteCommand("Copy", nodeToClone, parentContentNode);

                        IEnumerable<ContentNode> newPous = parentContentNode.FindChildNodes("ProgramOrganizationUnit");
                        // The copy is the POU below the parent that was not there before, whatever
                        // name it was given.
                        ContentNode newPou = newPous.FirstOrDefault((node) =>
                        {
                            return !oldPous.Contains(node);
                        });

                        if (newPou != null)
                        {
                            iContentNode = new ContentNodeWrapper(newPou, this.solutionManager);
                        }
                    }
                }
            }
            return iContentNode;
        }

        /// <summary>
        /// Adds the code worksheet content node.
        /// </summary>
        /// <param name="language">specify the language for the code worksheet</param>
        /// <param name="targetNode">function or PoU Content Node</param>
        /// <returns>the added code worksheet content node.</returns>
        public IContentNode AddCodeWorksheetContentNode(string language, IContentNode targetNode)
        {
            IContentNode iContentNode = null;

            // The first worksheet in the template with the matching Type is used, whichever POU it
            // belongs to.
            ContentNode testTemplCodeWorksheet = this.templateSolutions["TemplateSolutionNodes"].Content.FindChildNodes("CodeWorksheet").FirstOrDefault((child) =>
            {
                return child.UserData.ContainsKey("Type") && child.UserData["Type"].ToString() == language;
            });

            if (testTemplCodeWorksheet != null)
            {
                ContentNode targetContentNode = ((ContentNodeWrapper)targetNode).InnerNode;
                this.solutionManager.ExecuteCommand("Copy", testTemplCodeWorksheet, targetContentNode);
                
                // When the target is itself a worksheet, the copy is taken to land as the sibling
                // just before it, at Index - 1.
                if (targetContentNode.NodeType.Equals("CodeWorksheet"))
                {
                    ContentNode node = targetContentNode.Parent.Nodes.FirstOrDefault((child) =>
                    {
                        return child.Index == targetContentNode.Index - 1;
                    });
                    if (node != null)
                    {
                        iContentNode = new ContentNodeWrapper(node, this.solutionManager);
                    }
                }
                else if (targetContentNode.Nodes.Count > 0)
                {
                    // Otherwise the copy is taken to be the last child of the target.
                    ContentNode node = targetContentNode.Nodes[targetContentNode.Nodes.Count - 1];
                    if (node != null)
                    {
                        iContentNode = new ContentNodeWrapper(node, this.solutionManager);
                    }
                }
            }

            return iContentNode;
        }

        /// <summary>
        /// Adds the firmware library content node.
        /// </summary>
        /// <param name="libraryName">specify the library name</param>
        /// <param name="parentNode">ProjectContent node</param>
        /// <returns>added firmware library content node.</returns>
        public IContentNode AddFirmwareLibraryContentNode(string libraryName, IContentNode parentNode)
        {
            IContentNode iContentNode = null;
            if (parentNode != null)
            {
                ContentNode templateContentNode = this.templateSolutions["TemplateSolutionNodes"].Content.FindChildNodes("SolutionReference").FirstOrDefault();
                if (templateContentNode != null)
                {
                    // The template reference is cloned, so the template solution itself is not
                    // changed.
                    IProjectContentProviderContentNode cloneProjContent = templateContentNode.Clone();
                    ContentNode clonedContentNode = (ContentNode)cloneProjContent;
                    cloneProjContent.Name = libraryName;
                    ContentNode node = ((ContentNodeWrapper)parentNode).InnerNode;
                    // The clone is inserted directly rather than through the Copy command used for
                    // POUs and worksheets.
                    node.Insert(clonedContentNode);

                    if (clonedContentNode != null)
                    {
                        iContentNode = new ContentNodeWrapper(clonedContentNode, this.solutionManager);
                    }
                }
            }

            return iContentNode;
        }
    }
}

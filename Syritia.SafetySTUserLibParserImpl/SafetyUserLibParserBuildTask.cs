/*
 * Turns each safety user library referenced by the build into compiler data and hooks it into the
 * current build. Execute first picks the message log: the compiler service's build log if that
 * service is available, otherwise the context's own log. It then walks the "SolutionReference"
 * items and loads each one with UserLibrary. Each loaded dit file becomes a safe
 * ProgramOrganizationUnit that keeps only its input, output and in-out variables. The library's
 * resulting CompilerProject is stored in the main compiler project and given a "Reference" node in
 * the project tree. Any failure writes an error, which is kept quiet during a background syntax
 * check, and then throws, which ends the loop over the remaining libraries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Syritia.AFIntegration;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Components;
using Syritia.Project;
using Syritia.ST.AFIntegration;

namespace Syritia.SafetySTUserLibParserImpl
{
    /// <summary>
    /// The build task for safety user libraries.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "High complexity due to switch case sections using library and compiler data model entities.")]
    internal class SafetyUserLibParserBuildTask : IBuildTask
    {
        #region Member Variabes

        /// <summary>
        /// The protocol writer for the build tasks.
        /// </summary>
        private IMessageLog2 messageLog;

        #endregion

        #region Member Functions

        /// <summary>
        /// Converts a DataInstanceFile.ditVariable block to a VariableKind.
        /// </summary>
        /// <param name="block">The VariableBlock to convert.</param>
        /// <returns>The converted VariableKind.</returns>
        private static VariableKind VariableBlockToVariableKind(DataInstanceFile.VariableBlock block)
        {
            // Starts at the enum's zero value, which is what any block without a case below
            // returns; Execute only passes VarInput, VarOutput and VarInOut, so only those three
            // cases matter to it.
            VariableKind kind = 0;

            switch (block)
            {
                case DataInstanceFile.VariableBlock.Var:
                    {
                        kind = VariableKind.LocalVariable;
                        break;
                    }

                case DataInstanceFile.VariableBlock.VarExternal:
                    {
                        kind = VariableKind.ExternalVariable;
                        break;
                    }

                case DataInstanceFile.VariableBlock.VarGlobal:
                    {
                        kind = VariableKind.GlobalVariable;
                        break;
                    }

                case DataInstanceFile.VariableBlock.VarInOut:
                    {
                        kind = VariableKind.VarInOut;
                        break;
                    }

                case DataInstanceFile.VariableBlock.VarInput:
                    {
                        kind = VariableKind.Input;
                        break;
                    }

                case DataInstanceFile.VariableBlock.VarOutput:
                    {
                        kind = VariableKind.Output;
                        break;
                    }
            }

            return kind;
        }

        /// <summary>
        /// Converts a DataInstanceFile.ditType to a PouKind value.
        /// </summary>
        /// <param name="ditFile">DataInstanceFile</param>
        /// <returns>PouKind</returns>
        private static PouKind FirmwareLibraryTypeToPouKind(DataInstanceFile ditFile)
        {
            // A null file, or an FbType without a case below, returns the zero value of PouKind.
            PouKind pouKind = 0;
            if (ditFile != null)
            {
                switch (ditFile.FbType)
                {
                    case DataInstanceFile.ditType.Function:
                        {
                            pouKind = PouKind.Function;
                            break;
                        }

                    case DataInstanceFile.ditType.FunctionBlock:
                        {
                            pouKind = PouKind.FunctionBlock;
                            break;
                        }

                    case DataInstanceFile.ditType.Program:
                        {
                            pouKind = PouKind.Program;
                            break;
                        }
                }
            }

            return pouKind;
        }

        /// <summary>
        /// Writes an error message.
        /// </summary>
        /// <param name="message">The message to write.</param>
        /// <param name="exportMessage">Indication which message should be exported.</param>
        private void WriteErrorMessage(string message, bool exportMessage)
        {
            // Nothing is logged while messageLog is unset, which is the case before Execute has
            // assigned it. Nothing is logged for an empty message or when exportMessage is false
            // either.
            if (this.messageLog != null && !string.IsNullOrEmpty(message))
            {
                if (exportMessage)
                {
                    // Execute passes !backgroundCompile here, so a background syntax check
                    // produces no log entries; its exceptions are still thrown.
                    this.messageLog.Message(message, MessageSeverity.Error);
                }
            }
        }

        /// <summary>
        /// Execute part compile phase in AFE.
        /// </summary>
        /// <param name="buildContext">The build parameters.</param>
        /// <returns>True, if executed.</returns>
        public bool Execute(IBuildContext buildContext)
        {
            // success is set to true on every path that reaches the return, and every other path
            // throws, so a returned value is true.
            bool success = false;
            if (buildContext != null)
            {
                // get the global ProtocolWriter to show messages in error-pane for all plc-cpu-classes that use the general firmware library parser
                ICompilerService compilerService = (ICompilerService)AFHost.GetService(typeof(ICompilerService));
                if (compilerService != null)
                {
                    this.messageLog = compilerService.BuildMessageLog;
                }
                else
                {
                    this.messageLog = buildContext.MessageLog;
                }

                bool backgroundCompile = false;
                // The value is compared after upper-casing with the invariant culture, so "true",
                // "True" and "TRUE" all turn on background mode, and any other value leaves it
                // off.
                if (buildContext.Properties.ContainsKey("BackgroundSyntaxCheckActive"))
                {
                    if (buildContext.Properties["BackgroundSyntaxCheckActive"].ToUpper(CultureInfo.InvariantCulture) == "TRUE")
                    {
                        backgroundCompile = true;
                    }
                }

                // A build with no "SolutionReference" key, or with an empty list under it, has
                // nothing to attach and counts as a success.
                if (buildContext.Items.ContainsKey("SolutionReference"))
                {
                    IList<BuildItem> libraryNamesList = buildContext.Items["SolutionReference"];
                    if (libraryNamesList.Count > 0)
                    {
                        // there are library names
                        UserLibrary userLibrary = new UserLibrary();
                        for (int i = 0; i < libraryNamesList.Count; i++)
                        {
                            // Load returns false for an empty name, a missing folder under the
                            // assembly's plc\FW_LIB directory, a storage that cannot be opened, or
                            // a library in which no dit file loads.
                            if (userLibrary.Load(libraryNamesList[i].Name) == true)
                            {
                                // get all library functions, fb and programs in library.lib
                                CompilerProject cplPro = new CompilerProject();
                                // The library project is named after the reference, and that same
                                // name later becomes its key in the main project's Libraries.
                                cplPro.Name = libraryNamesList[i].Name;
                                for (int x = 0; x < userLibrary.FileCount(); x++)
                                {
                                    DataInstanceFile ditFile = userLibrary.LibraryFile(x);
                                    if (ditFile != null)
                                    {
                                        string pouName = ditFile.FbName;
                                        VariableWorksheet varWks = new VariableWorksheet(pouName);
                                        // Only the POU's interface is carried over, and local,
                                        // external and global blocks are dropped. For example, a
                                        // dit file with two inputs, one output and three locals
                                        // yields a worksheet of three variables.
                                        foreach (DataInstanceFile.ditVariable variable in ditFile.Variables)
                                        {
                                            // only input, output and inout variable blocks are transfered.
                                            if ((variable.Block == DataInstanceFile.VariableBlock.VarInput) ||
                                                (variable.Block == DataInstanceFile.VariableBlock.VarOutput) ||
                                                (variable.Block == DataInstanceFile.VariableBlock.VarInOut))
                                            {
                                                Variable var = new Variable();
                                                var.Name = variable.Name;
                                                var.IsRetain = false;                                   // this info is not stored in library *.fwl
                                                var.Address = variable.Address;
                                                // The conversion helper only ever sees the three
                                                // interface blocks that pass the filter above.
                                                var.Kind = VariableBlockToVariableKind(variable.Block);
                                                var.DataType = variable.DataType;
                                                varWks.Variables.Add(var);
                                            }
                                        }

                                        // The POU kind comes from the dit file's FbType, so
                                        // functions, function blocks and programs keep their kind.
                                        ProgramOrganizationUnit libPou = new ProgramOrganizationUnit(pouName, FirmwareLibraryTypeToPouKind(ditFile), false, false);
                                        libPou.VariableWorksheets.Add(varWks);
                                        // Each library POU is given the same two methods,
                                        // "__Process" of type PrgProc and "__Init" of type Init.
                                        // They are stored by name through the indexer, so the name
                                        // is the key.
                                        Method progMethod = new Method("__Process", MethodType.PrgProc);
                                        libPou.Methods[progMethod.Name] = progMethod;
                                        Method initMethod = new Method("__Init", MethodType.Init);
                                        libPou.Methods[initMethod.Name] = initMethod;
                                        // Marks the POU as a safe type, so every POU built from a
                                        // safety user library carries this flag into the compiler
                                        // model.
                                        libPou.IsSafeType = true;
                                        cplPro.ProgramOrganizationUnits.Add(libPou);
                                    }
                                    else
                                    {
                                        this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                        // The log receives the resource text with the library
                                        // name, while the exception carries its own fixed English
                                        // text.
                                        throw new SyritiaBuildExecutionException(string.Format(CultureInfo.InvariantCulture, "The dit file of library {0} is invalid.", libraryNamesList[i].Name));
                                    }
                                }

                                // The main project is attached only after the whole library has
                                // been converted, so a missing main project is found only after
                                // that work is done.
                                CompilerProject mainProject = null;
                                if (buildContext.Items.ContainsKey("CompilerProject"))
                                {
                                    IList<BuildItem> itemList = buildContext.Items["CompilerProject"];
                                    if (itemList != null)
                                    {
                                        if (itemList.Count > 0)
                                        {
                                            // Only the first item under "CompilerProject" is used.
                                            // The `as` cast yields null when its Data is not a
                                            // CompilerProject, and that leads to the error branch.
                                            mainProject = itemList[0].Data as CompilerProject;
                                            if (mainProject != null)
                                            {
                                                // Assignment through the indexer means that a
                                                // library name listed twice replaces its earlier
                                                // entry instead of adding a second one.
                                                mainProject.Libraries[libraryNamesList[i].Name] = cplPro;
                                            }
                                            else
                                            {
                                                this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                                throw new SyritiaBuildExecutionException("No valid main compiler project found.");
                                            }
                                        }
                                        else
                                        {
                                            this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                            throw new SyritiaBuildExecutionException("No build items in current compiler project found.");
                                        }
                                    }
                                    else
                                    {
                                        this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                        throw new SyritiaBuildExecutionException("Invalid build items in current compiler project.");
                                    }
                                }
                                else
                                {
                                    this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                    throw new SyritiaBuildExecutionException("No valid compiler project found.");
                                }

                                // add library entry to AFE project tree under reference node
                                ContentNodeDescription projectStructure = null;
                                if (buildContext.Items.ContainsKey("ProjectStructure"))
                                {
                                    IList<BuildItem> itemList = buildContext.Items["ProjectStructure"];
                                    if (itemList != null)
                                    {
                                        if (itemList.Count > 0)
                                        {
                                            // Only the first "ProjectStructure" item is read.
                                            // projectStructure stays null for an empty list or a
                                            // non-ContentNodeDescription payload, and both cases
                                            // fall into the same error below.
                                            projectStructure = itemList[0].Data as ContentNodeDescription;
                                        }

                                        if (projectStructure != null)
                                        {
                                            ContentNodeDescription references = null;
                                            // The search goes two levels deep: the first child of
                                            // type "Project" under the root, then its first
                                            // "Folder" child named "References".
                                            ContentNodeDescription project = projectStructure.Childs.FirstOrDefault(temp => temp.Type == "Project");

                                            if (project != null)
                                            {
                                                references = project.Childs.FirstOrDefault(temp => (temp.Type == "Folder") && (temp.Name == "References"));
                                                if (references != null)
                                                {
                                                    // The child URI is the folder's original URI string
                                                    // plus "/" and the library name. For example, a
                                                    // folder URI ending in "/References" and a library
                                                    // named L give a URI ending in "/References/L".
                                                    Uri uri = new Uri(references.Uri.OriginalString + "/" + libraryNamesList[i].Name);
                                                    // The new node is created with the References folder
                                                    // as its parent and is also added to that folder's
                                                    // Childs, so both sides of the link are set.
                                                    references.Childs.Add(new ContentNodeDescription(libraryNamesList[i].Name, "Reference", references, uri));
                                                }
                                                else
                                                {
                                                    this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                                    throw new SyritiaBuildExecutionException("No folder content node description.");
                                                }
                                            }
                                            else
                                            {
                                                this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                                throw new SyritiaBuildExecutionException("No project content node description.");
                                            }
                                        }
                                        else
                                        {
                                            this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                            throw new SyritiaBuildExecutionException("No content node description in build items of project structure.");
                                        }
                                    }
                                    else
                                    {
                                        this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                        throw new SyritiaBuildExecutionException("No content node description in build items of project structure.");
                                    }
                                }
                                else
                                {
                                    this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                    throw new SyritiaBuildExecutionException("No project structure found.");
                                }

                                // A library counts as done only after it is in both the main
                                // compiler project and the project tree.
                                success = true;
                            }
                            else
                            {
                                this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, libraryNamesList[i].Name), !backgroundCompile);
                                // A load failure stops the whole build task, so any libraries
                                // after this one in the list are not processed.
                                throw new SyritiaBuildExecutionException(string.Format(CultureInfo.InvariantCulture, "Library {0} could not be loaded.", libraryNamesList[i].Name));
                            }
                        }
                    }
                    else
                    {
                        // An empty reference list still returns success.
                        success = true;
                    }
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                // Never logged: false is passed as the export flag, whatever the background flag
                // says, so only the exception reports the missing context.
                this.WriteErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.IDS_ERROR_BUILD_EXCEPTION, "buildContext"), false);
                // A null context is reported only through this exception.
                throw new ArgumentNullException("buildContext");
            }

            // Because every failure throws, callers learn about problems from exceptions rather
            // than from this return value.
            return success;
        }

        #endregion
    }
}

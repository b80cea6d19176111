/*
 * Hides standard and safety library functions and function blocks that the target does not
 * support, by setting two bool flags in each POU's user data. Execute runs ExecuteInternal on the
 * thread of the context's ISynchronizeInvoke service, marshalling the call when needed.
 * ExecuteInternal finds the two firmware library references, fills the static name lists on first
 * use, then runs FilterFunctions and FilterFunctionBlocks on each library's compiler project. The
 * names come from a tab-separated IEC.POU file beside the executing assembly plus numbered
 * application properties, and they are shared by every build in the process.
 */
#define CODE_ANALYSIS

namespace Syritia.SafetyParserImpl
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Syritia.Compiler;
    using Syritia.Compiler.Model;
    using Syritia.Project;
    using Syritia.UtlCLibServiceProvider;

#pragma warning disable 1591
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Naming",
        "CA1704:IdentifiersShouldBeSpelledCorrectly",
        MessageId = "Iec")]
    public class FilterIecTypesBuildTask : IBuildTask
    {
        private const string FUNCTION = "FUNCTION";
        /// <summary>
        /// Compared with the third tab-separated field of an IEC.POU line; a line is used only when
        /// that field equals this exact text.
        /// </summary>
        private const string PT_1 = "PT=1";
        /// <summary>
        /// Property ids read in LoadSupportedFunctionsFromPropertiesSt1. The first range uses an
        /// exclusive end, so ids 1010500 to 1010599 are queried (100 ids). The second uses an
        /// inclusive end, so ids 1010601 to 1010699 are queried (99 ids). Id 1010600 is in neither
        /// range.
        /// </summary>
        private const uint PROP_APP_ENAB_NONSAFE_CONVERTER_START = 1010500;
        private const uint PROP_APP_ENAB_NONSAFE_CONVERTER_END = 1010600;
        private const uint PROP_APP_ENAB_SAFE_CONVERTER_START = 1010601;
        private const uint PROP_APP_ENAB_SAFE_CONVERTER_END = 1010699;
        /// <summary>
        /// Keys under which the hidden flags are stored in a node's UserData dictionary; the stored
        /// values are bool.
        /// </summary>
        private const string IsEditorHiddenKey = "Syritia.Compiler.IsEditorHidden";
        private const string IsCompilerHiddenKey = "Syritia.ST.IsCompilerHidden";

        /// <summary>
        /// Static, so loading runs whenever supportedFunctions is empty; once it holds names, both
        /// lists are reused by every later build in the process. A read failure clears both lists
        /// so that a later build loads them again.
        /// </summary>
        private static readonly List<string> supportedFunctions = new List<string>();
        private static readonly List<string> supportedFunctionBlocks = new List<string>();

        /// <summary>
        /// Runs the filtering on the thread that owns the context's ISynchronizeInvoke service: it
        /// uses Invoke when InvokeRequired and a direct call otherwise.
        /// </summary>
        public bool Execute(IBuildContext buildContext)
        {
            var success = false;

            if (buildContext == null)
            {
                throw new System.ArgumentNullException("buildContext");
            }

            // When the context provides no ISynchronizeInvoke service, nothing is filtered and
            // false is returned.
            var isynchronizeInvoke = buildContext.GetService(typeof(System.ComponentModel.ISynchronizeInvoke)) as System.ComponentModel.ISynchronizeInvoke;
            if (isynchronizeInvoke != null)
            {
                if (isynchronizeInvoke.InvokeRequired)
                {
                    // Invoke blocks until ExecuteInternal finishes on the owning thread, then
                    // hands back its boxed bool result, which is unboxed here.
                    success = (bool)isynchronizeInvoke.Invoke(new System.Func<IBuildContext, bool>(ExecuteInternal), new object[] { buildContext });
                }
                else
                {
                    success = ExecuteInternal(buildContext);
                }
            }

            return success;
        }

        /// <summary>
        /// Returns true only after two matching references with CompilerProject data have been
        /// filtered. A missing parameter or fewer matches give false.
        /// </summary>
        private static bool ExecuteInternal(IBuildContext buildContext)
        {
            var success = false;

            if (buildContext == null)
            {
                throw new System.ArgumentNullException("buildContext");
            }

            if (buildContext.InputParameters.ContainsKey("FirmwareLibraryReferences"))
            {
                // The parameter must hold a BuildItem array; any other type, or null, ends the
                // build with an exception.
                var firmwareLibraryReferences = buildContext.InputParameters["FirmwareLibraryReferences"] as BuildItem[];
                if (firmwareLibraryReferences == null)
                {
                    throw new SyritiaBuildExecutionException("The input parameter 'FirmwareLibraryReferences' does not contain the expected data.");
                }

                var libraryCount = 0;
                foreach (var firmwareLibraryReference in firmwareLibraryReferences)
                {
                    // Only these two library names are filtered and other references are skipped;
                    // the comparison is exact and case-sensitive.
                    if (firmwareLibraryReference.Name.Equals("Iec61131Standard.dll") ||
                        firmwareLibraryReference.Name.Equals("Iec61131Safety.dll"))
                    {
                        // A matching reference whose Data is not a CompilerProject is skipped and
                        // does not count towards the two.
                        var firmwareItem = firmwareLibraryReference.Data as CompilerProject;
                        if (firmwareItem != null)
                        {
                            // The lists are loaded lazily on the first matching library. An empty
                            // supportedFunctions is the only trigger, and this includes the case
                            // where a failed load has cleared it.
                            if (supportedFunctions.Count == 0)
                            {
                                LoadSupportedTypes();
                            }

                            FilterFunctions(firmwareItem);
                            FilterFunctionBlocks(firmwareItem);

                            libraryCount++;
                            // Stops after the second counted reference, so any further references
                            // are not examined.
                            if (libraryCount == 2)
                            {
                                success = true;
                                break;
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// IEC.POU is read first. The property names are then added to supportedFunctions only
        /// where they are not already present.
        /// </summary>
        private static void LoadSupportedTypes()
        {
            LoadSupportedTypesFromIecPouFile();
            LoadSupportedFunctionsFromPropertiesSt1();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void LoadSupportedTypesFromIecPouFile()
        {
            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            if (exeAssembly != null)
            {
                string exeLocation = exeAssembly.Location;
                if (!string.IsNullOrEmpty(exeLocation))
                {
                    // The directory of the executing assembly is found by cutting its location at
                    // the last separator. If the location is empty or has no separator, nothing is
                    // loaded and no exception is raised.
                    int lastBackSlashInPath = exeLocation.LastIndexOf(Path.DirectorySeparatorChar);
                    if (lastBackSlashInPath != -1)
                    {
                        try
                        {
                            exeLocation = exeLocation.Remove(lastBackSlashInPath);
                            // The file is expected at plc\IEC.POU under that directory. A missing
                            // file is not an error and leaves the lists as they are.
                            exeLocation = exeLocation + @"\plc\IEC.POU";

                            if (File.Exists(exeLocation))
                            {
                                using (StreamReader reader = new StreamReader(exeLocation))
                                {
                                    var separator = new[] { "\t" };
                                    string line = reader.ReadLine();
                                    while (line != null)
                                    {
                                        // Fields are split on tabs with empty entries dropped, so
                                        // a run of tabs counts as one separator. For example,
                                        // FUNCTION<tab>MAX<tab>PT=1 gives three fields and adds
                                        // MAX to supportedFunctions, while any first field other
                                        // than FUNCTION puts the name into
                                        // supportedFunctionBlocks.
                                        var lineSplit = line.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
                                        if (lineSplit.Count() >= 3 &&
                                            !string.IsNullOrEmpty(lineSplit[1]) &&
                                            lineSplit[2].Equals(PT_1))
                                        {
                                            if (lineSplit[0].Equals(FUNCTION))
                                            {
                                                // Names from the file are added without a duplicate
                                                // check, so a name listed twice appears twice; the
                                                // Contains lookups give the same answer either way.
                                                supportedFunctions.Add(lineSplit[1]);
                                            }
                                            else
                                            {
                                                supportedFunctionBlocks.Add(lineSplit[1]);
                                            }
                                        }

                                        line = reader.ReadLine();
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            // Failed to read IEC.POU. The lists are emptied, so the next build reads
                            // them again, and the build fails.
                            supportedFunctions.Clear();
                            supportedFunctionBlocks.Clear();
                            throw;
                        }
                    }
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void LoadSupportedFunctionsFromPropertiesSt1()
        {
            try
            {
                // Each id is read into a fresh buffer with a capacity of 1024. The first id for
                // which GetApplicationProperty returns false ends that range, so ids after a gap
                // are not read.
                for (var pointsToProperty = PROP_APP_ENAB_NONSAFE_CONVERTER_START; pointsToProperty < PROP_APP_ENAB_NONSAFE_CONVERTER_END; pointsToProperty++)
                {
                    StringBuilder propertyBuilder = new StringBuilder(1024);
                    if (!UtlCLibService.Instance.GetApplicationProperty(pointsToProperty, propertyBuilder))
                    {
                        break;
                    }

                    // These names go only into supportedFunctions; function blocks come from
                    // IEC.POU alone.
                    if (!supportedFunctions.Contains(propertyBuilder.ToString()))
                    {
                        supportedFunctions.Add(propertyBuilder.ToString());
                    }
                }

                // Same loop for the second range, whose end id is included.
                for (var pointsToProperty = PROP_APP_ENAB_SAFE_CONVERTER_START; pointsToProperty <= PROP_APP_ENAB_SAFE_CONVERTER_END; pointsToProperty++)
                {
                    StringBuilder propertyBuilder = new StringBuilder(1024);
                    if (!UtlCLibService.Instance.GetApplicationProperty(pointsToProperty, propertyBuilder))
                    {
                        break;
                    }

                    if (!supportedFunctions.Contains(propertyBuilder.ToString()))
                    {
                        supportedFunctions.Add(propertyBuilder.ToString());
                    }
                }
            }
            catch (System.Exception)
            {
                // Failed to read the converter properties. The lists are emptied, so the next
                // build reads them again, and the build fails.
                supportedFunctions.Clear();
                supportedFunctionBlocks.Clear();
                throw;
            }
        }

        /// <summary>
        /// Functions missing from supportedFunctions get both flags set to true. Supported ones
        /// only get the compiler flag cleared, so any editor flag set earlier stays unchanged.
        /// </summary>
        private static void FilterFunctions(CompilerProject compilerProject)
        {
            var functions = compilerProject.ProgramOrganizationUnits.Where(
                pou => pou.Kind == PouKind.Function);
            foreach (var function in functions)
            {
                // Name matching is exact and case-sensitive, because List.Contains uses default
                // string equality.
                if (!supportedFunctions.Contains(function.Name))
                {
                    SetEditorHidden(function, true);
                    SetPouHidden(function, true);
                }
                else
                {
                    SetPouHidden(function, false);
                }
            }
        }

        /// <summary>
        /// Applies the same rule as FilterFunctions to function-block POUs, checked against
        /// supportedFunctionBlocks.
        /// </summary>
        private static void FilterFunctionBlocks(CompilerProject compilerProject)
        {
            var functionblocks = compilerProject.ProgramOrganizationUnits.Where(
                fb => fb.Kind == PouKind.FunctionBlock);
            foreach (var functionblock in functionblocks)
            {
                if (!supportedFunctionBlocks.Contains(functionblock.Name))
                {
                    SetEditorHidden(functionblock, true);
                    SetPouHidden(functionblock, true);
                }
                else
                {
                    SetPouHidden(functionblock, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when the node or its UserData is null. Otherwise it adds the key or
        /// overwrites its value, so calling it again with the same value changes nothing.
        /// </summary>
        public static void SetEditorHidden(CompilerProjectNode node, bool hidden)
        {
            if (node != null && node.UserData != null)
            {
                if (!node.UserData.ContainsKey(IsEditorHiddenKey))
                {
                    node.UserData.Add(IsEditorHiddenKey, hidden);
                    return;
                }

                node.UserData[IsEditorHiddenKey] = hidden;
            }
        }

        /// <summary>
        /// Same add-or-overwrite pattern as SetEditorHidden, under the compiler-hidden key.
        /// </summary>
        public static void SetPouHidden(CompilerProjectNode node, bool hidden)
        {
            if (node != null && node.UserData != null)
            {
                if (!node.UserData.ContainsKey(IsCompilerHiddenKey))
                {
                    node.UserData.Add(IsCompilerHiddenKey, hidden);
                    return;
                }

                node.UserData[IsCompilerHiddenKey] = hidden;
            }
        }
    }
}
#pragma warning restore 1591

using System;
using System.Collections.Generic;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Project;
using System.IO;
using Syritia.Utilities;
using Syritia.ST.AFIntegration;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syritia.SafetyParserImpl
{
    /// <summary>
    /// Utility methods to be used during build.
    /// </summary>
    class BuildUtilities
    {
        /// <summary>
        /// Initializes a new instance of the BuildUtilities class with default settings.
        /// </summary>
        private BuildUtilities()
        {
        }

        /// <summary>
        /// Get the compiled project from buildContext.
        /// </summary>
        /// <param name="buildContext">Build context to get the Project from.</param>
        /// <returns>Retruns the Compiler Project.</returns>
        public static CompilerProject GetCompilerProject(IBuildContext buildContext)
        {
            if (buildContext == null)
            {
                throw new ArgumentNullException("buildContext");
            }

            CompilerProject compilerProj = null;
            // Only the first item under the "CompilerProject" key is used. A missing key, a null
            // or empty list, or data of another type all give null.
            if (buildContext.Items.ContainsKey("CompilerProject"))
            {
                IList<BuildItem> compilerItems = buildContext.Items["CompilerProject"];
                if (compilerItems != null)
                {
                    if (compilerItems.Count > 0)
                    {
                        compilerProj = compilerItems[0].Data as CompilerProject;
                    }
                }
            }

            return compilerProj;
        }

        /// <summary>
        /// Gets the name of POU from the item in case of POUs 
        /// </summary>
        /// <param name="buildItem">Build item to get name for.</param>
        /// <returns>Name of the POU; the unchanged item address if the item is not a POU.</returns>
        public static string GetPOUName(BuildItem buildItem)
        {
            if (buildItem == null)
            {
                throw new ArgumentNullException("buildItem");
            }

            // The address is used as written, not normalized, so the search sees exactly what the
            // item was created with.
            string name = buildItem.Uri.OriginalString;
            // The match ignores case and takes the last ".pou/" segment. For example,
            // "a/b/Motor.pou/body" yields "Motor". With no "/" before the match, everything before
            // ".pou/" is kept.
            int index = name.LastIndexOf(".pou/", StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                name = name.Substring(0, index);
                index = name.LastIndexOf('/');
                if (index != -1)
                {
                    name = name.Substring(index + 1);
                }
            }

            return name;
        }

        /// <summary>
        /// Gets the set of POUs exists in the given compiler project.
        /// </summary>
        /// <param name="compilerProject">Compiler project holding the POUs.</param>
        /// <returns>Returns the set of POUs exists in the given compiler project.</returns>
        public static IDictionary<string, ProgramOrganizationUnit> GetPOUs(CompilerProject compilerProject)
        {
            if (compilerProject == null)
            {
                throw new ArgumentNullException("compilerProject");
            }

            IDictionary<string, ProgramOrganizationUnit> POUs = new Dictionary<string, ProgramOrganizationUnit>();
            foreach (ProgramOrganizationUnit pou in compilerProject.ProgramOrganizationUnits)
            {
                // POUs of the project itself go in first, keyed by name. A duplicate name here
                // throws ArgumentException, because Add does not overwrite.
                POUs.Add(pou.Name, pou);
            }

            bool bIsHidden;
            foreach (CompilerProject lib in compilerProject.Libraries)
            {
                if (lib != null)
                {
                    foreach (ProgramOrganizationUnit pou in lib.ProgramOrganizationUnits)
                    {
                        // Library POUs without UserData are skipped entirely, even though they
                        // carry no hidden flag.
                        if (pou != null && pou.UserData != null)
                        {
                            bIsHidden = false;
                            if (pou.UserData.ContainsKey("Syritia.ST.IsCompilerHidden"))
                            {
                                // A hidden flag that is present but not a bool throws
                                // InvalidCastException here.
                                bIsHidden = (bool)pou.UserData["Syritia.ST.IsCompilerHidden"];
                            }
                            if (!bIsHidden)
                            {
                                if (!POUs.ContainsKey(pou.Name))
                                {
                                    POUs.Add(pou.Name, pou);
                                }
                                else if (lib.Name.Contains("Iec61131Safety.dll"))
                                {
                                    // When a visible library POU has a name already taken, only a
                                    // library whose name contains "Iec61131Safety.dll" replaces
                                    // the existing entry. Otherwise the first POU seen under that
                                    // name is kept.
                                    POUs[pou.Name] = pou;
                                }
                            }
                        }
                    }
                }
            }

            return POUs;
        }

        /// <summary>
        /// Gets the variable collection from pou object
        /// </summary>
        /// <param name="pou">Pou object holding the variable worksheets.</param>
        /// <returns>Returns the variables of the first variable worksheet, or null if there is none.</returns>
        public static CompilerProjectNodeCollection<Variable> GetVariables(ProgramOrganizationUnit pou)
        {
            CompilerProjectNodeCollection<Variable> variables = null;
            if (pou != null)
            {
                // Only the first variable worksheet is read. A POU with none yields null, not an
                // empty collection.
                if (pou.VariableWorksheets.Count > 0)
                {
                    variables = pou.VariableWorksheets[0].Variables;
                }
            }
            else
            {
                throw new ArgumentNullException("pou");
            }

            return variables;
        }

        /// <summary>
        /// Calculates the CRC of the codeWorksheet object.
        /// </summary>
        /// <param name="codeWorksheet">The source code that needs to be checksumed.</param>
        /// <returns>Returns the calculated CRC value.</returns>
        public static uint GetWorksheetCrc(CodeWorksheet codeWorksheet)
        {
            if (codeWorksheet == null)
            {
                throw new ArgumentNullException("codeWorksheet");
            }

            uint uiCrc = 0;
            using (MemoryStream strm = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(strm, codeWorksheet);
                // If no IUtility service is registered, the method returns 0 rather than throwing.
                IUtility utility = AFHost.GetService(typeof(IUtility)) as IUtility;
                if (utility != null)
                {
                    // The CRC is restarted from a seed of 0 before the bytes are fed in, so a
                    // value left from an earlier calculation on the same service is not carried
                    // over.
                    utility.NewCrc32(0);
                    // Only the serialized bytes of the worksheet are checksummed, not the unused
                    // rest of the stream's buffer.
                    utility.CalculateCrc32FromBytes(strm.ToArray());
                    uiCrc = utility.ActualCrc32;
                }
            }
            return uiCrc;
        }
    }
}

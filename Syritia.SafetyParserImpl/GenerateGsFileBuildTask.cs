/*
 * Writes one graphical data (.gs) file for each compiled code worksheet of the build. Execute
 * takes the compiler project and its POUs. For each worksheet in the CompiledCodeWorksheets
 * parameter, it checks the stored CRC against a freshly computed one, parses the worksheet with
 * GraphicalDataFile and saves the file. It then adds the parser to the context as a
 * GraphicalDataFiles build item. Errors go to the compiler service's build log when that service
 * exists and to the context's log otherwise, and any exception inside the worksheet loop is logged
 * rather than thrown.
 */
namespace Syritia.SafetyParserImpl
{
    using System;
    using System.Threading;
    using Syritia.AFIntegration;
    using Syritia.Components;
    using Syritia.Compiler;
    using Syritia.Compiler.Model;
    using Syritia.Project;
    using Syritia.SafetyParserImpl.GraphicalData;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.CommonServices;
    using Syritia.Utilities;

    /// <summary>
    /// Build task for safety graphical data
    /// </summary>
    public class GenerateGsFileBuildTask : IBuildTask
    {
        /// <summary>
        /// Executes build task
        /// </summary>
        /// <param name="buildContext">Build context</param>
        /// <returns>True if success</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool Execute(IBuildContext buildContext)
        {
            // Stays false when the CompiledCodeWorksheets parameter is absent or an exception is
            // caught, so both cases report failure.
            var success = false;

            if (buildContext == null)
            {
                throw new ArgumentNullException("buildContext");
            }

            CompilerProject compilerProject = BuildUtilities.GetCompilerProject(buildContext);
            if (compilerProject == null)
            {
                throw new SyritiaBuildExecutionException("The build item 'compilerProject' does not contain the expected data.");
            }

            IMessageLog2 messageLog;
            // The compiler service's log is used first; the context's own log is the fallback.
            ICompilerService compilerService = (ICompilerService)AFHost.GetService(typeof(ICompilerService));
            if (compilerService != null)
            {
                messageLog = compilerService.BuildMessageLog;
            }
            else
            {
                messageLog = buildContext.MessageLog;
            }

            // Sets the current thread's UI culture to the application's, so the resource messages
            // logged below are looked up in that culture.
            Thread.CurrentThread.CurrentUICulture = AFHost.ApplicationUICulture;
            var pouList = BuildUtilities.GetPOUs(compilerProject);

            if (buildContext.InputParameters.ContainsKey("CompiledCodeWorksheets"))
            {
                try
                {
                    var worksheets = buildContext.InputParameters["CompiledCodeWorksheets"] as BuildItem[];
                    if (worksheets != null)
                    {
                        var error = false;
                        // Declared outside the loop but reassigned for every worksheet, so no list
                        // carries over from one worksheet to the next.
                        CompilerProjectNodeCollection<Variable> variableList = null;

                        foreach (var compiledCodeWorksheet in worksheets)
                        {
                            var codeWorksheet = compiledCodeWorksheet.Data as CodeWorksheet;
                            if (codeWorksheet != null)
                            {
                                string pouName = BuildUtilities.GetPOUName(compiledCodeWorksheet);

                                if (compiledCodeWorksheet.UserData.ContainsKey("Variables"))
                                {                                    
                                    // A UserData value of another type becomes null here.
                                    // GraphicalDataFile's constructor then throws
                                    // ArgumentNullException, which the first catch logs.
                                    variableList = compiledCodeWorksheet.UserData["Variables"] as CompilerProjectNodeCollection<Variable>;
                                }
                                else
                                {
                                    // Without stored variables, a new collection built from the
                                    // worksheet is used.
                                    variableList = new CompilerProjectNodeCollection<Variable>(codeWorksheet);
                                }

                                if (compiledCodeWorksheet.UserData.ContainsKey("CRC"))
                                {
                                    // The stored CRC must be a boxed uint; any other type throws
                                    // InvalidCastException, which the general catch handles.
                                    uint oldCrc = (uint)compiledCodeWorksheet.UserData["CRC"];
                                    uint newCrc = BuildUtilities.GetWorksheetCrc(codeWorksheet);
                                    // A changed or missing CRC leaves the whole loop with break,
                                    // so later worksheets are neither parsed nor added to the
                                    // context.
                                    if (oldCrc != newCrc)
                                    {
                                        messageLog.Message(
                                            Properties.Resources.IDS_ERROR_CRC,
                                            MessageSeverity.Error);
                                        error = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    messageLog.Message(
                                        Properties.Resources.IDS_ERROR_CRC,
                                        MessageSeverity.Error);
                                    error = true;
                                    break;
                                }

                                var parser = new GraphicalDataFile(pouName, compiledCodeWorksheet.Name, variableList, pouList, messageLog);
                                var parseSuccess = parser.Parse(codeWorksheet);

                                // A parse failure skips Save. Either failure marks the build as
                                // failed, but the loop goes on to the next worksheet.
                                if (parseSuccess)
                                {
                                    if (!parser.Save())
                                    {
                                        error = true;
                                    }
                                }
                                else
                                {
                                    error = true;
                                }

                                // The timestamp is updated and the build item is added even when
                                // parsing or saving failed.
                                codeWorksheet.TimeStamp = DateTime.Now;
                                var buildItem = new BuildItem("GraphicalDataFiles", compiledCodeWorksheet.Name);
                                buildItem.Data = parser;
                                buildItem.Uri = compiledCodeWorksheet.Uri;
                                buildContext.AddItem(buildItem);
                            }
                            else
                            {
                                // A non-worksheet item is logged and marked as an error, but
                                // unlike the CRC case the loop continues.
                                messageLog.Message(
                                    Properties.Resources.IDS_ERROR_NO_CODEWORKSHEET,
                                    MessageSeverity.Error);
                                error = true;
                            }
                        }

                        success = !error;
                    }
                    else
                    {
                        // Thrown inside the try, so the general catch below only logs it and
                        // Execute returns false.
                        throw new SyritiaBuildExecutionException("The input parameter 'CompiledCodeWorksheets' does not contain the expected data.");
                    }
                }
                catch (ArgumentNullException)
                {
                    // Covers ArgumentNullException raised anywhere in the worksheet loop,
                    // including by GraphicalDataFile's constructor and Parse.
                    messageLog.Message(Properties.Resources.IDS_ERROR_NULL_ARGUMENT, MessageSeverity.Error);
                }
                catch
                {
                    messageLog.Message(Properties.Resources.IDS_ERROR_BUILD_EXCEPTION, MessageSeverity.Error);
                }
            }

            return success;
        }
    }
}

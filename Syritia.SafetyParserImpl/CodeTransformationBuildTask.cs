/*
 * Checks each compiled code worksheet of a build against its own source text and a stored CRC, and
 * hands it to the code-transformation service for conversion into a network graph only when every
 * check passes. Execute loads the compiler project, the POU table and a message log into fields,
 * then calls TransformBuildItem once per compiled worksheet. TransformBuildItem reads the
 * worksheet's UTF-8 source, rejects lines holding more than one statement, and strips comments and
 * layout characters to get a compact text. AnalyzeStatements and the Analyze methods under it walk
 * the statement tree recursively, appending every keyword, operator and identifier to one shared
 * StringBuilder. Along the way they store datatype entries in node UserData and, through
 * ExchangeNode, rewrite method-call nodes into function or function-block calls. All of these
 * methods read and write the same instance fields, errorFound and recursionDepth.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Syritia.AFIntegration;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Compiler.Model.Statements;
using Syritia.Components;
using Syritia.Prm;
using Syritia.Project;
using Syritia.ST.AFIntegration;
using Syritia.Utilities;

namespace Syritia.SafetyParserImpl
{
    /// <summary>
    /// Represents a build task which transforms the compiled code worksheets into network graphs
    /// and prepares the build items for upcoming build tasks
    /// </summary>
    public class CodeTransformationBuildTask : IBuildTask
    {
        #region Fields

        /// <summary>
        /// Set in Execute; TransformBuildItem uses its ProgramOrganizationUnits collection to look
        /// up each worksheet's POU by name.
        /// </summary>
        private CompilerProject compilerProject;
        /// <summary>
        /// Chosen in Execute: the compiler service's build log when that service is available,
        /// otherwise the build context's own log. Every status line and error of this task is
        /// written to it.
        /// </summary>
        private IMessageLog2 messageLog;
        /// <summary>
        /// Set to true by ErrorMessage and by the one-statement-per-line check in
        /// TransformBuildItem. Execute returns its negation, and TransformBuildItem skips the CRC
        /// check and the transformation while it is set. No code in this class sets it back to
        /// false, so once it is set it stays set for every worksheet processed after that on this
        /// instance.
        /// </summary>
        private bool errorFound;
        /// <summary>
        /// Nesting counter shared by AnalyzeStatements and AnalyzeExpression. Each of them
        /// increments it on entry and decrements it on exit, and TransformBuildItem resets it to
        /// zero for each worksheet. When it reaches Constants.MaxRecursionDepth, the subtree at
        /// that point is not walked and an error is logged instead.
        /// </summary>
        private uint recursionDepth;

        /// <summary>
        /// POU table keyed by POU name, filled once per Execute call. IsValidPou tests only whether
        /// a key is present. AnalyzeMethodCallExpression and AnalyzeVariableReference also index it
        /// with a variable's DataType to find the POU that declares that type.
        /// </summary>
        private IDictionary<string, ProgramOrganizationUnit> pouList;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Executes the build task which transforms the compiled code worksheets into network graphs.
        /// Errors are written to the build message log.
        /// </summary>
        public bool Execute(IBuildContext buildContext)
        {
            // Stays false unless the input parameter is present, holds a BuildItem array, and no
            // error was recorded while those items were transformed. A missing
            // "CompiledCodeWorksheets" key returns false without logging any message.
            bool transformToNetworkGraphSuccessfull = false;

            if (buildContext == null)
            {
                throw new ArgumentNullException("buildContext");
            }

            // Nothing below can run without the project, so a missing project throws a build
            // exception instead of only being logged.
            compilerProject = BuildUtilities.GetCompilerProject(buildContext);

            if (compilerProject == null)
            {
                throw new SyritiaBuildExecutionException("The build item 'compilerProject' does not contain the expected data.");
            }

            // When AFHost offers no ICompilerService, the build context's message log is used
            // instead; either way the choice is made once per Execute call.
            ICompilerService compilerService = (ICompilerService)AFHost.GetService(typeof(ICompilerService));

            if (compilerService != null)
            {
                messageLog = compilerService.BuildMessageLog;
            }
            else
            {
                messageLog = buildContext.MessageLog;
            }

            // The generated Properties.Resources strings are looked up through the current UI
            // culture, so setting it here makes every error text below use the application's
            // language.
            Thread.CurrentThread.CurrentUICulture = AFHost.ApplicationUICulture;
            // Must be loaded before any item is transformed, because IsValidPou,
            // AnalyzeMethodCallExpression and AnalyzeVariableReference all read pouList.
            this.pouList = BuildUtilities.GetPOUs(this.compilerProject);

            if (buildContext.InputParameters.ContainsKey("CompiledCodeWorksheets"))
            {
                // The as cast gives null when the parameter holds anything other than a BuildItem
                // array; that case is reported as a build exception and the result stays false.
                BuildItem[] compiledCodeWorksheets = buildContext.InputParameters["CompiledCodeWorksheets"] as BuildItem[];

                if (compiledCodeWorksheets != null)
                {
                    // A failing item does not stop the loop: its errors are only logged, so the
                    // remaining items are still read and analyzed.
                    foreach (BuildItem buildItem in compiledCodeWorksheets)
                    {
                        TransformBuildItem(buildItem, buildContext);
                    }

                    // Reflects the errors of all items together, so a single failing worksheet
                    // makes the whole task report failure.
                    transformToNetworkGraphSuccessfull = !this.errorFound;
                }
                else
                {
                    this.messageLog.Message(Properties.Resources.IDS_ERROR_BUILD_EXCEPTION, MessageSeverity.Error);
                }
            }

            return transformToNetworkGraphSuccessfull;
        }

        /// <summary>
        /// Prints an error message to the Application's message log.
        /// </summary>
        /// <param name="message">The message to be printed</param>
        /// <param name="node">The CompilerProjectNode the message refers to</param>
        private void ErrorMessage(string message, CompilerProjectNode node)
        {
            // With a node, its SourceLabel Uri is attached so the message points at the offending
            // source range. Without one, the message carries no location.
            if (node != null)
            {
                this.messageLog.Message(message, node.SourceLabel.Uri, MessageSeverity.Error);
            }
            else
            {
                this.messageLog.Message(message, MessageSeverity.Error);
            }

            // Every message logged through this method marks the whole task as failed.
            this.errorFound = true;
        }

        /// <summary>
        /// Analyzes a code worksheet: checks that each source line holds at most one statement,
        /// builds the identifier list from the statements, verifies the CRC of the source and
        /// compares the identifier list with the source before the worksheet is transformed
        /// into a network graph.
        /// </summary>
        /// <param name="buildItem">A BuildItem</param>
        /// <param name="buildContext">An IBuildContext</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void TransformBuildItem(BuildItem buildItem, IBuildContext buildContext)
        {
            // Receives the token sequence appended by the Analyze methods. At the end it must
            // equal sourceCode character for character.
            StringBuilder identifierList = new StringBuilder();
            // Stays empty when no source stream matches this item. In that case the final token
            // comparison can succeed only if the walk appended nothing.
            string sourceCode = string.Empty;
            // Stays empty when no source is read. ReplaceIdentifier then finds no line to inspect
            // and only appends tokens.
            string[] sourceLines = new string[0];
            string source;

            // Holds the compiled worksheet tree that is walked below. On success it is replaced by
            // the network graph.
            CodeWorksheet sourceCodeWorksheet = buildItem.Data as CodeWorksheet;
            CodeWorksheet targetCodeWorksheet = null;

            // These lookups run before the try block, so any exception they throw is not caught by
            // this method's handlers.
            string pouName = BuildUtilities.GetPOUName(buildItem);
            ProgramOrganizationUnit pou = this.compilerProject.ProgramOrganizationUnits[pouName];

            //Variables
            CompilerProjectNodeCollection<Variable> variables = BuildUtilities.GetVariables(pou);

            // A build item whose Data is not a CodeWorksheet is reported as missing a code
            // worksheet and is not read at all.
            if (sourceCodeWorksheet != null)
            {
                //Update build items status
                this.messageLog.Message("   " + buildItem.Name);

                // Get the CodeWorksheet's source
                if (buildContext.Items.ContainsKey("CodeWorksheet"))
                {
                    // The raw source arrives as a separate "CodeWorksheet" build item with the
                    // same Uri. Only the first match is read, because the break after reading ends
                    // this loop.
                    foreach (BuildItem bi in buildContext.Items["CodeWorksheet"])
                    {
                        if (bi.Uri == buildItem.Uri)
                        {
                            // The item's Data is cleared so the stream is no longer held by it,
                            // and the using block on the reader disposes the stream after reading.
                            // If Data is not a Stream, stream is null and the Position access
                            // throws outside the try block.
                            Stream stream = bi.Data as Stream;
                            bi.Data = null;
                            // Rewinds the stream so the whole text is read even if an earlier
                            // reader left its position at the end.
                            stream.Position = 0;
                            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
                            {
                                source = streamReader.ReadToEnd();
                                // The text is split only on CRLF. Source-label line numbers are
                                // 1-based indexes into this array, so label line n is
                                // sourceLines[n - 1].
                                sourceLines = source.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                for (int line = 0; line < sourceLines.Length; line++)
                                {
                                    string sourceLine = sourceLines[line];

                                    // More than two parts means more than one semicolon on the
                                    // line. "a := 1;" splits into 2 parts and passes; "a := 1; b
                                    // := 2;" splits into 3 and is rejected. The check runs on the
                                    // raw text, so semicolons inside comments count too.
                                    if (sourceLine.Split(';').Length > 2)
                                    {
                                        // The reported range covers the whole line, from column 1
                                        // to one past its last character.
                                        SourceLabel range = new SourceLabel(sourceCodeWorksheet.SourceLabel.WorksheetName, line + 1, 1, line + 1, sourceLine.Length + 1);
                                        this.messageLog.Message(Properties.Resources.IDS_ERROR_MULTIPLE_STATEMENTS_PER_LINE, range.Uri, MessageSeverity.Error);
                                        this.errorFound = true;
                                    }
                                }

                                // [\d\D] also matches line breaks, and the lazy *? makes each (*
                                // ... *) comment match separately, so code between two comments
                                // survives.
                                sourceCode = Regex.Replace(source, @"\(\*[\d\D]*?\*\)", string.Empty);
                                // Spaces, parentheses, semicolons, CR and LF are then deleted,
                                // gluing the tokens together. For example, "IF a > 1 THEN b := 2;
                                // END_IF;" becomes "IFa>1THENb:=2END_IF", which is exactly what
                                // the Analyze methods append for that statement. Tabs are not in
                                // the set and would remain in sourceCode.
                                sourceCode = Regex.Replace(sourceCode, "[ ();\\r\\n]", string.Empty);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // No source items exist at all, so the worksheet cannot be checked against its
                    // text.
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_EMPTY_CODEWORKSHEET_LIST, null);
                }
                try
                {
                    // Reset for each worksheet so that a depth left over from an earlier walk
                    // cannot trip the limit.
                    this.recursionDepth = 0;

                    //Analyze statements
                    this.AnalyzeStatements(sourceCodeWorksheet.Statements, variables, ref sourceLines, ref identifierList);

                    // An error from the line check or from the walk skips the CRC check and the
                    // transformation. Because errorFound is a field, errors from earlier
                    // worksheets in the same Execute call skip them too.
                    if (!this.errorFound)
                    {
                        IUtility utility = (IUtility)AFHost.GetService(typeof(IUtility));
                        if (utility != null)
                        {
                            // The CRC is taken over the lines after the walk, rejoined with CRLF
                            // and stripped of comments but keeping spaces and line breaks. Edits
                            // inside comments therefore leave the CRC unchanged, while layout
                            // changes elsewhere alter it.
                            source = string.Join("\r\n", sourceLines);
                            source = Regex.Replace(source, @"\(\*[\d\D]*?\*\)", string.Empty);
                            // Starts a fresh CRC before the text is fed in; ActualCrc32 is read
                            // afterwards.
                            utility.NewCrc32(0);
                            utility.CalculateCrc32FromUnicodeString(source);
                            // The expected CRC comes from the PRM node named by the POU and the
                            // build item.
                            PrmNode prmNode = new PrmNode(pouName, buildItem.Name);

                            // The transformation runs only if both the CRC and the token
                            // comparison below match. Each failing check logs its own error
                            // without a location.
                            if (utility.ActualCrc32 == prmNode.Crc)
                            {
                                // Any token the walk appended in a different spelling, order or
                                // case than the source, or did not append at all, makes this
                                // comparison fail.
                                if (sourceCode == identifierList.ToString())
                                {
                                    ICodeTransformationService codeTransformationService = (ICodeTransformationService)AFHost.GetService(typeof(ICodeTransformationService));

                                    if (codeTransformationService != null)
                                    {
                                        // Only worksheets that passed every check reach the
                                        // transformation service.
                                        targetCodeWorksheet = codeTransformationService.TransformToNetworkGraph(sourceCodeWorksheet);
                                        // The new worksheet is stamped with the local time of this
                                        // build.
                                        targetCodeWorksheet.TimeStamp = DateTime.Now;
                                        // The variables and the CRC of the transformed worksheet
                                        // travel with the build item in UserData. Data is then
                                        // replaced, so any later reader of this item gets the
                                        // network graph instead of the compiled worksheet.
                                        buildItem.UserData["Variables"] = variables;
                                        buildItem.UserData["CRC"] = BuildUtilities.GetWorksheetCrc(targetCodeWorksheet);
                                        buildItem.Data = targetCodeWorksheet;
                                    }
                                    else
                                    {
                                        // Without the transformation service, the item keeps its
                                        // compiled worksheet and the task fails.
                                        this.ErrorMessage(Properties.Resources.IDS_ERROR_SERVICE_NOT_AVAILABLE, null);
                                    }
                                }
                                else
                                {
                                    // The compact source and the identifier list differ, so the
                                    // tree and the text do not describe the same program.
                                    this.ErrorMessage(Properties.Resources.IDS_ERROR_IDENTIFIER_LISTS, null);
                                }
                            }
                            else
                            {
                                // The source text differs from what the stored CRC describes.
                                this.ErrorMessage(Properties.Resources.IDS_ERROR_CRC, null);
                            }
                        }
                        else
                        {
                            // Without the utility service no CRC can be computed, so the worksheet
                            // is rejected.
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_SERVICE_NOT_AVAILABLE, null);
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                    // The null guards of the Analyze methods, for example a node missing its
                    // expression, end up here as one message without a location.
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_NULL_ARGUMENT, null);
                }
                catch
                {
                    // Catch all type of exceptions because third party assembly might throw any type of exception and
                    // needs to be logged.
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_BUILD_EXCEPTION, null);
                }
            }
            else
            {
                // Data was not a CodeWorksheet; the item is left unchanged.
                this.ErrorMessage(Properties.Resources.IDS_ERROR_NO_CODEWORKSHEET, null);
            }
        }

        /// <summary>
        /// Analyzes the statements of a POU verifies if all variables are declared and updates the identifier list and
        /// the Datatype of each variable when it's changed due to the transformation.
        /// </summary>
        /// <param name="statements">A CompilerProjectNodeCollection of statements</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeStatements(
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Statement> statements,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            // The null guards throw ArgumentNullException, which TransformBuildItem turns into a
            // logged error.
            if (statements == null)
            {
                throw new ArgumentNullException("statements");
            }

            if (variables == null)
            {
                throw new ArgumentNullException("variables");
            }

            if (sourceLines == null)
            {
                throw new ArgumentNullException("sourceLines");
            }

            if (identifierList == null)
            {
                throw new ArgumentNullException("identifierList");
            }

            // At the limit the whole statement list is skipped, and the error is logged without a
            // location.
            if (this.recursionDepth < Constants.MaxRecursionDepth)
            {
                this.recursionDepth++;

                // An index loop is used because ExchangeStatement may replace the current element
                // of this very collection during the walk. The replacement keeps the count, so the
                // index stays valid.
                for (int i = 0; i < statements.Count; i++)
                {
                    Syritia.Compiler.Model.Statement statement = statements[i];

                    switch (statement.Kind)
                    {
                        // Nested worksheet nodes contribute no tokens.
                        case StatementKind.CodeWorksheet:
                            break;

                        case StatementKind.Assign:
                            // Each statement kind appends its own tokens; together they must
                            // reproduce the stripped source in order.
                            this.AnalyzeAssignStatement((Syritia.Compiler.Model.Statements.AssignStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        case StatementKind.Case:
                            this.AnalyzeCaseStatement((Syritia.Compiler.Model.Statements.CaseStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        // EXIT and RETURN have no operands, so only the keyword is appended.
                        case StatementKind.Exit:
                            identifierList.Append("EXIT");
                            break;

                        case StatementKind.Expression:
                            this.AnalyzeExpressionStatement((Syritia.Compiler.Model.Statements.ExpressionStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        case StatementKind.For:
                            this.AnalyzeForStatement((Syritia.Compiler.Model.Statements.ForStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        case StatementKind.FunctionBlockCall:
                            this.AnalyzeFunctionBlockCallStatement((Syritia.Compiler.Model.Statements.FunctionBlockCallStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        // Idle, labeled and null statements are rejected with their location and
                        // append no token.
                        case StatementKind.Idle:
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_STATEMENT, statement);
                            break;

                        case StatementKind.If:
                            this.AnalyzeIfStatement((Syritia.Compiler.Model.Statements.IfStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        case StatementKind.Labeled:
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_STATEMENT, statement);
                            break;

                        case StatementKind.Null:
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_STATEMENT, statement);
                            break;

                        case StatementKind.Repeat:
                            this.AnalyzeRepeatStatement((Syritia.Compiler.Model.Statements.RepeatStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        case StatementKind.Return:
                            identifierList.Append("RETURN");
                            break;

                        case StatementKind.While:
                            this.AnalyzeWhileStatement((Syritia.Compiler.Model.Statements.WhileStatement)statement, variables, ref sourceLines, ref identifierList);
                            break;

                        default:
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_STATEMENT, statement);
                            break;
                    }
                }

                // Decremented only on the path that incremented it, so the counter is back to its
                // entry value when this call returns.
                this.recursionDepth--;
            }
            else
            {
                // The limit error has no node to point at, so it is logged without a location.
                this.ErrorMessage(Properties.Resources.IDS_ERROR_MAX_RECURSION_DEPTH_REACHED, null);
            }
        }

        /// <summary>
        /// Analyzes an assign statement, appends the variable reference and the expression to the identifier list.
        /// </summary>
        /// <param name="statement">An AssignStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeAssignStatement(
            Syritia.Compiler.Model.Statements.AssignStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // Appends the target, then ":=", then the value, matching the source order; "x := y +
            // 1;" becomes "x:=y+1".
            this.AnalyzeVariableReference(statement.Variable, variables, ref sourceLines, ref identifierList);
            identifierList.Append(":=");
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
        }

        /// <summary>
        /// Analyzes a case statement, verifies the start and end values of the CaseElement and appends the CaseList,
        /// CaseElementsStatements, ElseStatements, DefaultStatements and the end keyword to the identifier list.
        /// </summary>
        /// <param name="statement">A CaseStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeCaseStatement(
            Syritia.Compiler.Model.Statements.CaseStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // "CASE sel OF" becomes "CASEselOF".
            identifierList.Append("CASE");
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
            identifierList.Append("OF");

            int lastEndLine;
            // Starts at the CASE line, so with no case elements the ELSE search begins on the line
            // after it.
            lastEndLine = statement.SourceLabel.StartLine;

            foreach (CaseElement caseElement in statement.CaseElements)
            {
                // Too many conditions are only logged; the element is still analyzed and its
                // tokens are still appended.
                if (caseElement.CaseList.Count > Constants.MaxConditionsPerCaseElement)
                {
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_TOO_MANY_CONDITIONS, caseElement);
                }

                foreach (CaseListElement caseList in caseElement.CaseList)
                {
                    if (caseList.Kind == Syritia.Compiler.Model.Statements.CaseListElementKind.ConstantValue)
                    {
                        ConstantValueCaseListElement constantValueList = (ConstantValueCaseListElement)caseList;
                        // Constant labels go through ReplaceIdentifier, so their text must appear
                        // verbatim on the label's start line.
                        ReplaceIdentifier(constantValueList.ConstantValue.Value, constantValueList.SourceLabel, ref sourceLines, ref identifierList);
                    }
                    else if (caseList.Kind == Syritia.Compiler.Model.Statements.CaseListElementKind.Range)
                    {
                        RangeCaseListElement rangeList = (RangeCaseListElement)caseList;

                        int startValue = 0;
                        int endValue = 0;
                        // Both bounds must parse as int; a non-numeric bound is logged as an
                        // invalid expression. "5..3" is reported as an invalid range, while "3..5"
                        // passes. In every case both bounds and ".." are still appended.
                        if (int.TryParse(rangeList.LowerBound.Value, out startValue))
                        {
                            if (int.TryParse(rangeList.UpperBound.Value, out endValue))
                            {
                                if (startValue > endValue)
                                {
                                    string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_RANGE, startValue, endValue);
                                    ErrorMessage(message, rangeList);
                                }
                            }
                            else
                            {
                                this.ErrorMessage(Properties.Resources.IDS_ERROR_INVALID_EXPRESSION, rangeList);
                            }
                        }
                        else
                        {
                            this.ErrorMessage(Properties.Resources.IDS_ERROR_INVALID_EXPRESSION, rangeList);
                        }

                        ReplaceIdentifier(rangeList.LowerBound.Value, rangeList.LowerBound.SourceLabel, ref sourceLines, ref identifierList);
                        identifierList.Append("..");
                        ReplaceIdentifier(rangeList.UpperBound.Value, rangeList.UpperBound.SourceLabel, ref sourceLines, ref identifierList);
                    }

                    // Compares by reference with the last list element to choose the separator:
                    // "1, 3..5:" yields "1,3..5:".
                    if (caseList == caseElement.CaseList[caseElement.CaseList.Count - 1])
                    {
                        identifierList.Append(":");
                    }
                    else
                    {
                        identifierList.Append(",");
                    }
                }

                // The element's statements follow its label in the token stream.
                this.AnalyzeStatements(caseElement.Statements, variables, ref sourceLines, ref identifierList);

                // After the loop this holds the end line of the last case element.
                lastEndLine = caseElement.SourceLabel.EndLine;
            }

            // The ELSE keyword has no node in the tree, so it is found by searching the text. The
            // search starts at 0-based index lastEndLine, which is the line after the last
            // element, and stops before index EndLine - 1, the END_CASE line. The match is a
            // case-sensitive substring test, and "ELSE" is appended at most once. The Length guard
            // skips indexes past the array.
            for (int i = lastEndLine; i < statement.SourceLabel.EndLine; i++)
            {
                if (sourceLines.Length > i && sourceLines[i].Contains("ELSE"))
                {
                    identifierList.Append("ELSE");
                    break;
                }
            }

            // The default statements follow the ELSE token.
            if (statement.DefaultStatements.Count > 0)
            {
                this.AnalyzeStatements(statement.DefaultStatements, variables, ref sourceLines, ref identifierList);
            }

            // The closing keyword is appended even when errors were logged above, so the token
            // order stays aligned with the source.
            identifierList.Append("END_CASE");
        }

        /// <summary>
        /// Analyzes a for statement, checks if the step expression is not null, appends the control variable,
        /// expressions, step expression and the for statements and the end keyword to the identifier list.
        /// </summary>
        /// <param name="statement">A ForStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeForStatement(
            ForStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            identifierList.Append("FOR");
            // The control variable goes through ReplaceIdentifier directly instead of
            // AnalyzeVariableReference, so it is not looked up among the declared variables and
            // gets no datatype.
            ReplaceIdentifier(statement.ControlVariable.Name, statement.ControlVariable.SourceLabel, ref sourceLines, ref identifierList);
            identifierList.Append(":=");
            this.AnalyzeExpression(statement.StartExpression, variables, ref sourceLines, ref identifierList);
            identifierList.Append("TO");
            this.AnalyzeExpression(statement.EndExpression, variables, ref sourceLines, ref identifierList);

            // BY is mandatory here. Without it an error is logged, but the body is still walked.
            // "FOR i := 1 TO 10 BY 1 DO" becomes "FORi:=1TO10BY1DO".
            if (statement.StepExpression != null)
            {
                identifierList.Append("BY");
                this.AnalyzeExpression(statement.StepExpression, variables, ref sourceLines, ref identifierList);
            }
            else
            {
                this.ErrorMessage(Properties.Resources.IDS_ERROR_MISSING_STEP_SIZE, statement);
            }

            identifierList.Append("DO");
            this.AnalyzeStatements(statement.Statements, variables, ref sourceLines, ref identifierList);
            identifierList.Append("END_FOR");
        }

        /// <summary>
        /// Analyzes a function block call statement, verifies that the POU data type is valid,
        /// appends the parameters and the parameters identifiers setting them with their corresponding values.
        /// </summary>
        /// <param name="statement">A FunctionBlockCallStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeFunctionBlockCallStatement(
            FunctionBlockCallStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // An unknown type name is logged with the statement's location, but the call's tokens
            // are still appended.
            if (!this.IsValidPou(statement.TypeName))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_FUNCTION_BLOCK_TYPE, statement.TypeName);
                this.ErrorMessage(message, statement);
            }

            // The instance name comes first. No parentheses are appended, because the stripped
            // source has none.
            ReplaceIdentifier(statement.Name, statement.SourceLabel, ref sourceLines, ref identifierList);

            for (int i = 0; i < statement.Parameters.Count; i++)
            {
                Syritia.Compiler.Model.Statements.Parameter parameter = statement.Parameters[i];

                ReplaceIdentifier(parameter.Name, parameter.SourceLabel, ref sourceLines, ref identifierList);

                // An input appends name ":=" expression; an output appends name "=>" variable, and
                // the variable goes through ReplaceIdentifier without a declaration lookup. "fb(IN
                // := a, Q => b);" becomes "fbIN:=a,Q=>b".
                if (parameter.Kind == ParameterKind.Input)
                {
                    InputParameter inputParameter = (InputParameter)parameter;
                    identifierList.Append(":=");
                    this.AnalyzeExpression(inputParameter.Expression, variables, ref sourceLines, ref identifierList);
                }
                else if (parameter.Kind == ParameterKind.Output)
                {
                    OutputParameter outputParameter = (OutputParameter)parameter;
                    identifierList.Append("=>");
                    ReplaceIdentifier(outputParameter.Variable.Name, outputParameter.Variable.SourceLabel, ref sourceLines, ref identifierList);
                }
                else
                {
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_INVALID_PARAMETER, parameter);
                }

                // Commas go between parameters and never after the last one, matching the stripped
                // source.
                if (i < statement.Parameters.Count - 1)
                {
                    identifierList.Append(",");
                }
            }
        }

        /// <summary>
        /// Analyze an if statement, appends it's expression, it's stsatements and the elsif statements,
        /// expressions and statements to the identifier list.
        /// </summary>
        /// <param name="statement">An IfStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeIfStatement(
            Syritia.Compiler.Model.Statements.IfStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // "IF a THEN" becomes "IFaTHEN", followed by the tokens of the THEN branch.
            identifierList.Append("IF");
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
            identifierList.Append("THEN");
            this.AnalyzeStatements(statement.Statements, variables, ref sourceLines, ref identifierList);

            int lastEndLine;
            // Starts at the IF line, so an empty THEN branch begins the ELSE search on the line
            // after IF.
            lastEndLine = statement.SourceLabel.StartLine;

            if (statement.Statements.Count > 0)
            {
                // Otherwise the search starts after the last THEN statement's end line. Each ELSIF
                // below moves it past that branch.
                lastEndLine = statement.Statements[statement.Statements.Count - 1].SourceLabel.EndLine;
            }

            foreach (ElsifStatement ifelseStatement in statement.ElsifStatements)
            {
                // Each ELSIF appends its keyword, condition, THEN and branch statements in source
                // order.
                identifierList.Append("ELSIF");
                this.AnalyzeExpression(ifelseStatement.Expression, variables, ref sourceLines, ref identifierList);
                identifierList.Append("THEN");
                this.AnalyzeStatements(ifelseStatement.Statements, variables, ref sourceLines, ref identifierList);

                lastEndLine = ifelseStatement.SourceLabel.EndLine;
            }

            // The same textual ELSE search as in AnalyzeCaseStatement; it stops before the END_IF
            // line. An ELSIF line does not match, because "ELSIF" does not contain the substring
            // "ELSE".
            for (int i = lastEndLine; i < statement.SourceLabel.EndLine; i++)
            {
                if (sourceLines.Length > i && sourceLines[i].Contains("ELSE"))
                {
                    identifierList.Append("ELSE");
                    break;
                }
            }

            // The ELSE branch's statements follow the ELSE token.
            if (statement.ElseStatements.Count > 0)
            {
                this.AnalyzeStatements(statement.ElseStatements, variables, ref sourceLines, ref identifierList);
            }

            identifierList.Append("END_IF");
        }

        /// <summary>
        /// Analyzes a repeat statement, appends the expression, the statements and the end keyword.
        /// </summary>
        /// <param name="statement">A RepeatStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeRepeatStatement(
            RepeatStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // The body comes before the UNTIL condition, matching the source order.
            identifierList.Append("REPEAT");
            this.AnalyzeStatements(statement.Statements, variables, ref sourceLines, ref identifierList);
            identifierList.Append("UNTIL");
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
            identifierList.Append("END_REPEAT");
        }

        /// <summary>
        /// Analyzes a while statement, appends its statements, expressions and the end keyword.
        /// </summary>
        /// <param name="statement">A WhileStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeWhileStatement(
            Syritia.Compiler.Model.Statements.WhileStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // "WHILE c DO" becomes "WHILEcDO", followed by the body's tokens and the closing
            // keyword.
            identifierList.Append("WHILE");
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
            identifierList.Append("DO");
            this.AnalyzeStatements(statement.Statements, variables, ref sourceLines, ref identifierList);
            identifierList.Append("END_WHILE");
        }

        /// <summary>
        /// Analyzes an expression statement, appends the expression to the identifier list.
        /// </summary>
        /// <param name="statement">An ExpressionStatement</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeExpressionStatement(
            ExpressionStatement statement,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            // A method call written as a whole statement arrives here. AnalyzeMethodCallExpression
            // may then replace this statement in its parent's list with a function block call.
            this.AnalyzeExpression(statement.Expression, variables, ref sourceLines, ref identifierList);
        }

        /// <summary>
        /// Analyzes an expression and appends it or it's parameters to the identifier list
        /// </summary>
        /// <param name="expression">An Expression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeExpression(
            Syritia.Compiler.Model.Statements.Expression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // Shares the depth counter with AnalyzeStatements; at the limit the expression is
            // skipped, and the error is logged at the expression's location.
            if (this.recursionDepth < Constants.MaxRecursionDepth)
            {
                this.recursionDepth++;

                // Unknown and unlisted kinds are logged and append no token.
                switch (expression.Kind)
                {
                    case ExpressionKind.BinaryExpression:
                        this.AnalyzeBinaryExpression((BinaryExpression)expression, variables, ref sourceLines, ref identifierList);
                        break;
                    case ExpressionKind.ConstantValueExpression:
                        // Static because constants need no variable lookup.
                        AnalyzeConstantValueExpression((ConstantValueExpression)expression, ref sourceLines, ref identifierList);
                        break;
                    case ExpressionKind.FunctionCall:
                        this.AnalyzeFunctionCallExpression((FunctionCallExpression)expression, variables, ref sourceLines, ref identifierList);
                        break;
                    case ExpressionKind.MethodCall:
                        this.AnalyzeMethodCallExpression((MethodCallExpression)expression, variables, ref sourceLines, ref identifierList);
                        break;
                    case ExpressionKind.Unknown:
                        this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_EXPRESSION, expression);
                        break;
                    case ExpressionKind.UnaryExpression:
                        this.AnalyzeUnaryExpression((UnaryExpression)expression, variables, ref sourceLines, ref identifierList);
                        break;
                    case ExpressionKind.VariableExpression:
                        this.AnalyzeVariableExpression((VariableExpression)expression, variables, ref sourceLines, ref identifierList);
                        break;
                    default:
                        this.ErrorMessage(Properties.Resources.IDS_ERROR_UNKNOWN_EXPRESSION, expression);
                        break;
                }

                this.recursionDepth--;
            }
            else
            {
                this.ErrorMessage(Properties.Resources.IDS_ERROR_MAX_RECURSION_DEPTH_REACHED, expression);
            }
        }

        /// <summary>
        /// Analyzes a binary expression, appends the right and left expressions and the operator to the identifier list.
        /// </summary>
        /// <param name="expression">A BinaryExpression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeBinaryExpression(
            BinaryExpression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // Operands are walked in order: left, operator, right, so "a + 1" becomes "a+1". The
            // datatype is set last because it reads the datatypes that both operand walks have
            // just stored.
            this.AnalyzeExpression(expression.LeftExpression, variables, ref sourceLines, ref identifierList);

            switch (expression.OperatorType)
            {
                case OperatorType.Add:
                    identifierList.Append("+");
                    break;
                case OperatorType.Subtraction:
                    identifierList.Append("-");
                    break;
                case OperatorType.Multiplication:
                    identifierList.Append("*");
                    break;
                case OperatorType.Division:
                    identifierList.Append("/");
                    break;
                case OperatorType.Modulo:
                    // Modulo is appended as the keyword MOD, as it is written in the source.
                    identifierList.Append("MOD");
                    break;
                case OperatorType.Less:
                    identifierList.Append("<");
                    break;
                case OperatorType.Greater:
                    identifierList.Append(">");
                    break;
                case OperatorType.LessEqual:
                    identifierList.Append("<=");
                    break;
                case OperatorType.GreaterEqual:
                    identifierList.Append(">=");
                    break;
                case OperatorType.Equal:
                    identifierList.Append("=");
                    break;
                case OperatorType.NotEqual:
                    identifierList.Append("<>");
                    break;
                case OperatorType.And:
                    // The AND operator type has two source spellings, the keyword and "&", so the
                    // text after the left operand is collected to see which one was written.
                    // Collection starts at 0-based index EndLine - 1, the left operand's last
                    // line, from character index EndColumn onward. Whole following lines up to
                    // this expression's end line are then added without separators.
                    string source = "";
                    for (int i = expression.LeftExpression.SourceLabel.EndLine - 1; i < expression.SourceLabel.EndLine; i++)
                    {
                        if (i == expression.LeftExpression.SourceLabel.EndLine - 1)
                        {
                            if (sourceLines[i].Length > expression.LeftExpression.SourceLabel.EndColumn)
                            {
                                source += sourceLines[i].Substring(expression.LeftExpression.SourceLabel.EndColumn);
                            }
                        }
                        else
                        {
                            source += sourceLines[i];
                        }
                    }

                    // A single closing parenthesis of a bracketed left operand and the spaces
                    // after the left operand are skipped before the text is tested for "AND".
                    // Anything else is recorded as "&".
                    if (source.StartsWith(")", StringComparison.OrdinalIgnoreCase))
                    {
                        source = source.Remove(0, 1).TrimStart(new char[] { ' ' });
                    }
                    else
                    {
                        source = source.TrimStart(new char[] { ' ' });
                    }

                    // The test ignores case. Remaining text " AND b" appends AND, or AND_S when
                    // IsSafeOperation is set; "& b" appends "&" whether IsSafeOperation is set or
                    // not.
                    if (source.StartsWith("AND", StringComparison.OrdinalIgnoreCase))
                    {
                        if (expression.IsSafeOperation)
                        {
                            identifierList.Append("AND_S");
                        }
                        else
                        {
                            identifierList.Append("AND");
                        }
                    }
                    else
                    {
                        identifierList.Append("&");
                    }

                    break;
                case OperatorType.Or:
                    // With IsSafeOperation the token gets the _S suffix, so the source must spell
                    // OR_S or XOR_S for the token comparison to match.
                    if (expression.IsSafeOperation)
                    {
                        identifierList.Append("OR_S");
                    }
                    else
                    {
                        identifierList.Append("OR");
                    }

                    break;
                case OperatorType.Xor:
                    if (expression.IsSafeOperation)
                    {
                        identifierList.Append("XOR_S");
                    }
                    else
                    {
                        identifierList.Append("XOR");
                    }

                    break;
                // Other operator types append no operator token.
                default:
                    break;
            }

            this.AnalyzeExpression(expression.RightExpression, variables, ref sourceLines, ref identifierList);
            SetExpressionDatatype(expression);
        }

        /// <summary>
        /// Updates the datatype of a constant value expression and appends it to the identifier list
        /// </summary>
        /// <param name="expression">A ConsatntValueExpression</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private static void AnalyzeConstantValueExpression(ConstantValueExpression expression, ref string[] sourceLines, ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // A typed literal takes everything before the last '#' as its datatype, so "INT#5"
            // gets "INT". The type is stored on the expression as well, because
            // SetExpressionDatatype reads it from there.
            if (expression.ConstantValue.Value.Contains("#"))
            {
                expression.ConstantValue.UserData["Syritia.Compiler.Datatype"] = expression.ConstantValue.Value.Substring(0, expression.ConstantValue.Value.LastIndexOf('#'));
                expression.UserData["Syritia.Compiler.Datatype"] = expression.ConstantValue.UserData["Syritia.Compiler.Datatype"];
            }
            else if (string.Compare(expression.ConstantValue.Value, "SAFETRUE", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(expression.ConstantValue.Value, "SAFEFALSE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // SAFETRUE and SAFEFALSE are compared ignoring case and typed SAFEBOOL, so a
                // binary expression over them can reach the SAFE result types.
                expression.ConstantValue.UserData["Syritia.Compiler.Datatype"] = "SAFEBOOL";
                expression.UserData["Syritia.Compiler.Datatype"] = "SAFEBOOL";
            }
            else if (string.Compare(expression.ConstantValue.Value, "TRUE", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(expression.ConstantValue.Value, "FALSE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // TRUE and FALSE, in any case, are typed BOOL.
                expression.ConstantValue.UserData["Syritia.Compiler.Datatype"] = "BOOL";
                expression.UserData["Syritia.Compiler.Datatype"] = "BOOL";
            }
            else
            {
                short shortValue;
                // Plain integers from -32768 to 32767 get INT. Values such as "40000" or "1.5" get
                // no datatype, and SetExpressionDatatype then finds null for that operand and
                // keeps the non-SAFE result type.
                if (short.TryParse(expression.ConstantValue.Value, out shortValue))
                {
                    expression.ConstantValue.UserData["Syritia.Compiler.Datatype"] = "INT";
                    expression.UserData["Syritia.Compiler.Datatype"] = "INT";
                }
            }

            // The constant's text is appended after it is classified and must appear verbatim on
            // its start line.
            ReplaceIdentifier(expression.ConstantValue.Value, expression.ConstantValue.SourceLabel, ref sourceLines, ref identifierList);
        }

        /// <summary>
        /// Analyzes a method call expression, checks if it associated with a function block or a function and appends it
        /// to the identifier list.
        /// </summary>
        /// <param name="expression">A MethodCallExpression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeMethodCallExpression(
            MethodCallExpression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // The name is resolved first as a POU name, which gives a function call. Otherwise it
            // is resolved as a variable whose type is a function block, which gives an instance
            // call.
            ProgramOrganizationUnit pou = null;

            if (this.pouList.ContainsKey(expression.Name))
            {
                pou = this.pouList[expression.Name];

                if (pou != null)
                {
                    // A new FunctionCallExpression takes over the parameters. Clearing the old
                    // list leaves each parameter held only by the new node. ExchangeNode then puts
                    // the new node where the method call was in the tree.
                    if (pou.Kind == PouKind.Function)
                    {
                        List<Syritia.Compiler.Model.Statements.Parameter> parameters = new List<Syritia.Compiler.Model.Statements.Parameter>(expression.Parameters);
                        expression.Parameters.Clear();
                        FunctionCallExpression functionCall = new FunctionCallExpression(expression.Name, parameters);
                        functionCall.SourceLabel = expression.SourceLabel;
                        ExchangeNode(expression, functionCall);

                        //Get function type
                        if (pou.VariableWorksheets.Count > 0)
                        {
                            // The call's datatype is taken from the first Output variable of the
                            // POU's first variable worksheet; without one, no datatype is set.
                            foreach (Variable variableWorksheetVariable in pou.VariableWorksheets[0].Variables)
                            {
                                if (variableWorksheetVariable.Kind == VariableKind.Output)
                                {
                                    functionCall.UserData["Syritia.Compiler.Datatype"] = variableWorksheetVariable.DataType;
                                    break;
                                }
                            }
                        }

                        // From here on the call is analyzed like a direct function call, appending
                        // its name and parameters.
                        this.AnalyzeFunctionCallExpression(functionCall, variables, ref sourceLines, ref identifierList);
                    }
                    else if (expression.Parent is ExpressionStatement)
                    {
                        // A POU other than a function, named directly, is reported as an invalid
                        // function block type when it stands alone and as an invalid function type
                        // inside an expression. A key mapped to null logs nothing and appends
                        // nothing.
                        string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_FUNCTION_BLOCK_TYPE, pou.Name);
                        this.ErrorMessage(message, expression);
                    }
                    else
                    {
                        string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_FUNCTION_TYPE, pou.Name);
                        this.ErrorMessage(message, expression);
                    }
                }
            }
            else
            {
                // The name is not a POU, so it is looked up among this POU's declared variables.
                Variable variable = variables[expression.Name];
                if (variable != null)
                {
                    // The IDictionary indexer throws KeyNotFoundException when DataType is not a
                    // POU name, for example for a variable of an elementary type called like a
                    // method. TransformBuildItem's catch-all logs that as a build exception.
                    pou = this.pouList[variable.DataType];
                    if (pou != null)
                    {
                        if (pou.Kind == PouKind.FunctionBlock)
                        {
                            // Instance calls are accepted only as whole statements. They become a
                            // FunctionBlockCallStatement whose TypeName is the POU's name; it is
                            // swapped into the parent's statement list and analyzed.
                            if (expression.Parent is ExpressionStatement)
                            {
                                List<Syritia.Compiler.Model.Statements.Parameter> parameters = new List<Syritia.Compiler.Model.Statements.Parameter>(expression.Parameters);
                                expression.Parameters.Clear();
                                FunctionBlockCallStatement functionBlockCall = new FunctionBlockCallStatement(expression.Name, parameters);
                                functionBlockCall.SourceLabel = expression.SourceLabel;
                                functionBlockCall.TypeName = pou.Name;
                                ExchangeNode(expression, functionBlockCall);

                                this.AnalyzeFunctionBlockCallStatement(functionBlockCall, variables, ref sourceLines, ref identifierList);
                            }
                            else
                            {
                                // A function block instance called inside an expression is
                                // rejected and appends no token.
                                this.ErrorMessage(Properties.Resources.IDS_ERROR_INVALID_FUNCTION_BLOCK_CALL, expression);
                            }
                        }
                        else
                        {
                            // The variable's type names a POU that is not a function block.
                            string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_FUNCTION_BLOCK_TYPE, pou.Name);
                            this.ErrorMessage(message, expression);
                        }
                    }
                }
                else
                {
                    // The name is neither a POU nor a declared variable; nothing is appended.
                    string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_VARIABLE_NOT_FOUND, expression.Name);
                    this.ErrorMessage(message, expression);
                }
            }
        }

        /// <summary>
        /// Analyzes a function call expression, checks if it's a valid POU and appends it to the identifier list.
        /// </summary>
        /// <param name="expression">A FunctionCallExpression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeFunctionCallExpression(
            FunctionCallExpression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // An unknown function name is logged with its location, but the call's tokens are
            // still appended.
            if (!this.IsValidPou(expression.Name))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_INVALID_FUNCTION_TYPE, expression.Name);
                this.ErrorMessage(message, expression);
            }

            // Parentheses are not appended, because the stripped source has none.
            ReplaceIdentifier(expression.Name, expression.SourceLabel, ref sourceLines, ref identifierList);

            for (int i = 0; i < expression.Parameters.Count; i++)
            {
                Syritia.Compiler.Model.Statements.Parameter parameter = expression.Parameters[i];

                // Each parameter appends its name and then its expression, with no ":=" token
                // between them. If the name is empty, ReplaceIdentifier leaves both the line and
                // the list unchanged, so only the expression's tokens appear.
                ReplaceIdentifier(parameter.Name, parameter.SourceLabel, ref sourceLines, ref identifierList);

                if (parameter.Kind == ParameterKind.Expression)
                {
                    ExpressionParameter expressionParameter = (ExpressionParameter)parameter;
                    this.AnalyzeExpression(expressionParameter.Expression, variables, ref sourceLines, ref identifierList);
                }
                else
                {
                    // Only expression parameters are accepted here; any other kind is logged and
                    // contributes only its name.
                    this.ErrorMessage(Properties.Resources.IDS_ERROR_INVALID_PARAMETER, parameter);
                }

                if (i < expression.Parameters.Count - 1)
                {
                    // Commas go between parameters only.
                    identifierList.Append(",");
                }
            }
        }

        /// <summary>
        /// Analyzes an unary expression and appends it constant value and expressions to the identifier list.
        /// </summary>
        /// <param name="expression">An UnaryExpression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeUnaryExpression(
            UnaryExpression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            switch (expression.OperatorType)
            {
                case OperatorType.Subtraction:
                    // The minus goes through ReplaceIdentifier, so a "-" must appear on the
                    // label's start line at or after its start column.
                    ReplaceIdentifier("-", expression.SourceLabel, ref sourceLines, ref identifierList);
                    break;
                case OperatorType.Not:
                    if (expression.IsSafeOperation)
                    {
                        ReplaceIdentifier("NOT_S", expression.SourceLabel, ref sourceLines, ref identifierList);
                        // NOT sets its result datatype directly, from IsSafeOperation alone,
                        // without reading the operand's type.
                        expression.UserData["Syritia.Compiler.Datatype"] = "SAFEBOOL";
                    }
                    else
                    {
                        ReplaceIdentifier("NOT", expression.SourceLabel, ref sourceLines, ref identifierList);
                        expression.UserData["Syritia.Compiler.Datatype"] = "BOOL";
                    }

                    break;
                // Other unary operators append no operator token.
                default:
                    break;
            }

            // The operand follows its operator: "NOT a" becomes "NOTa".
            this.AnalyzeExpression(expression.Expression, variables, ref sourceLines, ref identifierList);
        }

        /// <summary>
        /// Analyzes a variable expression and appends the variable to the identifier list.
        /// </summary>
        /// <param name="expression">A VariableExpression</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeVariableExpression(
            VariableExpression expression,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            this.AnalyzeVariableReference(expression.Variable, variables, ref sourceLines, ref identifierList);
        }

        /// <summary>
        /// Analyzes a variable reference of kind name, verifies that it's a valid variable and appends it to the identifier list.
        /// If the variable reference is of kind structured, it verifies that it's a valid structured variable and appends it to
        /// the identifier list.
        /// </summary>
        /// <param name="variableReference">A VariableReference</param>
        /// <param name="variables">A CompilerProjectNodeCollection of variables</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private void AnalyzeVariableReference(
            VariableReference variableReference,
            CompilerProjectNodeCollection<Syritia.Compiler.Model.Variable> variables,
            ref string[] sourceLines,
            ref StringBuilder identifierList)
        {
            if (variableReference == null)
            {
                throw new ArgumentNullException("variableReference");
            }

            // Only name and structured references are handled. References of any other kind append
            // nothing and log nothing, so their text stays in sourceCode without a matching token.
            if (variableReference.Kind == VariableReferenceKind.Name)
            {
                // A null result means the name is not declared; the error is logged, but the name
                // is still appended.
                Variable variable = variables[variableReference.Name];

                if (variable != null)
                {
                    variableReference.UserData["Syritia.Compiler.Datatype"] = variable.DataType;

                    // The test is for the exact type, not a subclass. SetExpressionDatatype reads
                    // types from the parent expression, so this copy is what binary expressions
                    // see. Assignment targets have a different parent type and keep the type only
                    // on the reference.
                    if (variableReference.Parent.GetType() == typeof(VariableExpression))
                    {
                        variableReference.Parent.UserData["Syritia.Compiler.Datatype"] = variable.DataType;
                    }
                }
                else
                {
                    string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_UNKNOWN_VARIABLE, variableReference.Name);
                    this.ErrorMessage(message, variableReference);
                }

                ReplaceIdentifier(variableReference.Name, variableReference.SourceLabel, ref sourceLines, ref identifierList);
            }
            else if (variableReference.Kind == VariableReferenceKind.Structured)
            {
                StructuredVariableReference structuredVariableReference = (StructuredVariableReference)variableReference;
                // For "inst.field", the instance is looked up first, and its type is then resolved
                // in pouList. As in AnalyzeMethodCallExpression, a DataType that is not a POU name
                // makes that indexer throw.
                Variable instanceVariable = variables[structuredVariableReference.Instance.Name];

                if (instanceVariable != null)
                {
                    ProgramOrganizationUnit pou = this.pouList[instanceVariable.DataType];
                    if (pou != null)
                    {
                        foreach (VariableWorksheet variableWorksheet in pou.VariableWorksheets)
                        {
                            // All variable worksheets of the type are searched. The break ends
                            // only the inner loop, so a later worksheet declaring the same field
                            // name overwrites the datatype. An unknown instance or field logs
                            // nothing.
                            foreach (Variable variable in variableWorksheet.Variables)
                            {
                                if (variable.Name == structuredVariableReference.FieldName)
                                {
                                    structuredVariableReference.UserData["Syritia.Compiler.Datatype"] = variable.DataType;

                                    if (variableReference.Parent.GetType() == typeof(VariableExpression))
                                    {
                                        structuredVariableReference.Parent.UserData["Syritia.Compiler.Datatype"] = variable.DataType;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }

                // Appended as "inst.field"; the dot is not among the characters stripped from
                // sourceCode.
                string variableName = structuredVariableReference.Instance.Name + "." + structuredVariableReference.FieldName;

                ReplaceIdentifier(variableName, structuredVariableReference.SourceLabel, ref sourceLines, ref identifierList);
            }
        }

        /// <summary>
        /// Replaces an identifier and changes the source lines that will be passed to the identifier list
        /// </summary>
        /// <param name="identifier">A string containing an identifier</param>
        /// <param name="sourceLabel">A SourceLabel</param>
        /// <param name="sourceLines">An array of source lines</param>
        /// <param name="identifierList">A StringBuilder containing the identifier list</param>
        private static void ReplaceIdentifier(string identifier, SourceLabel sourceLabel, ref string[] sourceLines, ref StringBuilder identifierList)
        {
            if (identifier == null)
            {
                throw new ArgumentNullException("identifier");
            }

            if (sourceLines == null)
            {
                throw new ArgumentNullException("sourceLines");
            }

            if (identifierList == null)
            {
                throw new ArgumentNullException("identifierList");
            }

            // The line is inspected only when the label's start line exists in sourceLines. With
            // an empty array every identifier is simply appended.
            if (sourceLines.Length >= sourceLabel.StartLine)
            {
                string sourceLine = sourceLines[sourceLabel.StartLine - 1];
                // The part before StartColumn, which is 1-based, is kept as it is.
                StringBuilder source = new StringBuilder(sourceLine.Substring(0, sourceLabel.StartColumn - 1));

                int i = sourceLabel.StartColumn - 1;

                if (!string.IsNullOrEmpty(identifier))
                {
                    // Scans from the start column for the first ordinal, case-sensitive occurrence
                    // of the identifier, copying the skipped characters. For the line "x := a +
                    // b;" with identifier "b" and a start column at "a", "a + " is copied, then
                    // "b", then ";". Whenever the identifier is found, the rebuilt line is
                    // identical to the original.
                    while (i < sourceLine.Length && sourceLine.Substring(i).StartsWith(identifier, StringComparison.Ordinal) == false)
                    {
                        source.Append(sourceLine[i]);
                        i++;
                    }

                    source.Append(identifier);
                    // If the identifier does not occur before the end of the line, i equals the
                    // line length and this Substring throws ArgumentOutOfRangeException, which
                    // TransformBuildItem reports as a build exception. Each identifier must
                    // therefore appear with exact spelling and case on its start line, at or after
                    // its start column.
                    source.Append(sourceLine.Substring(i + identifier.Length));
                }
                else
                {
                    // An empty identifier leaves the line unchanged.
                    source.Append(sourceLine.Substring(i));
                }

                // The rebuilt line is written back into the array shared through the ref
                // parameter.
                sourceLines[sourceLabel.StartLine - 1] = source.ToString();
            }

            // Appended in every case, even when the start line is not in sourceLines.
            identifierList.Append(identifier);
        }

        /// <summary>
        /// Sets the datatype of a binary expression based on the datatypes of its left and right expression.
        /// </summary>
        /// <param name="expression">A BinaryExpression</param>
        private static void SetExpressionDatatype(BinaryExpression expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // The operand types come from AnalyzeConstantValueExpression,
            // AnalyzeVariableReference, AnalyzeUnaryExpression or a nested call to this method.
            // The as cast gives null for a missing or non-string value.
            string leftExpressionType = expression.LeftExpression.GetUserDataValue("Syritia.Compiler.Datatype") as string;
            string rightExpressionType = expression.RightExpression.GetUserDataValue("Syritia.Compiler.Datatype") as string;

            switch (expression.OperatorType)
            {
                case OperatorType.And:
                case OperatorType.Or:
                case OperatorType.Xor:
                    // The SAFE variant needs "SAFE" in both operand types. SAFEBOOL AND SAFEBOOL
                    // gives ANY_SAFEBIT; SAFEBOOL AND BOOL, or any missing type, gives ANY_BIT.
                    // "ANY_SAFEBIT" itself contains "SAFE", so (a AND b) AND c over three SAFEBOOL
                    // operands still gives ANY_SAFEBIT.
                    expression.UserData["Syritia.Compiler.Datatype"] = "ANY_BIT";
                    if (leftExpressionType != null && rightExpressionType != null)
                    {
                        if (leftExpressionType.Contains("SAFE") && rightExpressionType.Contains("SAFE"))
                        {
                            expression.UserData["Syritia.Compiler.Datatype"] = "ANY_SAFEBIT";
                        }
                    }

                    break;

                case OperatorType.Add:
                case OperatorType.Subtraction:
                case OperatorType.Multiplication:
                case OperatorType.Division:
                case OperatorType.Modulo:
                    // The same rule applies to arithmetic: two operands with "SAFE" in their types
                    // give ANY_SAFENUM, while an operand typed INT, such as the constant 1, keeps
                    // the result at ANY_NUM.
                    expression.UserData["Syritia.Compiler.Datatype"] = "ANY_NUM";
                    if (leftExpressionType != null && rightExpressionType != null)
                    {
                        if (leftExpressionType.Contains("SAFE") && rightExpressionType.Contains("SAFE"))
                        {
                            expression.UserData["Syritia.Compiler.Datatype"] = "ANY_SAFENUM";
                        }
                    }

                    break;
                case OperatorType.Less:
                case OperatorType.Greater:
                case OperatorType.LessEqual:
                case OperatorType.GreaterEqual:
                case OperatorType.Equal:
                case OperatorType.NotEqual:
                    // Comparisons give BOOL, or SAFEBOOL when both operand types contain "SAFE".
                    expression.UserData["Syritia.Compiler.Datatype"] = "BOOL";
                    if (leftExpressionType != null && rightExpressionType != null)
                    {
                        if (leftExpressionType.Contains("SAFE") && rightExpressionType.Contains("SAFE"))
                        {
                            expression.UserData["Syritia.Compiler.Datatype"] = "SAFEBOOL";
                        }
                    }

                    break;
                // Other operators leave the expression without a datatype.
                default:
                    break;
            }
        }

        /// <summary>
        /// Exchanges a node in the network graph with a new node.
        /// </summary>
        /// <param name="originalNode">The CompilerProjectNode that will be replaced</param>
        /// <param name="newNode">The CompilerProjectNode that will be set as the replacement</param>
        private static void ExchangeNode(CompilerProjectNode originalNode, CompilerProjectNode newNode)
        {
            if (originalNode == null)
            {
                throw new ArgumentNullException("originalNode");
            }

            if (newNode == null)
            {
                throw new ArgumentNullException("newNode");
            }

            // A node without a parent is not replaced anywhere.
            if (originalNode.Parent != null)
            {
                Type parentType = originalNode.Parent.GetType();

                // For an expression replacement, the original is normally itself an expression and
                // is replaced within its parent. If it is not an expression, its parent is treated
                // as the expression to replace, within the grandparent.
                if (newNode is Expression)
                {
                    CompilerProjectNode parentNode = originalNode.Parent;

                    Expression originalExpression = originalNode as Expression;
                    if ((originalExpression == null) && (originalNode.Parent != null) && (originalNode.Parent.Parent != null))
                    {
                        originalExpression = originalNode.Parent as Expression;
                        parentNode = originalNode.Parent.Parent;
                        parentType = originalNode.Parent.Parent.GetType();
                    }

                    if (originalExpression != null)
                    {
                        ExchangeExpression(parentType, parentNode, originalExpression, (Expression)newNode);
                    }
                }
                else if (newNode is Statement)
                {
                    // A method call written as a whole statement sits inside an
                    // ExpressionStatement, so that statement is replaced within the grandparent's
                    // statement list. Otherwise the original node is replaced in its parent's list
                    // only if it is itself a Statement.
                    CompilerProjectNode parentNode = originalNode;
                    CompilerProjectNode statementNode = originalNode.Parent;

                    if (parentType == typeof(ExpressionStatement) && originalNode.Parent.Parent != null)
                    {
                        parentType = originalNode.Parent.Parent.GetType();
                        parentNode = originalNode.Parent;
                        statementNode = originalNode.Parent.Parent;
                    }

                    Statement originalStatement = parentNode as Statement;

                    if (originalStatement != null)
                    {
                        ExchangeStatement(parentType, statementNode, originalStatement, (Statement)newNode);
                    }
                }
            }
        }

        /// <summary>
        /// Exchanges an expression in the network graph with a new expression
        /// </summary>
        /// <param name="parentType">The Type of the expression's parent</param>
        /// <param name="parentNode">Expression's parent</param>
        /// <param name="originalExpression">The Expression that will be replaced</param>
        /// <param name="newExpression">The Expression that will be set as the replacement</param>
        private static void ExchangeExpression(Type parentType, CompilerProjectNode parentNode, Expression originalExpression, Expression newExpression)
        {
            // Dispatches on the exact runtime type of the parent; a parent of any unlisted type
            // leaves the tree unchanged without notice. Parents with a single expression slot
            // receive the new expression directly.
            if (parentType == typeof(AssignStatement))
            {
                AssignStatement statement = (AssignStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(IfStatement))
            {
                IfStatement statement = (IfStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(ElsifStatement))
            {
                ElsifStatement statement = (ElsifStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(ForStatement))
            {
                ForStatement statement = (ForStatement)parentNode;

                // Reference comparisons find which of the start, end and step slots held the
                // original; if none did, nothing changes.
                if (statement.StartExpression == originalExpression)
                {
                    statement.StartExpression = newExpression;
                }
                else if (statement.EndExpression == originalExpression)
                {
                    statement.EndExpression = newExpression;
                }
                else if (statement.StepExpression == originalExpression)
                {
                    statement.StepExpression = newExpression;
                }
            }
            else if (parentType == typeof(WhileStatement))
            {
                WhileStatement statement = (WhileStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(RepeatStatement))
            {
                RepeatStatement statement = (RepeatStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(CaseStatement))
            {
                CaseStatement statement = (CaseStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(ExpressionStatement))
            {
                ExpressionStatement statement = (ExpressionStatement)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(ExpressionParameter))
            {
                ExpressionParameter expressionParameter = (ExpressionParameter)parentNode;
                expressionParameter.Expression = newExpression;
            }
            else if (parentType == typeof(InputParameter))
            {
                InputParameter inputParameter = (InputParameter)parentNode;
                inputParameter.Expression = newExpression;
            }
            else if (parentType == typeof(BinaryExpression))
            {
                BinaryExpression statement = (BinaryExpression)parentNode;
                // Reference comparisons pick the left or right slot; the left one is checked
                // first.
                if (statement.LeftExpression == originalExpression)
                {
                    statement.LeftExpression = newExpression;
                }
                else if (statement.RightExpression == originalExpression)
                {
                    statement.RightExpression = newExpression;
                }
            }
            else if (parentType == typeof(UnaryExpression))
            {
                UnaryExpression statement = (UnaryExpression)parentNode;
                statement.Expression = newExpression;
            }
            else if (parentType == typeof(ArrayVariableReference))
            {
                ArrayVariableReference statement = (ArrayVariableReference)parentNode;
                // IndexOf finds the original among the indices; -1 means it is not there, and
                // nothing changes.
                int index = statement.Indices.IndexOf(originalExpression);
                if (index != -1)
                {
                    statement.Indices[index] = newExpression;
                }
            }
        }

        /// <summary>
        /// Exchanges an statement in the network graph with a new statement
        /// </summary>
        /// <param name="parentType">The Type of the statement's parent</param>
        /// <param name="parentNode">The Statement's parent</param>
        /// <param name="originalStatement">The Statement that will be replaced</param>
        /// <param name="newStatement">The Statement that will be set as the replacement</param>
        private static void ExchangeStatement(Type parentType, CompilerProjectNode parentNode, Statement originalStatement, Statement newStatement)
        {
            // Picks the statement list of the parent that should contain the original; unlisted
            // parent types leave it null and change nothing.
            CompilerProjectNodeCollection<Statement> statements = null;
            if (parentType == typeof(CodeWorksheet))
            {
                CodeWorksheet codeWorksheet = (CodeWorksheet)parentNode;
                statements = codeWorksheet.Statements;
            }
            else if (parentType == typeof(IfStatement))
            {
                IfStatement ifStatement = (IfStatement)parentNode;
                // An IF parent holds both the THEN list and the ELSE list; ELSIF branches have
                // their own parent type.
                if (ifStatement.Statements.Contains(originalStatement))
                {
                    statements = ifStatement.Statements;
                }
                else if (ifStatement.ElseStatements.Contains(originalStatement))
                {
                    statements = ifStatement.ElseStatements;
                }
            }
            else if (parentType == typeof(ElsifStatement))
            {
                ElsifStatement ifStatement = (ElsifStatement)parentNode;
                if (ifStatement.Statements.Contains(originalStatement))
                {
                    statements = ifStatement.Statements;
                }
            }
            else if (parentType == typeof(ForStatement))
            {
                ForStatement forStatement = (ForStatement)parentNode;
                statements = forStatement.Statements;
            }
            else if (parentType == typeof(WhileStatement))
            {
                WhileStatement whileStatement = (WhileStatement)parentNode;
                statements = whileStatement.Statements;
            }
            else if (parentType == typeof(RepeatStatement))
            {
                RepeatStatement repeatStatement = (RepeatStatement)parentNode;
                statements = repeatStatement.Statements;
            }
            else if (parentType == typeof(CaseStatement))
            {
                CaseStatement caseStatement = (CaseStatement)parentNode;
                // For a CASE parent only the default statements are searched; statements inside a
                // case element have that CaseElement as their parent.
                statements = caseStatement.DefaultStatements;
            }
            else if (parentType == typeof(Syritia.Compiler.Model.Statements.CaseElement))
            {
                Syritia.Compiler.Model.Statements.CaseElement caseElement = (Syritia.Compiler.Model.Statements.CaseElement)parentNode;
                statements = caseElement.Statements;
            }

            if (statements != null)
            {
                // The replacement goes in place at the same index, so the list length does not
                // change, which AnalyzeStatements' index loop depends on. If the original is not
                // found, nothing changes.
                int index = statements.IndexOf(originalStatement);
                if (index != -1)
                {
                    statements[index] = newStatement;
                }
            }
        }

        /// <summary>
        /// Verifies if the POU is valid.
        /// </summary>
        /// <param name="pouName">A string containing the name of a POU</param>
        /// <returns>True if the POU is valid, false otherwise</returns>
        private bool IsValidPou(string pouName)
        {
            bool isValidPou = false;

            // Only key presence counts, so a key mapped to null still passes, and no POU kind is
            // checked.
            if (this.pouList.ContainsKey(pouName))
            {
                isValidPou = true;
            }

            return isValidPou;
        }

        #endregion Methods
    }
}

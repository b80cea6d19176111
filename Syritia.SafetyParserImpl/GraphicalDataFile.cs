/*
 * Builds a graphical description of a worksheet's networks and writes it, together with a CRC, to
 * a .gs file. Parse walks each network's vertices and, according to the vertex type, creates
 * function-block, text and connection objects and links their predecessors and successors. One
 * index counter is passed through all of these steps. Save then gathers the formal parameters held
 * by the function blocks and writes labels, function blocks, parameters and connections as four
 * counted sections. While writing, it feeds every object into one running CRC, which ends up as
 * the CompileCrc of a PrmNode. Parse must run before Save.
 */
namespace Syritia.SafetyParserImpl
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Syritia.Components;
    using Syritia.Compiler.Model;
    using Syritia.Compiler.Model.NetworkGraph;
    using Syritia.Prm;
    using Syritia.SafetyParserImpl.GraphicalData;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.CommonServices;
    using Syritia.Utilities;

    /// <summary>
    /// Graphical data saving is contained in this class
    /// </summary>
    internal partial class GraphicalDataFile
    {
        /// <summary>
        /// Name of the pou in the worksheet to be parsed
        /// </summary>
        private string pouName;

        /// <summary>
        /// Name of the worksheet to be parsed
        /// </summary>
        private string worksheetName;

        /// <summary>
        /// Full path to the file name to save the data to
        /// </summary>
        private string fileName;

        /// <summary>
        /// List of variables in the worksheet
        /// </summary>
        private CompilerProjectNodeCollection<Variable> variableList;

        /// <summary>
        /// List of valid pous available
        /// </summary>
        private IDictionary<string, ProgramOrganizationUnit> pouList;

        /// <summary>
        /// List of valid vertices
        /// </summary>
        private IDictionary<CompilerProjectNode, GraphicalObject> nodeList;

        /// <summary>
        /// List of connections
        /// </summary>
        private IList<Connection> connectionList;

        /// <summary>
        /// List of function block calls
        /// </summary>
        private IList<FunctionBlockObject> functionBlockList;

        /// <summary>
        /// List of text labels
        /// </summary>
        private IList<TextObject> textList;

        /// <summary>
        /// List of formal parameters
        /// </summary>
        private IList<FormalParameterObject> formalParameterList;

        /// <summary>
        /// List of all predecessors of the function blocks
        /// </summary>
        private IDictionary<string, IDictionary<string, GraphicalObject>> fbPredecessorList;

        /// <summary>
        /// List of all successors of the function blocks
        /// </summary>
        private IDictionary<string, IDictionary<string, GraphicalObject>> fbSuccessorList;

        /// <summary>
        /// MessageLog object
        /// </summary>
        private IMessageLog2 messageLog;

        /// <summary>
        /// Initializes a new instance of the GraphicalDataFile class
        /// </summary>
        /// <param name="pouName">Name of the pou</param>
        /// <param name="worksheetName">Name of the worksheet</param>
        /// <param name="variableList">List of variables in the worksheet</param>
        /// <param name="pouList">List of pous available</param>
        /// <param name="messageLog">Build message log</param>
        public GraphicalDataFile(string pouName, string worksheetName, CompilerProjectNodeCollection<Variable> variableList, IDictionary<string, ProgramOrganizationUnit> pouList, IMessageLog2 messageLog)
        {
            // Null and empty names are both rejected with ArgumentNullException, which
            // GenerateGsFileBuildTask logs as a null-argument error.
            if (string.IsNullOrEmpty(pouName))
            {
                throw new ArgumentNullException("pouName");
            }

            if (string.IsNullOrEmpty(worksheetName))
            {
                throw new ArgumentNullException("worksheetName");
            }
            
            if (variableList == null)
            {
                throw new ArgumentNullException("variableList");
            }

            if (pouList == null)
            {
                throw new ArgumentNullException("pouList");
            }

            if (messageLog == null)
            {
                throw new ArgumentNullException("messageLog");
            }

            this.pouName = pouName;
            this.worksheetName = worksheetName;

            // The target path is <solution directory>\POE\<pou>\<worksheet>.gs; for example,
            // solution C:\S\App.sln, POU Main and worksheet Code give C:\S\POE\Main\Code.gs.
            // Without the integration helper, fileName stays null and Save's StreamWriter
            // constructor then throws ArgumentNullException, which Save does not catch.
            IAFIntegrationHelper integrationHelper = AFHost.GetService(typeof(IAFIntegrationHelper)) as IAFIntegrationHelper;
            if (integrationHelper != null)
            {
                string currentSolutionPath = Path.GetDirectoryName(integrationHelper.SolutionManager.ActiveSolutionPath);
                this.fileName = currentSolutionPath + @"\POE\" + pouName + @"\" + worksheetName + ".gs";
            }

            this.variableList = variableList;
            this.pouList = pouList;

            // All collections start empty. Parse fills them, and Save reads them and appends the
            // gathered formal parameters to formalParameterList.
            this.nodeList = new Dictionary<CompilerProjectNode, GraphicalObject>();
            this.connectionList = new List<Connection>();
            this.functionBlockList = new List<FunctionBlockObject>();
            this.textList = new List<TextObject>();
            this.formalParameterList = new List<FormalParameterObject>();
            this.fbPredecessorList = new Dictionary<string, IDictionary<string, GraphicalObject>>();
            this.fbSuccessorList = new Dictionary<string, IDictionary<string, GraphicalObject>>();

            this.messageLog = messageLog;
        }

        /// <summary>
        /// Parses all vertices in a worksheet to create a graphical data file
        /// </summary>
        /// <param name="codeWorksheet">Worksheet to parse</param>
        /// <returns>True if success</returns>
        public bool Parse(CodeWorksheet codeWorksheet)
        {
            bool success = false;
            // One counter serves the whole worksheet and is passed by reference into every parse
            // method and object constructor, so numbering continues across networks instead of
            // restarting.
            uint index = 0;
            if (codeWorksheet != null)
            {
                bool error = false;
                foreach (Statement statement in codeWorksheet.Statements)
                {
                    // Only network statements are parsed. Other statements are logged as errors
                    // but do not set error, so they do not by themselves make Parse return false.
                    if (statement.Kind == StatementKind.Network)
                    {
                        Network network = statement as Network;
                        foreach (Vertex vertex in network.Vertices)
                        {
                            // Each vertex type maps to one parse method. A failing method sets
                            // error but the walk continues, so later vertices are still parsed.
                            switch (vertex.Type)
                            {
                                case VertexType.Assignment:
                                    if (!this.ParseAssignment(vertex, ref index))
                                    {
                                        error = true;
                                    }

                                    break;
                                case VertexType.Function:
                                    if (!this.ParseFunction(vertex, ref index))
                                    {
                                        error = true;
                                    }

                                    break;
                                // Instance vertices are function-block calls and go to
                                // ParseFunctionBlock, while Function vertices go to ParseFunction.
                                case VertexType.Instance:
                                    if (!this.ParseFunctionBlock(vertex, ref index))
                                    {
                                        error = true;
                                    }

                                    break;
                                case VertexType.Label:
                                    if (!this.ParseLabel(vertex, ref index))
                                    {
                                        error = true;
                                    }

                                    break;
                                default:
                                    // Unknown vertex types are logged without setting error.
                                    messageLog.Message(Properties.Resources.IDS_ERROR_UNKNOWN_VERTEX_TYPE, vertex.SourceLabel.Uri, MessageSeverity.Error);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        messageLog.Message(Properties.Resources.IDS_ERROR_WRONG_STATEMENT, statement.SourceLabel.Uri, MessageSeverity.Error);
                    }
                }

                success = !error;
            }
            else
            {
                // A null worksheet throws rather than returning false.
                throw new System.ArgumentNullException("codeWorksheet");
            }

            return success;
        }

        /// <summary>
        /// Save the graphical worksheet file
        /// </summary>
        /// <returns>True if success</returns>
        public bool Save()
        {
            bool success = false;
            StreamWriter writer = null;
            try
            {
                // Creating the writer replaces any existing file at fileName.
                writer = new StreamWriter(this.fileName);
                var utility = (IUtility)AFHost.GetService(typeof(IUtility));
                // Starts a new CRC from 0. Every CalculateCrc call below feeds the same running
                // value, so the section order and the order of objects within each list decide the
                // result.
                utility.NewCrc32(0);

                // All formal parameters are stored in function blocks.
                foreach (FunctionBlockObject functionBlockObject in functionBlockList)
                {
                    // Formal parameters sit in each block's predecessor and successor lists and
                    // are appended block by block, predecessors first. Because the field keeps
                    // them, a second Save on the same instance would append them again.
                    IList<GraphicalObject> list = functionBlockObject.PredecessorList;
                    foreach (FormalParameterObject formalParameter in list)
                    {
                        formalParameterList.Add(formalParameter);
                    }

                    list = functionBlockObject.SuccessorList;
                    foreach (FormalParameterObject formalParameter in list)
                    {
                        formalParameterList.Add(formalParameter);
                    }
                }

                // Each section is a bracketed tag line followed by a line with its item count,
                // then one entry per item; for example, three labels write [TET], then 3, then the
                // three labels.
                writer.WriteLine("[TET]\r\n{0:d}", textList.Count); // Labels
                foreach (TextObject textObject in textList)
                {
                    textObject.CalculateCrc(utility);
                    textObject.Save(writer);
                }

                // Functions and function-block calls share this section, in the order in which
                // they were parsed.
                writer.WriteLine("[FBS]\r\n{0:d}", functionBlockList.Count); // FunctionBlocks and Functions
                foreach (FunctionBlockObject functionBlockObject in functionBlockList)
                {
                    functionBlockObject.CalculateCrc(utility);
                    functionBlockObject.Save(writer);
                }

                writer.WriteLine("[FPT]\r\n{0:d}", formalParameterList.Count); // FunctionBlock parameters
                foreach (FormalParameterObject formalParameterObject in formalParameterList)
                {
                    formalParameterObject.CalculateCrc(utility);
                    formalParameterObject.Save(writer);
                }

                // Connections are written directly as from<tab>to, one per line, after their
                // values enter the CRC.
                writer.WriteLine("[LNK]\r\n{0:d}", connectionList.Count); // All Connections
                foreach (Connection connection in connectionList)
                {
                    connection.CalculateCrc(utility);
                    writer.WriteLine(connection.from + "\t" + connection.to);
                }

                // The final CRC over all four sections is stored as the compile CRC of the PRM
                // node for this POU and worksheet.
                var prmObject = new PrmNode(pouName, worksheetName);
                prmObject.CompileCrc = utility.ActualCrc32;

                success = true;
            }
            catch (IOException)
            {                
                // Only IOException is handled here, logged together with the file name. Other
                // exceptions leave Save, and the finally block still closes the writer.
                var message = string.Format(
                    CultureInfo.CurrentCulture,
                    Properties.Resources.IDS_ERROR_FILE_SAVE_FAILED,
                    this.fileName);
                messageLog.Message(message, MessageSeverity.Error);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Parses vertices describing assignments
        /// </summary>
        /// <param name="vertex">Vertex to be parsed</param>
        /// <param name="index">Current index of the vertex</param>
        /// <returns>True if success</returns>
        private bool ParseAssignment(Vertex vertex, ref uint index)
        {
            bool success = false;
            ICollection<GraphicalObject> startObjectList = null;
            bool error = false;

            // The predecessor objects become start objects and are passed to ParseSuccessor with
            // the same index counter. If either step fails, nothing is linked and false is
            // returned.
            if (this.ParsePredecessor(vertex.Predecessors, ref index, out startObjectList, out error))
            {
                ICollection<GraphicalObject> endObjectList = null;

                if (this.ParseSuccessor(vertex.Successors, startObjectList, ref index, out endObjectList, out error))
                {
                    // Every start is linked to every end, so 2 starts and 3 ends give 6
                    // AddSuccessor calls.
                    foreach (var start in startObjectList)
                    {
                        foreach (var end in endObjectList)
                        {
                            start.AddSuccessor(end);
                        }
                    }

                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Parses vertices describing functions
        /// </summary>
        /// <param name="vertex">Vertex to be parsed</param>
        /// <param name="index">Current index of the vertex</param>
        /// <returns>True if success</returns>
        private bool ParseFunction(Vertex vertex, ref uint index)
        {
            // Returns false without a message when pouList is null or has no POU with the vertex's
            // name.
            bool success = false;
            if (this.pouList != null)
            {
                if (vertex != null)
                {
                    // The lookup uses the vertex name itself. ParseFunctionBlock instead looks up
                    // the data type of the instance variable.
                    if (this.pouList.ContainsKey(vertex.Name))
                    {
                        var pou = pouList[vertex.Name];
                        // Functions get an empty instance name and the vertex's predecessor count.
                        // The object is kept in functionBlockList, so Save writes it in the FBS
                        // section.
                        var functionBlockObject = new FunctionBlockObject(ref index, pou, string.Empty, this.connectionList, vertex.SourceLabel, vertex.Predecessors.Count);
                        this.functionBlockList.Add(functionBlockObject);
                        // Dictionary.Add throws ArgumentException if the same vertex is registered
                        // twice.
                        nodeList.Add(vertex, functionBlockObject);

                        ICollection<GraphicalObject> startObjectList = null;
                        bool error = false;
                        bool fatal = false;

                        if (this.ParsePredecessor(vertex.Predecessors, ref index, out startObjectList, out fatal))
                        {
                            // Incoming objects are paired with the function's parameter slots by
                            // position. For example, two slots and three start objects attach the
                            // first two and log one too-many-parameters error for the third.
                            var i = 0;
                            foreach (var start in startObjectList)
                            {
                                if (functionBlockObject.PredecessorList.Count > i)
                                {
                                    functionBlockObject.PredecessorList[i].AddPredecessor(start);
                                    i++;
                                }
                                else
                                {
                                    var message = string.Format(
                                           CultureInfo.CurrentCulture,
                                           Properties.Resources.IDS_ERROR_TOO_MANY_PARAMETERS,
                                           pou.Name);
                                    messageLog.Message(message, vertex.SourceLabel.Uri, MessageSeverity.Error);
                                    error = true;
                                }
                            }
                        }
                        else if (!fatal)
                        {
                            // The generic parse-failed message is logged only when the failure is
                            // not fatal.
                            var message = string.Format(
                                CultureInfo.CurrentCulture,
                                Properties.Resources.IDS_ERROR_PARSE_FAILED);
                            messageLog.Message(message, vertex.SourceLabel.Uri, MessageSeverity.Error);
                            error = true;
                        }

                        ICollection<GraphicalObject> endObjectList = null;
                        // ParseSuccessor receives a separate list that holds the same successor
                        // slot objects.
                        ICollection<GraphicalObject> functionBlockObjectSuccessorList = new List<GraphicalObject>(functionBlockObject.SuccessorList.Count);
                        foreach (var item in functionBlockObject.SuccessorList)
                        {
                            functionBlockObjectSuccessorList.Add(item);
                        }

                        if (this.ParseSuccessor(vertex.Successors, functionBlockObjectSuccessorList, ref index, out endObjectList, out fatal))
                        {
                            var i = 0;
                            // Outgoing objects are paired with the successor slots by position,
                            // with the same overflow rule as the inputs.
                            foreach (var end in endObjectList)
                            {
                                if (functionBlockObject.SuccessorList.Count > i)
                                {
                                    functionBlockObject.SuccessorList[i].AddSuccessor(end);
                                    i++;
                                }
                                else
                                {
                                    var message = string.Format(
                                        CultureInfo.CurrentCulture,
                                        Properties.Resources.IDS_ERROR_TOO_MANY_PARAMETERS,
                                        pou.Name);
                                    messageLog.Message(message, vertex.SourceLabel.Uri, MessageSeverity.Error);
                                    error = true;
                                }
                            }
                        }
                        else if (!fatal)
                        {
                            var message = string.Format(
                                CultureInfo.CurrentCulture,
                                Properties.Resources.IDS_ERROR_PARSE_FAILED);
                            messageLog.Message(message, vertex.SourceLabel.Uri, MessageSeverity.Error);

                            error = true;
                        }

                        success = !error;
                    }
                }
                else
                {
                    throw new System.ArgumentNullException("vertex");
                }
            }

            return success;
        }

        /// <summary>
        /// Parses vertices describing function blocks
        /// </summary>
        /// <param name="vertex">Vertex to be parsed</param>
        /// <param name="index">Current index of the vertex</param>
        /// <returns>True if success</returns>
        private bool ParseFunctionBlock(Vertex vertex, ref uint index)
        {
            bool success = false;
            if (vertex != null)
            {
                if (variableList != null)
                {
                    // The instance variable is found by the vertex's instance name, and its data
                    // type must name a known POU. If either lookup fails, false is returned
                    // without a message.
                    var variable = variableList[vertex.InstanceName];
                    if (variable != null)
                    {
                        if (pouList != null && pouList.ContainsKey(variable.DataType))
                        {
                            var pou = pouList[variable.DataType];
                            // Function-block calls carry their instance name and, unlike
                            // functions, pass 0 as the count argument.
                            var functionBlockObject = new FunctionBlockObject(ref index, pou, vertex.InstanceName, this.connectionList, vertex.SourceLabel, 0);
                            this.functionBlockList.Add(functionBlockObject);
                            nodeList.Add(vertex, functionBlockObject);

                            // Connections recorded for this instance are attached here. Entries in
                            // fbPredecessorList go through AddSuccessor and entries in
                            // fbSuccessorList through AddPredecessor, each with its string key.
                            if (fbPredecessorList.ContainsKey(vertex.InstanceName))
                            {
                                foreach (var predpair in fbPredecessorList[vertex.InstanceName])
                                {
                                    functionBlockObject.AddSuccessor(predpair.Key, predpair.Value);
                                }
                            }

                            if (fbSuccessorList.ContainsKey(vertex.InstanceName))
                            {
                                foreach (var succpair in fbSuccessorList[vertex.InstanceName])
                                {
                                    functionBlockObject.AddPredecessor(succpair.Key, succpair.Value);
                                }
                            }

                            success = true;
                        }
                    }
                }
            }
            else
            {
                throw new System.ArgumentNullException("vertex");
            }

            return success;
        }

        /// <summary>
        /// Parses vertices describing labels
        /// </summary>
        /// <param name="vertex">Vertex to be parsed</param>
        /// <param name="index">Current index of the vertex</param>
        /// <returns>True if success</returns>
        private bool ParseLabel(Vertex vertex, ref uint index)
        {
            bool success = false;

            if (vertex != null)
            {
                // Keeps the text after the last '/', so "Net1/Start" gives "Start". A name without
                // '/' is kept whole, because LastIndexOf returns -1 and adding 1 gives 0.
                var content = vertex.Name.Substring(vertex.Name.LastIndexOf('/') + 1);
                // Labels become text objects only and are not added to nodeList.
                var textObject = new TextObject(ref index, TextType.Label, ConnectionType.Label, content, this.connectionList, vertex.SourceLabel);
                this.textList.Add(textObject);

                // A non-null vertex always succeeds.
                success = true;
            }
            else
            {
                throw new ArgumentNullException("vertex");
            }

            return success;
        }
    }
}

/*
 * Builds the graphical node for one call of a function or function block from its compiled POU,
 * creating a formal parameter pin for each declared input and output and linking them to the node,
 * all sharing the caller's object index counter and connection list. For AND, AND_S, OR and OR_S
 * calls it adds copies of the last input pin until the pin count reaches the number of wired
 * conditions, at most 16. Callers then attach sources and targets to pins by name, and Save and
 * CalculateCrc write and hash the node itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Syritia.Utilities;
using model = Syritia.Compiler.Model;

namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal class FunctionBlockObject : GraphicalObject
    {
        private POUType pouType;
        private string iecType;
        private string instanceName;

        public string InstanceName { get { return instanceName; } }

        /// <summary>
        /// The base constructor takes the current counter value for this node, so with a counter of
        /// 10 the node gets 10 and its pins 11, 12 and so on in declaration order; the counter ends
        /// one past the last pin.
        /// </summary>
        public FunctionBlockObject(ref UInt32 objectIndex, model.ProgramOrganizationUnit pou, string instanceName, IList<Connection> connectionList, model.SourceLabel sourceLabel, int numOfPredecessors)
            : base(ref objectIndex, connectionList)
        {
            #region Initialization

            if (pou == null) { throw new ArgumentNullException("pou"); }
            // Any kind other than Function or FunctionBlock leaves pouType at its default
            // FunctionBlock value and skips the instance name check.
            if (pou.IecTypeKind == model.IecTypeKind.Function)
            {
                this.pouType = POUType.Function;
            }
            else if (pou.IecTypeKind == model.IecTypeKind.FunctionBlock)
            {
                this.pouType = POUType.FunctionBlock;
                // Only function blocks need an instance name; for a function a null one is kept
                // as an empty name.
                if (String.IsNullOrEmpty(instanceName)) { throw new ArgumentNullException("instanceName"); }
            }

            this.iecType = pou.Name;
            this.instanceName = instanceName ?? string.Empty;
            // Bounds come from the source label, and every pin built below reuses them.
            this.StartX = (UInt32)sourceLabel.StartColumn;
            this.StartY = (UInt32)sourceLabel.StartLine;
            this.EndX = (UInt32)sourceLabel.EndColumn;
            this.EndY = (UInt32)sourceLabel.EndLine;

            #endregion

            #region Formal Parameters

            // Pins follow worksheet and declaration order; variables of any other kind get no pin.
            foreach (model.VariableWorksheet variableWorksheet in pou.VariableWorksheets)
            {
                foreach (model.Variable fp in variableWorksheet.Variables)
                {
                    if (fp.Kind == model.VariableKind.Input)
                    {
                        // Every input has bit 0x0080; UP adds 0x0020, otherwise DOWN adds 0x0040,
                        // and a constant adds 0x1000, so a constant input marked UP gets 0x10A0.
                        UInt16 inputFlags = 0x0080;
                        if (fp.Pragmas.ContainsKey("UP")) { inputFlags |= 0x0020; }
                        else if (fp.Pragmas.ContainsKey("DOWN")) { inputFlags |= 0x0040; }
                        if (fp.IsConstant) { inputFlags |= 0x1000; }

                        FormalParameterObject input = new FormalParameterObject(ref objectIndex, fp.Name, ParameterType.Input, inputFlags, 0, fp.DataType, connectionList)
                        {
                            StartX = this.StartX,
                            StartY = this.StartY,
                            EndX = this.EndX,
                            EndY = this.EndY
                        };
                        // Linking the pin as a predecessor also makes this node the pin's
                        // successor and records a connection with the pin's index first.
                        this.AddPredecessor(input);
                    }
                    else if (fp.Kind == model.VariableKind.Output)
                    {
                        UInt16 outputFlags = 0x0080;
                        if (fp.Pragmas.ContainsKey("UP")) { throw new Syritia.Project.SyritiaBuildExecutionException("wrong flag (raising edge) for output formal parameter"); }
                        if (fp.Pragmas.ContainsKey("DOWN")) { throw new Syritia.Project.SyritiaBuildExecutionException("wrong flag (falling edge) for output formal parameter"); }
                        if (fp.IsConstant) { throw new Syritia.Project.SyritiaBuildExecutionException("wrong flag (constant) for output formal parameter"); }

                        FormalParameterObject output = new FormalParameterObject(ref objectIndex, fp.Name, ParameterType.Output, 0, outputFlags, fp.DataType, connectionList)
                        {
                            StartX = this.StartX,
                            StartY = this.StartY,
                            EndX = this.EndX,
                            EndY = this.EndY
                        };
                        // Output pins sit on the successor side, with this node's index first in
                        // the recorded connection.
                        this.AddSuccessor(output);
                    }
                }
            }

            #endregion

            #region Preparation for And-/Or-Function with multiple conditions

            if (pou.Name == "AND" || pou.Name == "AND_S" || pou.Name == "OR" || pou.Name == "OR_S")
            {
                // Example: inputs IN1 and IN2 with five predecessors wanted gives IN3, IN4 and
                // IN5; asking for 20 stops at 16 pins. Each copy is made from the newest pin, so
                // the numbering keeps rising.
                if (this.PredecessorList.Count < numOfPredecessors)
                {
                    for (int i = PredecessorList.Count; i < Math.Min(numOfPredecessors, 16); i++)
                    {
                        // This expects the POU to declare at least one input, since the last pin
                        // serves as the template.
                        FormalParameterObject fpObject = (FormalParameterObject)this.PredecessorList[this.PredecessorList.Count - 1];
                        FormalParameterObject newFPObject = fpObject.Duplicate(ref objectIndex, connectionList);
                        this.AddPredecessor(newFPObject);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Attaches a source to the first input pin with the given name; a name that matches no pin
        /// is ignored. The foreach casts every entry, so this node's predecessor list must hold
        /// only pins, as the constructor leaves it.
        /// </summary>
        public void AddPredecessor(string fpName, GraphicalObject predecessorObject)
        {
            #region Initialization

            if (String.IsNullOrEmpty(fpName)) { throw new ArgumentNullException("fpName"); }
            if (predecessorObject == null) { throw new ArgumentNullException("predecessorObject"); }

            #endregion

            #region Set predecessor

            foreach (FormalParameterObject fp in this.PredecessorList)
            {
                // Copied pins whose names had no digits share a name, and only the first of them
                // is reached here.
                if (fp.Name == fpName)
                {
                    fp.AddPredecessor(predecessorObject);
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Attaches a target to the first output pin with the given name, recording a connection
        /// from pin to target; unknown names are ignored.
        /// </summary>
        public void AddSuccessor(string fpName, GraphicalObject successorObject)
        {
            #region Initialization

            if (String.IsNullOrEmpty(fpName)) { throw new ArgumentNullException("fpName"); }
            if (successorObject == null) { throw new ArgumentNullException("successorObject"); }

            #endregion

            #region Set successor

            foreach (FormalParameterObject fp in this.SuccessorList)
            {
                if (fp.Name == fpName)
                {
                    fp.AddSuccessor(successorObject);
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the output pin with the given name, or null when none matches.
        /// </summary>
        public GraphicalObject GetSuccessor(string fpName)
        {
            #region initialization

            if (String.IsNullOrEmpty(fpName)) { throw new ArgumentNullException("fpName"); }

            GraphicalObject result = null;

            #endregion

            #region Get successor

            foreach (FormalParameterObject fp in this.SuccessorList)
            {
                if (fp.Name == fpName)
                {
                    result = fp;
                    break;
                }
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Returns the input pin with the given name, or null when none matches.
        /// </summary>
        public GraphicalObject GetPredecessor(string fpName)
        {
            #region initialization

            if (String.IsNullOrEmpty(fpName)) { throw new ArgumentNullException("fpName"); }

            GraphicalObject result = null;

            #endregion

            #region Get predecessor

            foreach (FormalParameterObject fp in this.PredecessorList)
            {
                if (fp.Name == fpName)
                {
                    result = fp;
                    break;
                }
            }
            #endregion

            return result;
        }

        public void Save(StreamWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            // One tab-separated line in invariant culture: index, bounds, POU type as a number
            // (FunctionBlock 0, Function 1), type name, and instance name, which is empty for a
            // function.
            string functionBlockLine = string.Format(CultureInfo.InvariantCulture, "{0:d}\t{1:d}\t{2:d}\t{3:d}\t{4:d}\t{5:d}\t{6:d}\t{7:s}",
                                                                                    this.ObjectIndex,
                                                                                    this.StartX,
                                                                                    this.StartY,
                                                                                    this.EndX,
                                                                                    this.EndY,
                                                                                    pouType,
                                                                                    iecType,
                                                                                    instanceName);
            writer.WriteLine(functionBlockLine);
        }

        public override void CalculateCrc(IUtility utility)
        {
            if (utility == null) { throw new ArgumentNullException("utility"); }

            // Pins are not hashed here, only the bounds, POU type, type name and instance name in
            // this order; the instance name is never null because the constructor replaces null
            // with an empty string.
            base.CalculateCrc(utility);

            utility.CalculateCrc32FromUInt((UInt32)pouType);
            utility.CalculateCrc32FromAsciiString(iecType, (UInt32)iecType.Length);
            utility.CalculateCrc32FromAsciiString(instanceName, (UInt32)instanceName.Length);
        }
    }
}

/*
 * Represents one input or output pin of a function block in the graphical data, carrying its name,
 * direction, flag bits and data type. FunctionBlockObject creates these pins and links them
 * through the GraphicalObject predecessor and successor lists, which also add to the shared
 * connection list. Duplicate clones a pin to widen AND/OR inputs, Save writes it as one
 * tab-separated line, and CalculateCrc adds its fields after the base bounds.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Syritia.Utilities;

namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal class FormalParameterObject : GraphicalObject
    {
        private string name;
        private ParameterType type;
        private UInt16 inputFlags;
        private UInt16 outputFlags;
        private string tempDataType;

        public string Name { get { return name; } }

        public FormalParameterObject(ref UInt32 objectIndex, string name, ParameterType type, UInt16 inputFlags, UInt16 outputFlags, string tempDataType, IList<Connection> connectionList)
            : base(ref objectIndex, connectionList)
        {
            // An empty name or data type is rejected as well as a null one, since both are later
            // written out and hashed by their length.
            if (String.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }
            if (String.IsNullOrEmpty(tempDataType)) { throw new ArgumentNullException("tempDataType"); }

            this.name = name;
            this.type = type;
            this.inputFlags = inputFlags;
            this.outputFlags = outputFlags;
            this.tempDataType = tempDataType;
        }

        /// <summary>
        /// Copies the parameter with a fresh object index and the same position, counting up the
        /// first digit run in the name, so "IN2" becomes "IN3".
        /// </summary>
        public FormalParameterObject Duplicate(ref UInt32 objectIndex, IList<Connection> connectionList)
        {
            // When the name has no digits, or its digit run does not fit an Int32, the copy keeps
            // the same name.
            string newName = name;
            // Only the first run of digits is counted up, so "IN1_1" becomes "IN2_1"; "IN99"
            // becomes "IN100" and "IN123" becomes "IN124".
            Match match = Regex.Match(name, "[0-9]+"); // match the first number
            int number;
            if (match.Success && Int32.TryParse(match.Value, out number))
            {
                number = number + 1;
                newName = name.Remove(match.Index, match.Length).Insert(match.Index, number.ToString(CultureInfo.CurrentCulture)); // count up the number
            }

            // The copy takes the next value of the caller's index counter and starts with empty
            // link lists; only position, flags and data type carry over, so links must be made
            // again.
            return new FormalParameterObject(ref objectIndex, newName, type, inputFlags, outputFlags, tempDataType, connectionList)
            {
                StartX = StartX,
                StartY = StartY,
                EndX = EndX,
                EndY = EndY
            };
        }

        public void Save(StreamWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            // Fields are tab-separated and formatted with the invariant culture; the type enum is
            // written as its number, for example Output as 1, and the string fields are written as
            // they are.
            string formalParameterLine = string.Format(CultureInfo.InvariantCulture, "{0:d}\t{1:d}\t{2:d}\t{3:d}\t{4:d}\t{5:s}\t{6:d}\t{7:d}\t{8:d}\t{9:s}",
                                                                                        this.ObjectIndex,
                                                                                        this.StartX,
                                                                                        this.StartY,
                                                                                        this.EndX,
                                                                                        this.EndY,
                                                                                        name,
                                                                                        type,
                                                                                        inputFlags,
                                                                                        outputFlags,
                                                                                        tempDataType);
            writer.WriteLine(formalParameterLine);
        }

        public override void CalculateCrc(IUtility utility)
        {
            if (utility == null) { throw new ArgumentNullException("utility"); }

            // The base bounds go to the utility first, then name, type, both flag words and data
            // type in this order, so reordering changes the sequence of values fed to the CRC.
            base.CalculateCrc(utility);

            utility.CalculateCrc32FromAsciiString(name, (UInt32)name.Length);
            utility.CalculateCrc32FromUInt((UInt32)type);
            utility.CalculateCrc32FromUShort(inputFlags);
            utility.CalculateCrc32FromUShort(outputFlags);
            utility.CalculateCrc32FromAsciiString(tempDataType, (UInt32)(tempDataType.Length));
        }
    }
}

/*
 * Holds a text element of the graphical data, such as a variable, jump, label or return, with its
 * connection side code and source bounds. It is linked like any GraphicalObject, written as one
 * tab-separated line and hashed after the base bounds.
 */
using System;
using System.Globalization;
using System.IO;
using model = Syritia.Compiler.Model;
using Syritia.Utilities;

namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal class TextObject : GraphicalObject
    {
        private TextType type;
        private ConnectionType connection;
        private string text;

        public TextObject(ref UInt32 objectIndex, TextType type, ConnectionType connection, string text, System.Collections.Generic.IList<Connection> connectionList, model.SourceLabel sourceLabel)
            : base(ref objectIndex, connectionList)
        {
            #region Initialization

            // An empty text is rejected as well as a null one, since Save writes it and the CRC
            // uses its length.
            if (String.IsNullOrEmpty(text)) { throw new ArgumentNullException("text"); }

            this.type = type;
            this.connection = connection;
            this.text = text;
            // Bounds are taken from the source label, columns as X and lines as Y.
            this.StartX = (UInt32)sourceLabel.StartColumn;
            this.StartY = (UInt32)sourceLabel.StartLine;
            this.EndX = (UInt32)sourceLabel.EndColumn;
            this.EndY = (UInt32)sourceLabel.EndLine;
            #endregion
        }

        public void Save(StreamWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            // Both enums are written as numbers in invariant culture, so a Jump with a LeftRight
            // connection writes 9 and 6 after the bounds, followed by the text.
            string textObjectLine = string.Format(CultureInfo.InvariantCulture, "{0:d}\t{1:d}\t{2:d}\t{3:d}\t{4:d}\t{5:d}\t{6:d}\t{7:s}",
                                                                                  this.ObjectIndex,
                                                                                  this.StartX,
                                                                                  this.StartY,
                                                                                  this.EndX,
                                                                                  this.EndY,
                                                                                  type,
                                                                                  connection,
                                                                                  text);
            writer.WriteLine(textObjectLine);
        }

        public override void CalculateCrc(IUtility utility)
        {
            if (utility == null) { throw new ArgumentNullException("utility"); }

            // The values go to the utility in this order: bounds, type, connection code, then the
            // text with its length.
            base.CalculateCrc(utility);

            utility.CalculateCrc32FromUInt((UInt32)type);
            utility.CalculateCrc32FromUInt((UInt32)connection);
            utility.CalculateCrc32FromAsciiString(text, (UInt32)text.Length);
        }
    }
}

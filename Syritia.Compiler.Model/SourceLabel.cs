using System;
using System.Globalization;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// A range of a worksheet's source text; lines and columns count from 1.
    /// </summary>
    [Serializable]
    public class SourceLabel
    {
        public static readonly SourceLabel Empty = new SourceLabel(null, 0, 0, 0, 0);

        public SourceLabel(string worksheetName, int startLine, int startColumn, int endLine, int endColumn)
        {
            this.WorksheetName = worksheetName;
            this.StartLine = startLine;
            this.StartColumn = startColumn;
            this.EndLine = endLine;
            this.EndColumn = endColumn;
        }

        public string WorksheetName { get; private set; }

        public int StartLine { get; private set; }

        public int StartColumn { get; private set; }

        public int EndLine { get; private set; }

        public int EndColumn { get; private set; }

        /// <summary>
        /// The jump target of the range: the worksheet with "#line,column" of its start.
        /// </summary>
        public Uri Uri
        {
            get { return new Uri(string.Format(CultureInfo.InvariantCulture, "{0}#{1},{2}", this.WorksheetName, this.StartLine, this.StartColumn), UriKind.RelativeOrAbsolute); }
        }
    }
}

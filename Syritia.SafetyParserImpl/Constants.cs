using Syritia.Compiler.Model;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.SafetyParserImpl
{
    /// <summary>
    /// Defines some constants used in safety parser implementation.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Root level key containing a <see cref="VariableWorksheetList"/>.
        /// </summary>
        public const string VariablesKey = "Variables";

        /// <summary>
        /// Key for crc hash values in a Graphics file.
        /// </summary>
        public const string CrcKey = "CRC";

        /// <summary>
        /// Key for the data type of a variable or code worksheet.
        /// </summary>
        public const string DataTypeKey = "Syritia.Compiler.Datatype";

        /// <summary>
        /// Root level key containing a list of abstract syntax trees for all code worksheets of a program organization unit.
        /// </summary>
        public const string CompiledCodeWorksheetsKey = "CompiledCodeWorksheets";

        /// <summary>
        /// Root level key containing a list of graphical data filenames.
        /// </summary>
        public const string GraphicalDataFilesKey = "GraphicalDataFiles";

        /// <summary>
        /// The key for the compiler project to compile Iec61131Safety.dll.
        /// </summary>
        public const string UsageKey = "Usage";

        /// <summary>
        /// The Key is used in <see cref="PluginData"/> to store the compiler project (<see cref="ProgramOrganizationUnit"/> or its parent <see cref="Namespace"/> associated with the code worksheet.
        /// </summary>
        public const string CompilerProjectKey = "CompilerProject";

        /// <summary>
        /// The upper limit of the loop function block that can be used in while/repeat statements.
        /// </summary>
        public const int MaxRecursionDepth = 50;

        /// <summary>
        /// The upper limits of the conditions respectively in each case element.
        /// </summary>
        public const int MaxConditionsPerCaseElement = 16;

        /// <summary>
        /// The Key is used in <see cref="PluginData"/> to store the loop keyword is used.
        /// </summary>
        public const string LoopUsage = "Loop";

        /// <summary>
        /// The Key is used in <see cref="DependentObject"/> to store the names of firmware libraries, which the synthesized FB is referencing.
        /// </summary>
        public const string FirmwareLibraryReferences = "FirmwareLibraryReferences";

        /// <summary>
        /// Key to access if a compiler project is hidden.
        /// </summary>
        public const string IsCompilerHiddenKey = "Syritia.ST.IsCompilerHidden";

        /// <summary>
        /// The IEC 61131 Standard library.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Iec")]
        public const string Iec61131Standard = "Iec61131Standard.dll";

        /// <summary>
        /// The IEC 61131 Safety library.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Iec")]
        public const string Iec61131Safety = "Iec61131Safety.dll";
    }
}

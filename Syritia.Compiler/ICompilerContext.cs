using System;
using System.Collections.Generic;
using Syritia.Compiler.Model;
using Syritia.Compiler.Model.NetworkGraph;
using Syritia.Compiler.Model.Pragma;
using Syritia.Compiler.Model.Statements;
using Syritia.Components;

namespace Syritia.Compiler
{
    /// <summary>
    /// What the compiler knows around one worksheet of a POU.
    /// </summary>
    public interface ICompilerContext : IDisposable
    {
        event EventHandler<EventArgs> Updated;

        IMessageLog2 MessageLog { get; }

        CompilerProject CompilerProject { get; }

        DataTypeWorksheet DataTypeWorksheet { get; }

        ProgramOrganizationUnit ProgramOrganizationUnit { get; }

        Method Method { get; }

        Resource Resource { get; }

        string WorksheetName { get; }

        IEnumerable<ProgramOrganizationUnit> GetAccessibleProgramOrganizationUnits();

        /// <summary>
        /// Two overloads take the variable either as a VariableLink or as a VariableReference and
        /// return its data type as text, the same form Variable.DataType uses.
        /// </summary>
        string GetDataTypeFromVariable(VariableLink variableLink);

        string GetDataTypeFromVariable(VariableReference variableReference);

        /// <summary>
        /// filterKinds is a params array, so a call may name any number of IecTypeKind values, none
        /// included.
        /// </summary>
        IEnumerable<IecType> GetDataTypes(params IecTypeKind[] filterKinds);

        IEnumerable<ProgramOrganizationUnit> GetFunctions();

        IEnumerable<string> GetValidInstancePaths();

        IEnumerable<PragmaDefinition> GetPragmaDefinitions();

        CompilerProjectNode GetNodeFromIdentifier(string identifier);

        /// <summary>
        /// The second overload takes a baseNode to look the identifier up from, in place of the
        /// context's own starting point.
        /// </summary>
        CompilerProjectNode GetNodeFromIdentifier(string identifier, CompilerProjectNode baseNode);

        CompilerProjectNode ResolveArrayDataType(ArrayDataType arrayDataType);

        IEnumerable<Variable> GetParameters(ProgramOrganizationUnit programOrganizationUnit);

        IEnumerable<Variable> GetVariables();
    }
}

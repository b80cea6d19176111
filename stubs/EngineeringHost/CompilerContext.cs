// Stand-in: the engineering program's compiler utilities (ICompilerUtilityService): the compiler
// context an editor asks about the POU of its worksheet, answered from the compiler project of
// the last build.
using System;
using System.Collections.Generic;
using System.Linq;
using Syritia.Compiler;
using Syritia.Compiler.Model;
using Syritia.Compiler.Model.NetworkGraph;
using Syritia.Compiler.Model.Pragma;
using Syritia.Compiler.Model.Statements;
using Syritia.Components;

namespace EngineeringHost
{
    internal class CompilerUtilities : ICompilerUtilityService
    {
        private readonly ICompilerManager compilerManager;

        public CompilerUtilities(ICompilerManager compilerManager)
        {
            this.compilerManager = compilerManager;
        }

        /// <summary>
        /// Null when the project has no such POU.
        /// </summary>
        public ICompilerContext CreateCompilerContext(CompilerProject compilerProject, string pouName, string methodName, MethodType methodType, string worksheetName, IMessageLog2 messageLog)
        {
            return compilerProject == null || compilerProject.ProgramOrganizationUnits[pouName] == null ? null
                : new CompilerContext(this.compilerManager, compilerProject, pouName, methodType, worksheetName, messageLog);
        }
    }

    /// <summary>
    /// The context follows the builds: after each it answers from the new compiler project and
    /// raises Updated. The ST compiler stand-in compiles no data type worksheets, resources,
    /// arrays or pragma definitions, so the queries for them find none.
    /// </summary>
    internal class CompilerContext : ICompilerContext
    {
        private readonly ICompilerManager compilerManager;

        private readonly string pouName;

        private readonly MethodType methodType;

        public CompilerContext(ICompilerManager compilerManager, CompilerProject compilerProject, string pouName, MethodType methodType, string worksheetName, IMessageLog2 messageLog)
        {
            this.compilerManager = compilerManager;
            this.CompilerProject = compilerProject;
            this.pouName = pouName;
            this.methodType = methodType;
            this.WorksheetName = worksheetName;
            this.MessageLog = messageLog;
            compilerManager.AfterCompile += this.CompilerManager_AfterCompile;
        }

        public event EventHandler<EventArgs> Updated;

        public IMessageLog2 MessageLog { get; private set; }

        public CompilerProject CompilerProject { get; private set; }

        public DataTypeWorksheet DataTypeWorksheet
        {
            get { return null; }
        }

        public ProgramOrganizationUnit ProgramOrganizationUnit
        {
            get { return this.CompilerProject.ProgramOrganizationUnits[this.pouName]; }
        }

        public Method Method
        {
            get { return this.ProgramOrganizationUnit?.Methods.FirstOrDefault(m => m.Type == this.methodType); }
        }

        public Resource Resource
        {
            get { return null; }
        }

        public string WorksheetName { get; private set; }

        /// <summary>
        /// The project's POUs and those of its libraries.
        /// </summary>
        public IEnumerable<ProgramOrganizationUnit> GetAccessibleProgramOrganizationUnits()
        {
            return this.CompilerProject.ProgramOrganizationUnits.Concat(this.CompilerProject.Libraries.SelectMany(l => l.ProgramOrganizationUnits));
        }

        public string GetDataTypeFromVariable(VariableLink variableLink)
        {
            var structured = variableLink as StructuredVariableLink;
            return structured == null ? this.DataTypeOf(this.ProgramOrganizationUnit, variableLink.Name)
                : this.DataTypeOf(this.Pou(this.GetDataTypeFromVariable(structured.Instance)), structured.FieldName);
        }

        public string GetDataTypeFromVariable(VariableReference variableReference)
        {
            var structured = variableReference as StructuredVariableReference;
            return structured == null ? this.DataTypeOf(this.ProgramOrganizationUnit, variableReference.Name)
                : this.DataTypeOf(this.Pou(this.GetDataTypeFromVariable(structured.Instance)), structured.FieldName);
        }

        /// <summary>
        /// The accessible POUs of the kinds asked for, or all.
        /// </summary>
        public IEnumerable<IecType> GetDataTypes(params IecTypeKind[] filterKinds)
        {
            return this.GetAccessibleProgramOrganizationUnits().Where(p => filterKinds.Length == 0 || filterKinds.Contains(p.IecTypeKind));
        }

        public IEnumerable<ProgramOrganizationUnit> GetFunctions()
        {
            return this.GetAccessibleProgramOrganizationUnits().Where(p => p.Kind == PouKind.Function);
        }

        /// <summary>
        /// The function block instances below the POU, e.g. "timer", "valve.timer".
        /// </summary>
        public IEnumerable<string> GetValidInstancePaths()
        {
            return this.InstancePaths(this.ProgramOrganizationUnit, string.Empty);
        }

        public IEnumerable<PragmaDefinition> GetPragmaDefinitions()
        {
            return new PragmaDefinition[0];
        }

        public CompilerProjectNode GetNodeFromIdentifier(string identifier)
        {
            return this.GetNodeFromIdentifier(identifier, this.ProgramOrganizationUnit);
        }

        /// <summary>
        /// A variable of the base POU, else an accessible POU.
        /// </summary>
        public CompilerProjectNode GetNodeFromIdentifier(string identifier, CompilerProjectNode baseNode)
        {
            return (CompilerProjectNode)Variables(baseNode as ProgramOrganizationUnit).FirstOrDefault(v => v.Name == identifier) ?? this.Pou(identifier);
        }

        public CompilerProjectNode ResolveArrayDataType(ArrayDataType arrayDataType)
        {
            return null;
        }

        /// <summary>
        /// The inputs, outputs and in-outs.
        /// </summary>
        public IEnumerable<Variable> GetParameters(ProgramOrganizationUnit programOrganizationUnit)
        {
            return Variables(programOrganizationUnit).Where(v => v.Kind == VariableKind.Input || v.Kind == VariableKind.Output || v.Kind == VariableKind.InputOutput);
        }

        public IEnumerable<Variable> GetVariables()
        {
            return Variables(this.ProgramOrganizationUnit);
        }

        public void Dispose()
        {
            this.compilerManager.AfterCompile -= this.CompilerManager_AfterCompile;
        }

        private static IEnumerable<Variable> Variables(ProgramOrganizationUnit pou)
        {
            return pou == null ? new Variable[0] : pou.VariableWorksheets.SelectMany(w => w.Variables);
        }

        private ProgramOrganizationUnit Pou(string name)
        {
            return this.GetAccessibleProgramOrganizationUnits().FirstOrDefault(p => p.Name == name);
        }

        private string DataTypeOf(ProgramOrganizationUnit pou, string variableName)
        {
            return Variables(pou).Where(v => v.Name == variableName).Select(v => v.DataType).FirstOrDefault();
        }

        private IEnumerable<string> InstancePaths(ProgramOrganizationUnit pou, string prefix)
        {
            return Variables(pou).Where(v => this.Pou(v.DataType)?.Kind == PouKind.FunctionBlock)
                .SelectMany(v => new[] { prefix + v.Name }.Concat(this.InstancePaths(this.Pou(v.DataType), prefix + v.Name + ".")));
        }

        private void CompilerManager_AfterCompile(object sender, EventArgs e)
        {
            this.CompilerProject = this.compilerManager.CurrentCompilerProject;
            this.Updated?.Invoke(this, EventArgs.Empty);
        }
    }
}

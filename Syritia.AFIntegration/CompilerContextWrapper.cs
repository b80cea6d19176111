/*
 * Presents a compiler context that is created lazily and can stand in with fallback values while
 * no real context can be built yet. InitCodeWorksheetContext stores a factory for the real context
 * and, if that factory cannot produce one yet, builds a minimal placeholder project holding one
 * POU, one method and one code worksheet. Every member first tries to obtain the real context and
 * forwards to it. Otherwise it returns the placeholder objects, empty collections or null. Each
 * AfterCompile event from the manager retries creation until it succeeds, and the Updated event
 * then tells listeners that real data is available.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Syritia.Compiler;
using Syritia.Components;
using Syritia.Compiler.Model;
using Syritia.Compiler.Model.Pragma;
using Syritia.Compiler.Model.NetworkGraph;
using Syritia.Compiler.Model.Statements;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// Callers must call InitCodeWorksheetContext before using any member; before that the factory
    /// is null, so every member except the event throws InvalidOperationException.
    /// </summary>
    class CompilerContextWrapper : ICompilerContext, IDisposable
    {
        private readonly ICompilerManager compilerManager;
        private readonly ICompilerUtilityService compilerUtilities;
        /// <summary>
        /// Set by InitCodeWorksheetContext; each call replaces it, but an already created context
        /// is kept.
        /// </summary>
        private Func<ICompilerContext> getCompilerContext;
        /// <summary>
        /// Stays null until the factory first succeeds, after which it is reused for the lifetime
        /// of the wrapper.
        /// </summary>
        private ICompilerContext internalCompilerContext;
        private readonly string worksheetName;
        private readonly IMessageLog2 messageLog;

        // Dummy values which are returned from the compiler context, if no context is available.
        // This values are necessary, since the set of functions are used, when no UIProject is available
        private CompilerProject dummyCompilerProject = null;

        private DataTypeWorksheet dummyDataTypeWorksheet = null;
        private ProgramOrganizationUnit dummyProgramOrganizationUnit = null;
        private Method dummyMethod = null;
        private Resource dummyResource = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompilerContextWrapper"/> class.
        /// This constructor is used, if the CompilerContext does not exist yet.
        /// </summary>
        /// <param name="compilerManager">The compiler manager.</param>
        /// <param name="compilerUtilities">The compiler utilities.</param>
        public CompilerContextWrapper(ICompilerManager compilerManager, ICompilerUtilityService compilerUtilities, string worksheetName, IMessageLog2 messageLog)
        {
            this.compilerManager = compilerManager;
            this.compilerUtilities = compilerUtilities;
            this.worksheetName = worksheetName;
            this.messageLog = messageLog;

            // The subscription stays active until a compile produces a usable context or the
            // wrapper is disposed.
            this.compilerManager.AfterCompile += new EventHandler<EventArgs>(CompilerManager_AfterCompile);
        }

        ~CompilerContextWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Initializes the context with generic values.
        /// This function is necessary, if the context is used outside the SYRITIA.
        /// The pouKind option is not used by every node.
        /// </summary>
        /// <param name="pouName">Name of the pou.</param>
        /// <param name="pouKindString">The pou kind string.</param>
        public void InitCodeWorksheetContext(string pouName, string pouKindString)
        {
            // The lambda reads the manager's CurrentCompilerProject only when it is invoked, so a
            // later attempt can succeed once a project exists.
            getCompilerContext = () => this.compilerUtilities.CreateCompilerContext(this.compilerManager.CurrentCompilerProject, pouName, string.Empty, MethodType.CodeWorksheet, this.worksheetName, this.messageLog);

            // Init dummy values, which are returned, when no context is available.
            if (!CheckForCompilerContext(false) && this.dummyCompilerProject == null)
            {
                // The method holds a worksheet named after the constructor's worksheetName, the
                // same name WorksheetName falls back to.
                dummyMethod = new Method(MethodType.CodeWorksheet);
                dummyMethod.CodeWorksheets.Add(new CodeWorksheet(this.worksheetName));

                dummyProgramOrganizationUnit = new ProgramOrganizationUnit(pouName, GetPouKindFromString(pouKindString));
                dummyProgramOrganizationUnit.Methods.Add(dummyMethod);

                dummyCompilerProject = new CompilerProject();
                dummyCompilerProject.ProgramOrganizationUnits.Add(dummyProgramOrganizationUnit);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool CheckForCompilerContext(bool checkForInitialization)
        {
            var operative = false;

            if (this.internalCompilerContext == null)
            {
                try
                {
                    // Any failure, including a call on a null factory before Init, is treated as
                    // "not available yet" and leaves the field null for a later retry.
                    this.internalCompilerContext = getCompilerContext();
                }
                catch (Exception)
                {
                }

                if (this.internalCompilerContext != null)
                {
                    // This subscribes only once, because this block runs only while the field is
                    // still null.
                    internalCompilerContext.Updated += CompilerContextWrapper_Updated;
                }
            }

            if (this.internalCompilerContext != null)
            {
                operative = true;
            }
            else if (checkForInitialization && this.dummyCompilerProject == null)
            {
                throw new InvalidOperationException("The context instance is not initialized.");
            }

            return operative;
        }

        private void CompilerContextWrapper_Updated(object sender, EventArgs e)
        {
            OnUpdated();
        }

        private void CompilerManager_AfterCompile(object sender, EventArgs e)
        {
            // Without checkForInitialization, a compile that completes before
            // InitCodeWorksheetContext leaves the wrapper waiting for a later one instead of
            // throwing inside the AfterCompile handler.
            var checkResult = CheckForCompilerContext(false);

            if (checkResult)
            {
                // Once a context exists, further compiles need not retry, so the handler detaches
                // itself.
                this.compilerManager.AfterCompile -= new EventHandler<EventArgs>(CompilerManager_AfterCompile);
                // This lets consumers that read placeholder values re-query and now receive data
                // from the real context.
                OnUpdated();
            }
        }

        protected void OnUpdated()
        {
            if (this.Updated != null)
            {
                this.Updated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other string, such as "function" or null,
        /// yields default(PouKind).
        /// </summary>
        private static PouKind GetPouKindFromString(string pouKindString)
        {
            PouKind pouKind = default(PouKind);

            switch (pouKindString)
            {
                case "Function":
                    pouKind = PouKind.Function;
                    break;
                case "FunctionBlock":
                    pouKind = PouKind.FunctionBlock;
                    break;
                case "Program":
                    pouKind = PouKind.Program;
                    break;
            }

            return pouKind;
        }

        public IEnumerable<ProgramOrganizationUnit> GetAccessibleProgramOrganizationUnits()
        {
            // The empty-array branch is reached only when a placeholder project exists, because
            // the true flag throws otherwise. The same pattern applies to every member below.
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetAccessibleProgramOrganizationUnits() : new ProgramOrganizationUnit[] { };
        }

        public string GetDataTypeFromVariable(VariableLink variableLink)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetDataTypeFromVariable(variableLink) : string.Empty;
        }

        public string GetDataTypeFromVariable(VariableReference variableReference)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetDataTypeFromVariable(variableReference) : string.Empty;
        }

        public IEnumerable<IecType> GetDataTypes(params IecTypeKind[] filterKinds)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetDataTypes(filterKinds) : new IecType[] { };
        }

        public IEnumerable<ProgramOrganizationUnit> GetFunctions()
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetFunctions() : new ProgramOrganizationUnit[] { };
        }

        public IEnumerable<string> GetValidInstancePaths()
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetValidInstancePaths() : new string[] { };
        }

        public IMessageLog2 MessageLog
        {
            // Without a real context, messages go to the log passed to the constructor.
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.MessageLog : this.messageLog; }
        }

        public CompilerProject CompilerProject
        {
            // This is the placeholder project from InitCodeWorksheetContext, whose POU and method
            // are the same instances returned by the ProgramOrganizationUnit and Method
            // properties.
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.CompilerProject : this.dummyCompilerProject; }
        }

        public DataTypeWorksheet DataTypeWorksheet
        {
            // Nothing in this class assigns the fallback value, so this returns null without a
            // real context.
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.DataTypeWorksheet : this.dummyDataTypeWorksheet; }
        }

        public ProgramOrganizationUnit ProgramOrganizationUnit
        {
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.ProgramOrganizationUnit : this.dummyProgramOrganizationUnit; }
        }

        public Method Method
        {
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.Method : this.dummyMethod; }
        }

        public Resource Resource
        {
            // Like DataTypeWorksheet, the fallback here is an unassigned field and therefore null.
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.Resource : this.dummyResource; }
        }

        public string WorksheetName
        {
            get { return (CheckForCompilerContext(true)) ? this.internalCompilerContext.WorksheetName : this.worksheetName; }
        }

        public IEnumerable<PragmaDefinition> GetPragmaDefinitions()
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetPragmaDefinitions() : new PragmaDefinition[] { };
        }

        public CompilerProjectNode GetNodeFromIdentifier(string identifier)
        {
            // Null means "no context"; callers cannot tell this apart from an unresolved
            // identifier.
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetNodeFromIdentifier(identifier) : null;
        }

        public CompilerProjectNode GetNodeFromIdentifier(string identifier, CompilerProjectNode baseNode)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetNodeFromIdentifier(identifier, baseNode) : null;
        }

        public CompilerProjectNode ResolveArrayDataType(ArrayDataType arrayDataType)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.ResolveArrayDataType(arrayDataType) : null;
        }

        public IEnumerable<Variable> GetParameters(ProgramOrganizationUnit programOrganizationUnit)
        {
            return (CheckForCompilerContext(true)) ? this.internalCompilerContext.GetParameters(programOrganizationUnit) : new Variable[] { };
        }

        public IEnumerable<Variable> GetVariables()
        {
            return(CheckForCompilerContext(true)) ? this.internalCompilerContext.GetVariables() : new Variable[] { };
        }

        #region IDisposable Member

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, as from the finalizer, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching is harmless even if the handler already removed itself after a
                // successful compile.
                this.compilerManager.AfterCompile -= new EventHandler<EventArgs>(CompilerManager_AfterCompile);

                if (internalCompilerContext != null)
                {
                    // Unsubscribing first prevents the disposed context from raising Updated
                    // through this wrapper. The cast requires the created context to implement
                    // IDisposable; otherwise it throws InvalidCastException.
                    internalCompilerContext.Updated -= CompilerContextWrapper_Updated;
                    ((IDisposable)internalCompilerContext).Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// It is raised both when AfterCompile first yields a context and whenever the wrapped
        /// context raises its own Updated event.
        /// </summary>
        public event EventHandler<EventArgs> Updated;

    }
}

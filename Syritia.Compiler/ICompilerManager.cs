using System;
using System.Collections.Generic;
using System.ComponentModel;
using Syritia.Compiler.Model;
using Syritia.Components;

namespace Syritia.Compiler
{
    public enum CompilerState
    {
        Idle,
        Compiling
    }

    /// <summary>
    /// The build engine: builds targets of the open project one after another.
    /// </summary>
    public interface ICompilerManager
    {
        /// <summary>
        /// Raised before a build starts; a handler may cancel it.
        /// </summary>
        event CancelEventHandler BeforeCompile;

        event EventHandler<EventArgs> AfterCompile;

        /// <summary>
        /// The project of the last build, or null.
        /// </summary>
        CompilerProject CurrentCompilerProject { get; }

        CompilerState CurrentState { get; }

        /// <summary>
        /// The target being built, or null.
        /// </summary>
        string CurrentBuild { get; }

        /// <summary>
        /// Queues a build of a target writing into a log; properties, if any, are added to the
        /// project's.
        /// </summary>
        IAsyncResult BeginBuild(string target, IMessageLog2 messageLog, IDictionary<string, string> properties, AsyncCallback callback, object state);

        /// <summary>
        /// Waits for the build and returns whether it succeeded.
        /// </summary>
        bool EndBuild(IAsyncResult result);

        void SuspendBuildQueue();

        void ResumeBuildQueue();

        void CancelCurrentBuild();

        /// <summary>
        /// Drops the queued builds of a target.
        /// </summary>
        void ClearBuildQueue(string target);
    }

    public interface ICompilerUtilityService
    {
        ICompilerContext CreateCompilerContext(CompilerProject compilerProject, string pouName, string methodName, MethodType methodType, string worksheetName, IMessageLog2 messageLog);
    }
}

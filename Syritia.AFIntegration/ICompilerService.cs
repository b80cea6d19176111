using Syritia.Components;

namespace Syritia.AFIntegration {
    /// <summary>
    /// Defines the general ICompilerService Interface to the Compiler Framework Services
    /// </summary>
    public interface ICompilerService {
        #region Properties

        /// <summary>
        /// The build messagelog that contains the error messages from the last compilation...
        /// </summary>
        IMessageLog2 BuildMessageLog { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Starts the compiler(i.e. the compiler service)
        /// </summary>
        /// <param name="target">the target device</param>
        void StartCompiler(string target);

        /// <summary>
        /// Cancels currently background compiler error check
        /// </summary>
        void CancelBackgroundCompiler();

        /// <summary>
        /// Synchronous compile of the current project
        /// </summary>
        /// <param name="target">the target device</param>
        /// <returns>true if succeeded</returns>
        bool Compile(string target); 
        #endregion
    } // end of ICompilerService Interface
} // end of ns

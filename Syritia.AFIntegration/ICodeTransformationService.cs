using Syritia.Compiler.Model;

namespace Syritia.AFIntegration {
    /// <summary>
    /// Interface to a service that transforms a code worksheet in an executable
    /// code worksheet
    /// </summary>
    public interface ICodeTransformationService {
        /// <summary>
        /// Returns the transformed worksheet for the given code worksheet.
        /// </summary>
        CodeWorksheet TransformToNetworkGraph(CodeWorksheet worksheet);
    } // end of ICodeTransformationService Interface
} // end of ns

namespace Syritia.ST.CommonServices
{
    /// <summary>
    /// The safety editor's access to the engineering program's services.
    /// </summary>
    public interface IAFIntegrationHelper
    {
        ISolutionManager SolutionManager { get; }
    }

    /// <summary>
    /// The solutions of the engineering program as the safety editor sees them.
    /// </summary>
    public interface ISolutionManager
    {
        /// <summary>
        /// The file of the active solution.
        /// </summary>
        string ActiveSolutionPath { get; }
    }
}

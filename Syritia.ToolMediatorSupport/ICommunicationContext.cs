/*
 * Service provider from IOnlineHelperService.GetCommunicationContext that raises
 * DebuggingModeChange with a resource node.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;

    public interface ICommunicationContext : IServiceProvider
    {
        event EventHandler<DebuggingModeChangeEventArgs> DebuggingModeChange;
    }
}

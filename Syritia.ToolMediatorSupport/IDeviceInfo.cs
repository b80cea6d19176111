/*
 * Dumpable device view listed by IUsageContextInfo.EndpointDevicesInfo: identity, version and
 * communication strings, a connection flag, string attributes and loaded-assembly strings.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;
    using System.Collections.Generic;

    public interface IDeviceInfo : IDumpable
    {
        string Name { get; }

        string TypeSpecification { get; }

        string Version { get; }

        string CommunicationInfo { get; }

        bool IsConnected { get; }

        IDictionary<string, string> AttributeValues { get; }

        IEnumerable<string> LoadedAssemblyInfoStrings { get; }
    }
}

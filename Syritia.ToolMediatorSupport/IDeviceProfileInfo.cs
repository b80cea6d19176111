/*
 * Dumpable profile data reached through IResourceInfo: the parent's name and Version, plus string
 * attribute pairs.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;
    using System.Collections.Generic;

    public interface IDeviceProfileInfo : IDumpable
    {
        string ParentName { get; }

        Version ParentVersion { get; }

        IDictionary<string, string> AttributeValues { get; }
    }
}

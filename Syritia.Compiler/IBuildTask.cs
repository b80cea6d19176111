using System;
using System.Collections.Generic;
using Syritia.Components;

namespace Syritia.Compiler
{
    /// <summary>
    /// A step of a build target.
    /// </summary>
    public interface IBuildTask
    {
        /// <summary>
        /// Runs the step; false fails the build.
        /// </summary>
        bool Execute(IBuildContext buildContext);
    }

    /// <summary>
    /// What a build task sees of a running build; GetService answers the build's services.
    /// </summary>
    public interface IBuildContext : IServiceProvider
    {
        /// <summary>
        /// The build's items by item type.
        /// </summary>
        IDictionary<string, IList<BuildItem>> Items { get; }

        /// <summary>
        /// The task's parameters from the target, e.g. the items of a type as BuildItem[].
        /// </summary>
        IDictionary<string, object> InputParameters { get; }

        IDictionary<string, string> Properties { get; }

        IMessageLog2 MessageLog { get; }

        /// <summary>
        /// Adds an output item under its item type.
        /// </summary>
        void AddItem(BuildItem item);
    }

    /// <summary>
    /// What the open project gives a build: its items, targets, imports and properties.
    /// </summary>
    public interface IBuildInformationService
    {
        IList<BuildItem> GetBuildItems();

        IList<string> GetDefaultTargets();

        IList<string> GetImports();

        IDictionary<string, string> GetProperties();

        /// <summary>
        /// Sets the item's Data to the stream of its content.
        /// </summary>
        void QueryBuildItemData(BuildItem buildItem);
    }
}

/*
 * Event data for ICommunicationContext.DebuggingModeChange; it carries the resource ContentNode,
 * which is fixed when the object is constructed.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;

    using Syritia.Project;

    public class DebuggingModeChangeEventArgs : EventArgs
    {
        public DebuggingModeChangeEventArgs(ContentNode resourceNode)
        {
            ResourceNode = resourceNode;
        }

        public ContentNode ResourceNode { get; private set; }
    }
}

/*
 * Entry in a template category: display name, template type, icon name and its ContentNode.
 */
namespace Syritia.ToolMediatorSupport
{
    using Syritia.Project;

    public interface ISolutionTemplateDescription
    {
        string DisplayName { get; }

        string TemplateType { get; }

        string IconName { get; }

        ContentNode ContentNode { get; }
    }
}

/*
 * Wraps an ISolution with system and display names, a culture, a project-template flag and the
 * root of its category tree.
 */
namespace Syritia.ToolMediatorSupport
{
    using Syritia.Project;

    public interface ISolutionTemplate
    {
        string SystemName { get; }

        string DisplayName { get; }

        string Culture { get; }

        bool IsProjectTemplate { get; }

        ISolution Solution { get; }

        ISolutionTemplateCategory RootCategory { get; }
    }
}

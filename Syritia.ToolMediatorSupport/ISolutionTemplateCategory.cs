/*
 * Node of the template category tree: names, the template descriptions at this level, and child
 * categories.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.Collections.Generic;

    public interface ISolutionTemplateCategory
    {
        string SystemName { get; }

        string DisplayName { get; }
  
        IList<ISolutionTemplateDescription> TemplateDescriptions { get; }

        IList<ISolutionTemplateCategory> Subcategories { get; }
    }
}

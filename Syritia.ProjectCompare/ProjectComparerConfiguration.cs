using System.Xml.Serialization;

using Syritia.Components;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Configuration options for SYRITIA Project Compare.
    /// </summary>
    [XmlRoot("ProjectComparer")]
    public class ProjectComparerConfiguration : SyritiaComponentConfigurationListItem
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProjectComparerConfiguration()
        {
            // Types starts empty rather than null so TypeNames can split it without a null check
            // when the attribute is absent.
            this.Types = string.Empty;
        }

        /// <summary>
        /// The list of recognized types.
        /// </summary>
        [SyritiaConfigurationKey]
        [XmlAttribute()]
        public string Types
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the component that implements the project comparer.
        /// </summary>
        [System.ComponentModel.Description("Name of the component that implements the project comparer.")]
        [XmlAttribute()]
        [System.ComponentModel.TypeConverter("Syritia.Components.Design.SyritiaComponentNameConverter, Syritia.Components.Design")]
        public string ComponentName
        {
            get;
            set;
        }

        /// <summary>
        /// The list of supported type names.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> TypeNames
        {
            get
            {
                // Splitting on single spaces with RemoveEmptyEntries means repeated or edge spaces
                // add no blank names, and an empty Types yields an empty sequence. Tabs or commas
                // are not separators, so "A,B" stays one name.
                return Types.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}

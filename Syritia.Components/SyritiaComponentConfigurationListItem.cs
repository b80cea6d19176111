using System;
using System.Xml.Serialization;

namespace Syritia.Components
{
    /// <summary>
    /// Base of the configuration items, each read from its XML element.
    /// </summary>
    public abstract class SyritiaComponentConfigurationListItem
    {
        /// <summary>
        /// The configuration key under which the item is listed.
        /// </summary>
        [XmlIgnore]
        public string Key { get; set; }

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// Marks the property that tells the items of one list apart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SyritiaConfigurationKeyAttribute : Attribute
    {
    }
}

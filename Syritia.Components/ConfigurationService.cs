/*
 * Deserializes configuration items lazily: each enumeration of ReadConfigurationList walks the
 * matching items again and builds new objects, and ReadConfiguration stops after the first match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Syritia.Components
{
    /// <summary>
    /// Reads the items of the "configuration" list: each item names its key and type and holds the
    /// item's XML element.
    /// </summary>
    internal class ConfigurationService : ISyritiaConfigurationService
    {
        private readonly XmlElement configuration;

        public ConfigurationService(XmlElement configuration)
        {
            this.configuration = configuration;
        }

        public object ReadConfiguration(string key)
        {
            return this.ReadConfigurationList(key).FirstOrDefault();
        }

        public IEnumerable<object> ReadConfigurationList(string key)
        {
            var list = this.configuration == null ? null : this.configuration["configuration"];
            if (list == null)
            {
                // No configuration or no configuration list gives an empty sequence, so
                // ReadConfiguration returns null.
                yield break;
            }

            foreach (var item in list.ChildNodes.OfType<XmlElement>().Where(e => e.GetAttribute("key") == key))
            {
                // An unknown type name throws here, as does an item without a child element in the
                // next line.
                var type = Type.GetType(item.GetAttribute("type"), true);
                var element = item.ChildNodes.OfType<XmlElement>().First();
                var value = new XmlSerializer(type).Deserialize(new XmlNodeReader(element));
                var listItem = value as SyritiaComponentConfigurationListItem;
                if (listItem != null)
                {
                    // Key is XmlIgnore, so it is filled in here from the key that matched.
                    listItem.Key = key;
                }

                yield return value;
            }
        }
    }
}

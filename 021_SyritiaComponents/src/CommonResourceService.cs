using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace Syritia.Components
{
    /// <summary>
    /// Serves the keys of the string resources that the "resources" list names, the first
    /// resource holding a key wins.
    /// </summary>
    internal class CommonResourceService : ICommonResourceService2
    {
        private readonly List<ResourceManager> resources = new List<ResourceManager>();

        public CommonResourceService(XmlElement configuration)
        {
            var list = configuration == null ? null : configuration["resources"];
            if (list != null)
            {
                foreach (var element in list.ChildNodes.OfType<XmlElement>())
                {
                    var assembly = Assembly.Load(element.GetAttribute("assembly"));
                    this.resources.Add(new ResourceManager(element.GetAttribute("name"), assembly));
                }
            }
        }

        public string GetString(string id)
        {
            return this.GetString(id, CultureInfo.CurrentUICulture);
        }

        public string GetString(string id, CultureInfo culture)
        {
            return this.resources.Select(r => r.GetString(id, culture)).FirstOrDefault(s => s != null);
        }
    }
}

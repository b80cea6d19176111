/*
 * Loads the configured resource entries once in the constructor and answers lookups from two
 * lists: string resource managers for texts, and name and assembly pairs for embedded icons and
 * images. Every overload funnels into GetString(id, culture), GetIcon(id, width, height,
 * throwIfNotFound) or GetImage(id, throwIfNotFound), and the culture is passed on only for texts.
 * Found turns a null result into an exception when the caller asks for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace Syritia.Components
{
    /// <summary>
    /// Serves the resources that the "resources" list names (name, assembly): the keys of the
    /// string resource "name.resources", the first resource holding a key wins, and the icons and
    /// images embedded in the assembly as "name.&lt;id&gt;.ico" and "name.&lt;id&gt;.png".
    /// </summary>
    internal class CommonResourceService : ICommonResourceService2
    {
        /// <summary>
        /// Only the entries whose assembly holds a manifest resource "name.resources", in
        /// configuration order, which is also the search order of GetString.
        /// </summary>
        private readonly List<ResourceManager> resources = new List<ResourceManager>();

        /// <summary>
        /// Every configured entry, with or without texts; OpenFile searches these.
        /// </summary>
        private readonly List<KeyValuePair<string, Assembly>> files = new List<KeyValuePair<string, Assembly>>();

        public CommonResourceService(XmlElement configuration)
        {
            // Without a configuration or a resources list both lists stay empty and every lookup
            // yields null.
            var list = configuration == null ? null : configuration["resources"];
            if (list != null)
            {
                foreach (var element in list.ChildNodes.OfType<XmlElement>())
                {
                    // A failing load throws out of the constructor, so one bad entry stops the
                    // framework's construction.
                    var assembly = Assembly.Load(element.GetAttribute("assembly"));
                    var name = element.GetAttribute("name");
                    this.files.Add(new KeyValuePair<string, Assembly>(name, assembly));
                    if (assembly.GetManifestResourceInfo(name + ".resources") != null)
                    {
                        this.resources.Add(new ResourceManager(name, assembly));
                    }
                }
            }
        }

        public string GetString(string id)
        {
            return this.GetString(id, CultureInfo.CurrentUICulture);
        }

        public string GetString(string id, CultureInfo culture)
        {
            // Select is lazy, so managers after the first hit are not queried; if none has the key
            // the result is null.
            return this.resources.Select(r => r.GetString(id, culture)).FirstOrDefault(s => s != null);
        }

        public string GetString(string id, string defaultValue)
        {
            // A null result, not an empty string, brings in the default.
            return this.GetString(id) ?? defaultValue;
        }

        public string GetString(string id, string defaultValue, CultureInfo culture)
        {
            return this.GetString(id, culture) ?? defaultValue;
        }

        public string GetString(string id, bool throwIfNotFound)
        {
            return this.GetString(id, throwIfNotFound, CultureInfo.CurrentUICulture);
        }

        public string GetString(string id, bool throwIfNotFound, CultureInfo culture)
        {
            return Found(this.GetString(id, culture), id, throwIfNotFound);
        }

        public Icon GetIcon(string id)
        {
            return this.GetIcon(id, 0, 0, false);
        }

        public Icon GetIcon(string id, CultureInfo culture)
        {
            return this.GetIcon(id, 0, 0, false);
        }

        public Icon GetIcon(string id, bool throwIfNotFound)
        {
            return this.GetIcon(id, 0, 0, throwIfNotFound);
        }

        public Icon GetIcon(string id, bool throwIfNotFound, CultureInfo culture)
        {
            return this.GetIcon(id, 0, 0, throwIfNotFound);
        }

        public Icon GetIcon(string id, int width, int height)
        {
            return this.GetIcon(id, width, height, false);
        }

        public Icon GetIcon(string id, int width, int height, CultureInfo culture)
        {
            return this.GetIcon(id, width, height, false);
        }

        /// <summary>
        /// A size of 0 takes the icon's first image.
        /// </summary>
        public Icon GetIcon(string id, int width, int height, bool throwIfNotFound)
        {
            using (var stream = this.OpenFile(id, ".ico"))
            {
                return Found(stream == null ? null : width == 0 || height == 0 ? new Icon(stream) : new Icon(stream, width, height), id, throwIfNotFound);
            }
        }

        public Icon GetIcon(string id, int width, int height, bool throwIfNotFound, CultureInfo culture)
        {
            return this.GetIcon(id, width, height, throwIfNotFound);
        }

        public Image GetImage(string id)
        {
            return this.GetImage(id, false);
        }

        public Image GetImage(string id, CultureInfo culture)
        {
            return this.GetImage(id, false);
        }

        /// <summary>
        /// A copy of the embedded image, which needs no stream.
        /// </summary>
        public Image GetImage(string id, bool throwIfNotFound)
        {
            using (var stream = this.OpenFile(id, ".png"))
            using (var image = stream == null ? null : new Bitmap(stream))
            {
                // Both using statements accept null; the temporary bitmap and the stream are
                // disposed once the copy exists.
                return Found(image == null ? null : new Bitmap(image), id, throwIfNotFound);
            }
        }

        public Image GetImage(string id, bool throwIfNotFound, CultureInfo culture)
        {
            return this.GetImage(id, throwIfNotFound);
        }

        private static T Found<T>(T resource, string id, bool throwIfNotFound)
        {
            // Only a missing resource with throwIfNotFound set throws; otherwise null passes
            // through.
            if (resource == null && throwIfNotFound)
            {
                throw new MissingManifestResourceException("There is no resource '" + id + "'.");
            }

            return resource;
        }

        /// <summary>
        /// The embedded file of an id "name" or "name@resource", or null.
        /// </summary>
        private Stream OpenFile(string id, string extension)
        {
            var parts = id.Split('@');
            return this.files.Where(f => parts.Length == 1 || f.Key == parts[1])
                .Select(f => f.Value.GetManifestResourceStream(f.Key + "." + parts[0] + extension)).FirstOrDefault(s => s != null);
        }
    }
}

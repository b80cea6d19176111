/*
 * Routes comparisons to the IProjectComparer that the configuration names for a type, builds the
 * tree and sequence difference helpers, and turns edit scripts into XML and back. Initialize must
 * run first, since Compare and CanCompare search the loaded configuration list through
 * findComparer. Saving writes each script as an EditScript element with its entries nested as
 * child elements, and loading rebuilds the same tree recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Syritia.Components;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Hands a comparison to the IProjectComparer component that the ProjectComparer
    /// configuration items name for the type, and offers the tree and sequence algorithms.
    /// </summary>
    public class CompareManager : SyritiaComponent, ICompareManagerService
    {
        /// <summary>
        /// Null until Initialize runs; only ProjectComparerConfiguration items are kept, in stored
        /// order, so an earlier item wins when two name the same type.
        /// </summary>
        private List<ProjectComparerConfiguration> configurations;

        public override void Initialize()
        {
            var configurationService = this.GetService<ISyritiaConfigurationService>();
            this.configurations = configurationService.ReadConfigurationList("ProjectComparer").OfType<ProjectComparerConfiguration>().ToList();
        }

        public EditScript Compare(object source, object reference, string type)
        {
            var comparer = this.findComparer(type);
            if (comparer == null)
            {
                throw new NotSupportedException("No project comparer is configured for the type '" + type + "'.");
            }

            // The result is stamped with the requested type, overwriting any Type the comparer
            // set.
            var script = comparer.Compare(source, reference);
            script.Type = type;
            return script;
        }

        public bool CanCompare(string type)
        {
            return this.findComparer(type) != null;
        }

        public ITreeDifferenceComputer<T> CreateTreeDifferenceComputer<T>(ITreeNodeAccessor<T> accessor)
        {
            return new TreeDifferenceComputer<T>(accessor);
        }

        public ISequenceDistance<T> ComputeSequenceDistance<T>(IEnumerable<T> source, IEnumerable<T> reference, Func<T, T, bool> equals)
        {
            return this.ComputeSequenceDistance(source, reference, equals, CompareOptions.None);
        }

        public ISequenceDistance<T> ComputeSequenceDistance<T>(IEnumerable<T> source, IEnumerable<T> reference, Func<T, T, bool> equals, CompareOptions options)
        {
            return new SequenceDistance<T>(source, reference, equals);
        }

        public EditScript LoadScript(Stream stream)
        {
            return readScript(XDocument.Load(stream).Root);
        }

        public void SaveScript(EditScript script, Stream stream)
        {
            new XDocument(writeScript(script)).Save(stream);
        }

        private IProjectComparer findComparer(string type)
        {
            // Lazy: components are fetched only for items whose TypeNames contain the type,
            // stopping at the first that is an IProjectComparer; an absent component or one of
            // another kind is skipped. Null when none fits.
            return this.configurations
                .Where(c => c.TypeNames.Contains(type))
                .Select(c => this.ComponentFramework.GetComponent(c.ComponentName) as IProjectComparer)
                .FirstOrDefault(c => c != null);
        }

        private static XElement writeScript(EditScript script)
        {
            // A null argument adds no attribute, so optional fields are simply absent; URIs keep
            // their OriginalString, so a relative id such as "12#7" is written unchanged.
            return new XElement(
                "EditScript",
                new XAttribute("EditType", script.EditType),
                new XAttribute("Quality", script.Quality),
                script.Description == null ? null : new XAttribute("Description", script.Description),
                script.Type == null ? null : new XAttribute("Type", script.Type),
                script.Location.Source == null ? null : new XAttribute("Source", script.Location.Source.OriginalString),
                script.Location.Reference == null ? null : new XAttribute("Reference", script.Location.Reference.OriginalString),
                script.Entries.Select(writeScript));
        }

        private static EditScript readScript(XElement element)
        {
            // A missing EditType or Quality attribute makes Enum.Parse throw; the other attributes
            // may be absent and read as null.
            var script = new EditScript
            {
                EditType = (EditType)Enum.Parse(typeof(EditType), (string)element.Attribute("EditType")),
                Quality = (EditQuality)Enum.Parse(typeof(EditQuality), (string)element.Attribute("Quality")),
                Description = (string)element.Attribute("Description"),
                Type = (string)element.Attribute("Type"),
                Location = new EditLocation(readUri(element.Attribute("Source")), readUri(element.Attribute("Reference")))
            };
            // Child EditScript elements become entries recursively, and AddRange sets each entry's
            // Parent.
            script.AddRange(element.Elements("EditScript").Select(readScript));
            return script;
        }

        private static Uri readUri(XAttribute attribute)
        {
            // RelativeOrAbsolute accepts both node URIs and relative object ids.
            return attribute == null ? null : new Uri(attribute.Value, UriKind.RelativeOrAbsolute);
        }
    }
}

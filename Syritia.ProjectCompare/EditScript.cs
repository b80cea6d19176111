using System;
using System.Collections.Generic;
using System.Linq;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// One edit of a comparison and the edits below it: the root is the whole comparison, its
    /// entries the differences of the compared objects.
    /// </summary>
    public class EditScript
    {
        private readonly List<EditScript> entries = new List<EditScript>();

        public EditScript()
        {
            this.Location = new EditLocation();
        }

        public EditType EditType { get; set; }

        public EditQuality Quality { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The type of the compared objects, e.g. "solution" or ".fbd".
        /// </summary>
        public string Type { get; set; }

        public EditLocation Location { get; set; }

        public EditScript Parent { get; private set; }

        public IEnumerable<EditScript> Entries
        {
            get { return this.entries; }
        }

        public int Count
        {
            get { return this.entries.Count; }
        }

        public void Add(EditScript entry)
        {
            entry.Parent = this;
            this.entries.Add(entry);
        }

        public void AddRange(IEnumerable<EditScript> entries)
        {
            foreach (var entry in entries.ToList())
            {
                this.Add(entry);
            }
        }

        /// <summary>
        /// A copy without the entries.
        /// </summary>
        public EditScript Clone()
        {
            return new EditScript
            {
                EditType = this.EditType,
                Quality = this.Quality,
                Description = this.Description,
                Type = this.Type,
                Location = new EditLocation(this.Location.Source, this.Location.Reference)
            };
        }

        /// <summary>
        /// A copy with copies of all entries.
        /// </summary>
        public EditScript CloneDeep()
        {
            var clone = this.Clone();
            foreach (var entry in this.entries)
            {
                clone.Add(entry.CloneDeep());
            }

            return clone;
        }

        /// <summary>
        /// The script itself and all entries below it, parents before children.
        /// </summary>
        public IEnumerable<EditScript> Descendants()
        {
            yield return this;
            foreach (var descendant in this.entries.SelectMany(e => e.Descendants()))
            {
                yield return descendant;
            }
        }

        public override string ToString()
        {
            return this.Description;
        }
    }

    /// <summary>
    /// Where an edit applies: the object in the source and in the reference. Entries of the
    /// solution compare hold node URIs, entries inside a worksheet relative object ids such as
    /// "12" or "12#7".
    /// </summary>
    public class EditLocation
    {
        public EditLocation()
        {
        }

        public EditLocation(Uri source, Uri reference)
        {
            this.Source = source;
            this.Reference = reference;
        }

        public Uri Source { get; set; }

        public Uri Reference { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace Syritia.Compiler
{
    /// <summary>
    /// An item a build works on: its type and name, where it comes from, its data and its
    /// metadata.
    /// </summary>
    public class BuildItem
    {
        public BuildItem(string buildItemType, string name)
        {
            this.BuildItemType = buildItemType;
            this.Name = name;
            this.MetaData = new Dictionary<string, string>();
            this.UserData = new Dictionary<string, object>();
        }

        public string BuildItemType { get; private set; }

        public string Name { get; private set; }

        public Uri Uri { get; set; }

        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// The item's content, e.g. a source stream, a compiled worksheet or a compiler project.
        /// </summary>
        public object Data { get; set; }

        public IDictionary<string, string> MetaData { get; private set; }

        /// <summary>
        /// Values build tasks attach for later tasks.
        /// </summary>
        public IDictionary<string, object> UserData { get; private set; }
    }

    /// <summary>
    /// A node of the project tree as a build sees it.
    /// </summary>
    public class ContentNodeDescription
    {
        public ContentNodeDescription(string name, string type, ContentNodeDescription parent, Uri uri)
        {
            this.Name = name;
            this.Type = type;
            this.Parent = parent;
            this.Uri = uri;
            this.Childs = new List<ContentNodeDescription>();
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public ContentNodeDescription Parent { get; private set; }

        public Uri Uri { get; private set; }

        public IList<ContentNodeDescription> Childs { get; private set; }
    }
}

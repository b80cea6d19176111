using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model
{
    /// <summary>
    /// A node of the compiler's object model: name, parent, source position and user data.
    /// </summary>
    [Serializable]
    public class CompilerProjectNode
    {
        public CompilerProjectNode()
        {
            this.UserData = new Dictionary<string, object>();
        }

        public string Name { get; set; }

        public CompilerProjectNode Parent { get; set; }

        /// <summary>
        /// The node's range of the source; SourceLabel.Empty when it has none.
        /// </summary>
        public SourceLabel SourceLabel { get; set; } = SourceLabel.Empty;

        public IDictionary<string, object> UserData { get; private set; }

        /// <summary>
        /// The user data value of a key, or null when the key is absent.
        /// </summary>
        public object GetUserDataValue(string key)
        {
            object value;
            this.UserData.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// A copy of the node that shares its children and has its own user data.
        /// </summary>
        public object Clone()
        {
            var clone = (CompilerProjectNode)this.MemberwiseClone();
            clone.UserData = new Dictionary<string, object>(this.UserData);
            return clone;
        }

        /// <summary>
        /// Makes this node the parent of a child node; returns the child.
        /// </summary>
        protected internal T Adopt<T>(T child) where T : CompilerProjectNode
        {
            if (child != null)
            {
                child.Parent = this;
            }

            return child;
        }
    }
}

using System;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// How alike a source node and a reference node are.
    /// </summary>
    public class Similarity
    {
        private readonly Lazy<float> children;

        /// <param name="children">Computes Children when it is first read.</param>
        public Similarity(float content, Func<float> children)
        {
            this.Content = content;
            this.children = new Lazy<float>(children);
        }

        /// <summary>
        /// 1 when the nodes' own content is equal, down to 0 when it has nothing in common.
        /// </summary>
        public float Content { get; private set; }

        /// <summary>
        /// The share of the nodes below them that match by name and type; 1 when neither has
        /// children.
        /// </summary>
        public float Children
        {
            get { return this.children.Value; }
        }
    }
}

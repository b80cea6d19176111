using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Syritia.Project;
using Syritia.UIFramework;
using Syritia.ST.CommonServices;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// Implementation of the <see cref="IContentNode"/> that wraps a <see cref="ContentNode"/>.
    /// </summary>
    class ContentNodeWrapper : IContentNode
    {
        private readonly ContentNode contentNode;
        private readonly ISolutionManagerService solutionManager;

        internal ContentNodeWrapper(ContentNode contentNode, ISolutionManagerService solutionManagerService)
        {
            this.contentNode = contentNode;
            this.solutionManager = solutionManagerService;
        }

        /// <summary>
        /// Gets the inner <see cref="ContentNode"/> of this <see cref="ContentNodeWrapper"/>.
        /// </summary>
        internal ContentNode InnerNode
        {
            get
            {
                return contentNode;
            }
        }

        /// <summary>
        /// Deletes all content nodes that are direct children of the wrapped (and transformed) content node.
        /// </summary>
        public void DeleteAllChildren()
        {
            // Children that refuse deletion are kept silently.
            IEnumerable<ContentNode> deletableChildren = contentNode.Nodes.Where(node => node.CanDelete());
            // ToList materializes the selection first, so deleting nodes does not change the
            // collection being enumerated.
            deletableChildren.ToList().ForEach(node => node.Delete());
        }

        /// <summary>
        /// Gets the name of the content node or assigns the name to the content node.
        /// </summary>
        /// <value>
        /// The node's name.
        /// </value>
        public string Name
        {
            get
            {
                return contentNode.Name;
            }
            set
            {
                // The rename runs through the solution command, so the new name may not be applied
                // if the command rejects it.
                this.solutionManager.ExecuteCommand("Rename", new ContentNode[] { contentNode }, value);
            }
        }

        /// <summary>
        /// Gets the contents of the content node or assigns contents to the content node.
        /// </summary>
        /// <value>
        /// The associated node's contents.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string Content
        {
            get
            {
                String result = String.Empty;

                // Any failure, including a null stream, yields an empty string instead of an
                // exception.
                try
                {
                    using (Stream stream = contentNode.OpenRead())
                    {
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                            {
                                result = reader.ReadToEnd();
                            }
                        }
                        else
                        {
                            throw new InvalidOperationException("The stream of the specified content node could not be opened.");
                        }
                    }
                }
                catch (Exception)
                {
                    // Errors are reported in the compile log and are not processed as internal exceptions.
                }
                return result;
            }
            set
            {
                // Write failures, including a null stream, reach the caller, so that it can tell
                // that the content was not stored.
                try
                {
                    using (Stream stream = contentNode.OpenWrite())
                    {
                        if (stream != null)
                        {
                            using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                            {
                                writer.Write(value);
                            }
                        }
                        else
                        {
                            throw new InvalidOperationException("The stream of the specified content node could not be opened.");
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes the content node (but not including its children).
        /// </summary>
        public void Delete()
        {
            contentNode.Delete();
        }

        #region IContentNode Members

        /// <summary>
        /// Gets the URI path of the content node.
        /// </summary>
        public string UriPath
        {
            get { return contentNode.CreateUri().ToString(); }
        }
        #endregion
    }
}

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Provides a mechanism for handling various events that are published
    /// while performing a differential computation to transition a source
    /// into reference.
    /// </summary>
    /// <typeparam name="T">The type of the nodes that are being compared.</typeparam>
    public interface IComputationCallback<T>
    {
        /// <summary>
        /// Occurs when a source node should be deleted to transition into reference.
        /// </summary>
        /// <param name="node">The node that should be deleted.</param>
        void OnDeleteNode(T node);

        /// <summary>
        /// Occurs when a source node should be renamed to transition into reference.
        /// </summary>
        /// <param name="source">The source node that is mutually identified as
        /// the node that should be renamed to transition into the reference.</param>
        /// <param name="reference">The reference node that acts as the basis of
        /// the transition.</param>
        void OnRenameNode(T source, T reference);

        /// <summary>
        /// Occurs when a new node should be inserted into the source
        /// to transition it into reference.
        /// </summary>
        /// <param name="source">The node that should be inserted.</param>
        /// <param name="parent">Parent of the node that should be inserted.</param>
        /// <param name="position">Desired position of the node in the parent's collection of children.</param>
        void OnInsertNode(T source, T parent, int position);

        /// <summary>
        /// Occurs when a source node should be moved to transition into reference.
        /// </summary>
        /// <param name="source">The source node that is mutually identified as
        /// the node that should be moved to transition into the reference.</param>
        /// <param name="fromParent">Parent of the node in the source.</param>
        /// <param name="toParent">Desired parent of the node in the reference.</param>
        /// <param name="position">Desired position of the node in the parent's collection of children.</param>
        void OnMoveNode(T source, T fromParent, T toParent, int position);

        /// <summary>
        /// Occurs when a source node should be re-aligned to transition into reference.
        /// </summary>
        /// <param name="source">The source node that is mutually identified as
        /// the node that should be moved to transition into the reference.</param>
        /// <param name="parent">Parent of the node in the source and reference.</param>
        /// <param name="fromPosition">Existing position of the node in the parent's collection of children.</param>
        /// <param name="toPosition">Desired position of the node in the parent's collection of children.</param>
        void OnAlignNode(T source, T parent, int fromPosition, int toPosition);

        /// <summary>
        /// Occurs when a source node should be updated to transition into reference.
        /// </summary>
        /// <param name="source">The source node that is mutually identified as
        /// the node that should be modified to transition into the reference.</param>
        /// <param name="reference">The reference node that acts as the basis of
        /// the transition.</param>
        void OnUpdateNode(T source, T reference);
    }
}

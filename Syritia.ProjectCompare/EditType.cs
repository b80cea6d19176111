namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Specifies a type of an edit operation on a hierarchical data structure.
    /// </summary>
    public enum EditType : int
    {
        /// <summary>
        /// Specifies a null operation. No transformation is required.
        /// </summary>
        None,

        /// <summary>
        /// Specifies inserting a new node.
        /// </summary>
        Insert,

        /// <summary>
        /// Specifies deleting an existing node.
        /// </summary>
        Delete,

        /// <summary>
        /// Specifies modifying the content of a node.
        /// </summary>
        Update,

        /// <summary>
        /// Specifies modifying the meta-data associated with a node.
        /// </summary>
        Rename,

        /// <summary>
        /// Specifies moving a node from one place to another.
        /// </summary>
        Move,

        /// <summary>
        /// Specifies modifying the rank or ordering of a node.
        /// </summary>
        Align
    }
}

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Specifies the classification of an edit operation.
    /// </summary>
    public enum EditQuality : int
    {
        /// <summary>
        /// Specifies an undefined edit kind.
        /// </summary>
        Undefined,

        /// <summary>
        /// Specifies an edit that changes either the structure or
        /// content of the design.
        /// </summary>
        Logical,

        /// <summary>
        /// Specifies an edit that does not affect the functionality
        /// or outward behavior of the design.
        /// </summary>
        Metadata
    }
}

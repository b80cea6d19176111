namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Options of a sequence comparison.
    /// </summary>
    public enum CompareOptions
    {
        /// <summary>
        /// The default: elements compare with the given equality, in order.
        /// </summary>
        None
    }
}

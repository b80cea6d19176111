using System;

namespace Syritia.Project
{
    /// <summary>
    /// A build task cannot go on with the data it was given.
    /// </summary>
    [Serializable]
    public class SyritiaBuildExecutionException : Exception
    {
        public SyritiaBuildExecutionException(string message)
            : base(message)
        {
        }
    }
}

using System.Collections.Generic;

namespace Syritia.Components
{
    /// <summary>
    /// Configuration items of the program's configuration file, by key.
    /// </summary>
    public interface ISyritiaConfigurationService
    {
        /// <summary>
        /// The first item stored under the key, or null.
        /// </summary>
        object ReadConfiguration(string key);

        /// <summary>
        /// Every item stored under the key.
        /// </summary>
        IEnumerable<object> ReadConfigurationList(string key);
    }
}

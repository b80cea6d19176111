using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syritia.Components
{
    /// <summary>
    /// What a component sees of the framework that created it.
    /// </summary>
    public interface ISyritiaComponentFramework : IServiceProvider
    {
        /// <summary>
        /// Raised once every configured component is initialized; components' handlers run first.
        /// </summary>
        event EventHandler StartupCompleted;

        /// <summary>
        /// Raised once when the application shuts down.
        /// </summary>
        event EventHandler Terminated;

        CultureInfo UICulture { get; set; }

        IEnumerable<SyritiaComponent> Components { get; }

        T GetService<T>();

        SyritiaComponent GetComponent(string name);

        /// <summary>
        /// The text of a resource key in the current UI culture, or the key itself.
        /// </summary>
        string Localize(string key);
    }
}

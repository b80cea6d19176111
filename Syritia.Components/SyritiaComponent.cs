using System;
using System.Collections;

namespace Syritia.Components
{
    /// <summary>
    /// Base of every component the framework creates from its configuration.
    /// </summary>
    public abstract class SyritiaComponent
    {
        public ISyritiaComponentFramework ComponentFramework { get; internal set; }

        /// <summary>
        /// The name the configuration gives the component.
        /// </summary>
        public string Name { get; internal set; }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// The commands the component offers to the command manager.
        /// </summary>
        public virtual IEnumerable Commands
        {
            get { yield break; }
        }

        public ICommonResourceService2 CommonResourceService
        {
            get { return this.GetService<ICommonResourceService2>(); }
        }

        public T GetService<T>()
        {
            return (T)this.GetService(typeof(T));
        }

        public object GetService(Type serviceType)
        {
            return this.ComponentFramework.GetService(serviceType);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;

namespace Syritia.Components
{
    /// <summary>
    /// Creates the components that the program's configuration file lists, registers the service
    /// interfaces they implement and raises the life cycle events. The configuration is the section
    /// "syritia" of the program's .config file:
    /// components/component (name, type), configuration/item (key, type, one child element read by
    /// XmlSerializer) and resources/resource (name of a string resource, assembly).
    /// </summary>
    public class SyritiaComponentFramework : ISyritiaComponentFramework
    {
        private readonly ServiceContainer services = new ServiceContainer();

        private readonly List<SyritiaComponent> components = new List<SyritiaComponent>();

        private readonly List<EventHandler> componentStartupHandlers = new List<EventHandler>();

        private readonly List<EventHandler> otherStartupHandlers = new List<EventHandler>();

        private readonly XmlElement configuration;

        private bool terminated;

        public SyritiaComponentFramework()
            : this(ReadConfigurationSection(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
        {
        }

        public SyritiaComponentFramework(XmlElement configuration)
        {
            this.configuration = configuration;
            this.services.AddService(typeof(IServiceContainer), this.services);
            this.services.AddService(typeof(ISyritiaComponentFramework), this);
            this.services.AddService(typeof(ISyritiaConfigurationService), new ConfigurationService(configuration));
            var resources = new CommonResourceService(configuration);
            this.services.AddService(typeof(ICommonResourceService2), resources);
            this.services.AddService(typeof(IMessageLogs2), new MessageLogs(resources));
            this.services.AddService(typeof(ISyritiaCommandManager), new CommandManager(this));
        }

        public class UnexpectedExceptionEventArgs : EventArgs
        {
            public UnexpectedExceptionEventArgs(Exception exception, string message)
            {
                this.Exception = exception;
                this.Message = message;
            }

            public Exception Exception { get; private set; }

            public string Message { get; private set; }
        }

        /// <summary>
        /// Components' handlers are raised before all others, so that they have fetched their
        /// services when the program's own handler uses them.
        /// </summary>
        public event EventHandler StartupCompleted
        {
            add
            {
                (value.Target is SyritiaComponent ? this.componentStartupHandlers : this.otherStartupHandlers).Add(value);
            }

            remove
            {
                this.componentStartupHandlers.Remove(value);
                this.otherStartupHandlers.Remove(value);
            }
        }

        public event EventHandler Terminated;

        public event EventHandler<UnexpectedExceptionEventArgs> UnexpectedException;

        public CultureInfo UICulture
        {
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }

            set
            {
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }

        public IEnumerable<SyritiaComponent> Components
        {
            get { return this.components; }
        }

        /// <summary>
        /// Creates each configured component, initializes it, registers its service interfaces
        /// (the first component to offer an interface keeps it) and raises StartupCompleted.
        /// </summary>
        public void Init()
        {
            var list = this.configuration == null ? null : this.configuration["components"];
            if (list != null)
            {
                foreach (var element in list.ChildNodes.OfType<XmlElement>())
                {
                    var type = Type.GetType(element.GetAttribute("type"), true);
                    var component = (SyritiaComponent)Activator.CreateInstance(type);
                    component.Name = element.HasAttribute("name") ? element.GetAttribute("name") : type.Name;
                    this.Add(component);
                }
            }

            foreach (var component in this.components.ToList())
            {
                this.Run(component.Initialize, "Initializing component '" + component.Name + "' failed.");
            }

            foreach (var handler in this.componentStartupHandlers.Concat(this.otherStartupHandlers).ToList())
            {
                this.Run(() => handler(this, EventArgs.Empty), "Startup failed.");
            }
        }

        /// <summary>
        /// Adds a component that was created outside the configuration and registers its services.
        /// </summary>
        public void Add(SyritiaComponent component)
        {
            component.ComponentFramework = this;
            if (component.Name == null)
            {
                component.Name = component.GetType().Name;
            }

            this.components.Add(component);
            foreach (var serviceType in component.GetType().GetInterfaces())
            {
                if (this.services.GetService(serviceType) == null)
                {
                    this.services.AddService(serviceType, component);
                }
            }
        }

        /// <summary>
        /// Raises Terminated once; the main window calls it when it has closed.
        /// </summary>
        public void Terminate()
        {
            if (!this.terminated)
            {
                this.terminated = true;
                this.Terminated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs a component's code and hands an exception to UnexpectedException.
        /// </summary>
        public void Run(Action action, string message)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (this.UnexpectedException == null)
                {
                    throw;
                }

                this.UnexpectedException(this, new UnexpectedExceptionEventArgs(ex, message));
            }
        }

        public T GetService<T>()
        {
            return (T)this.GetService(typeof(T));
        }

        public object GetService(Type serviceType)
        {
            return this.services.GetService(serviceType);
        }

        public SyritiaComponent GetComponent(string name)
        {
            return this.components.FirstOrDefault(c => c.Name == name);
        }

        public string Localize(string key)
        {
            return this.GetService<ICommonResourceService2>().GetString(key, key);
        }

        private static XmlElement ReadConfigurationSection(string file)
        {
            if (file == null || !System.IO.File.Exists(file))
            {
                return null;
            }

            var document = new XmlDocument();
            document.Load(file);
            return document.DocumentElement["syritia"];
        }
    }
}

/*
 * Replaces the framework's common resource service with this component and wraps the solution
 * manager for other callers, once the framework reports that startup has completed. The startup
 * handler keeps the previously registered resource service and then registers this instance in its
 * place. String and image requests are forwarded unchanged to the kept service. Icon requests
 * first check a small table of resource names; a matching name is turned into a numeric id and
 * passed to the IUtility service for an adapted icon, and any miss falls back to the kept service.
 * The resource methods depend on a field assigned only in the startup handler, so they must not be
 * called before that handler has run.
 */
namespace Syritia.AFIntegration
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Design;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Drawing;
    using Syritia.Components;
    using Syritia.Project;
    using Syritia.ST.CommonServices;
    using Syritia.UIFramework;
    using Syritia.Utilities;

    /// <summary>
    /// An instance of this component helps SafetyAF to make calls to CAE services
    /// </summary>
    public class AFIntegrationHelper : SyritiaComponent, IAFIntegrationHelper, ICommonResourceService2
    {
        #region Private Members

        /// <summary>
        /// Stays null until the startup handler finds an ISolutionManagerService, so
        /// SolutionManager returns null before startup or when that service is missing.
        /// </summary>
        private SolutionManagerHost solutionManagerHost = null;
        /// <summary>
        /// Created on the first read of GraphicDataConverter and reused after that.
        /// </summary>
        private DataConverter dataConverter = null;

        #endregion Private Members


        #region ICommonResourceService Members

        /// <summary>
        /// The resource service that was registered before this component replaced it. Every
        /// GetString and GetImage call goes to it, and so does every GetIcon call that gets no
        /// adapted icon.
        /// </summary>
        ICommonResourceService2 originalCommonResourceService;
        #endregion

        #region Public Methods

        /// <summary>
        /// This method should load up the components to receive and send messages.
        /// </summary>
        public override void Initialize()
        {
            //If you have objects to initialize, do it after IDE finished

            ComponentFramework.StartupCompleted +=

            new EventHandler(ComponentFramework_StartupCompleted);
        }

        #endregion Public Methods

        #region EventHandling

        // Subscribe to solution manager
        void ComponentFramework_StartupCompleted(object sender, EventArgs e)
        {
            // The "as" casts give null when the framework has no solution manager service, and the
            // check below handles that case.
            ISolutionManagerService solutionManager = (ComponentFramework as IServiceProvider).GetService(typeof(ISolutionManagerService)) as ISolutionManagerService;

            // A missing solution manager is tolerated: only the host setup is skipped, and the
            // resource service replacement below still runs.
            if (solutionManager != null)
            {
                //setup host
                this.solutionManagerHost = new SolutionManagerHost();

                // The host is given both the solution manager and the framework, which it can use
                // to reach further services.
                this.solutionManagerHost.Initialize(solutionManager, this.ComponentFramework);
            }

            // This lookup must come before the container swap below. If it came after, it would
            // return this component, and every forwarding call would call itself again without
            // end.
            originalCommonResourceService = (ICommonResourceService2)(ComponentFramework as IServiceProvider).GetService(typeof(ICommonResourceService2));

            if (originalCommonResourceService == null)
            {
                // The exception is thrown inside the StartupCompleted handler, so it reaches
                // whatever raised that event, and the service is not replaced.
                throw new ServiceNotFoundException(typeof(ICommonResourceService2).AssemblyQualifiedName);
            }

            //componentframework.addservice here
            IServiceContainer serviceContainer = (IServiceContainer)(ComponentFramework as IServiceProvider).GetService(typeof(IServiceContainer));

            if (serviceContainer != null)
            {
                // The old registration is removed from this container only (promote is false) so
                // that the add below can register this instance. Later requests to this container
                // for ICommonResourceService2 then get the helper.
                serviceContainer.RemoveService(typeof(ICommonResourceService2), false);
                serviceContainer.AddService(typeof(ICommonResourceService2), this);
            }
            else
            {
                // There is no container to register in, so the exception is raised with an empty
                // message.
                throw new ServiceNotFoundException(string.Empty);
            }
        }

        #endregion EventHandling


        #region Service Members

        /// <summary>
        /// Provides access to the solution manager for other objects
        /// </summary>
        public ISolutionManager SolutionManager
        {
            get
            {
                // Returns the host through its ISolutionManager interface. It is null until the
                // startup handler has found a solution manager.
                return solutionManagerHost;
            }
        }

        /// <summary>
        /// Converts graphic item data between different AF solution, Legal and internal representations.
        /// </summary>
        public IGraphicDataConverter GraphicDataConverter
        {
            get
            {
                // The converter is not tied to startup, so it can be created even before the
                // framework has finished starting.
                if (dataConverter == null)
                {
                    dataConverter = new DataConverter();
                }

                return dataConverter;
            }
        }


        /// <summary>
        /// All six GetString overloads pass their arguments unchanged to the kept service. No
        /// adaptation applies to strings.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetString(System.String)")]
        public string GetString(string resourceId)
        {
            return originalCommonResourceService.GetString(resourceId);
        }

        public string GetString(string resourceId, CultureInfo culture)
        {
            return originalCommonResourceService.GetString(resourceId, culture);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetString(System.String,System.String)")]
        public string GetString(string resourceId, string defaultValue)
        {
            return originalCommonResourceService.GetString(resourceId, defaultValue);
        }

        public string GetString(string resourceId, string defaultValue, CultureInfo culture)
        {
            return originalCommonResourceService.GetString(resourceId, defaultValue, culture);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetString(System.String,System.Boolean)")]
        public string GetString(string resourceId, bool throwIfNotFound)
        {
            return originalCommonResourceService.GetString(resourceId, throwIfNotFound);
        }

        public string GetString(string resourceId, bool throwIfNotFound, CultureInfo culture)
        {
            return originalCommonResourceService.GetString(resourceId, throwIfNotFound, culture);
        }

        

        /// <summary>
        /// Overloads without a size pass 0 for width and height to the adaptation path. A null id
        /// skips adaptation and goes straight to the kept service.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetIcon(System.String)")]
        public Icon GetIcon(string resourceId)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, 0, 0);
            }

            if (icon == null)
            {
                // Also reached for a table name when IUtility is unavailable or returns no icon.
                // The caller then gets the kept service's icon for the same id.
                icon = originalCommonResourceService.GetIcon(resourceId);
            }

            return icon;
        }

        public Icon GetIcon(string resourceId, CultureInfo culture)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, 0, 0);
            }

            if (icon == null)
            {
                // Culture is used only on this fallback path. The adapted icon is requested
                // without it.
                icon = originalCommonResourceService.GetIcon(resourceId, culture);
            }

            return icon;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetIcon(System.String,System.Boolean)")]
        public Icon GetIcon(string resourceId, bool throwIfNotFound)
        {
            Icon icon = null;
            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, 0, 0);
            }

            if (icon == null)
            {
                // throwIfNotFound only affects the kept service. When an adapted icon is found,
                // this line is never reached, whatever the flag is.
                icon = originalCommonResourceService.GetIcon(resourceId, throwIfNotFound);
            }

            return icon;
        }

        public Icon GetIcon(string resourceId, bool throwIfNotFound, CultureInfo culture)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, 0, 0);
            }

            if (icon == null)
            {
                icon = originalCommonResourceService.GetIcon(resourceId, throwIfNotFound, culture);
            }

            return icon;
        }

        /// <summary>
        /// The sized overloads pass the caller's width and height to both the adaptation path and
        /// the fallback.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetIcon(System.String,System.Int32,System.Int32)")]
        public Icon GetIcon(string resourceId, int width, int height)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, width, height);
            }

            if (icon == null)
            {
                icon = originalCommonResourceService.GetIcon(resourceId, width, height);
            }

            return icon;
        }

        public Icon GetIcon(string resourceId, int width, int height, CultureInfo culture)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, width, height);
            }

            if (icon == null)
            {
                icon = originalCommonResourceService.GetIcon(resourceId, width, height, culture);
            }

            return icon;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetIcon(System.String,System.Int32,System.Int32,System.Boolean)")]
        public Icon GetIcon(string resourceId, int width, int height, bool throwIfNotFound)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, width, height);
            }

            if (icon == null)
            {
                // Both the size and the throw flag reach the kept service here, and only here.
                icon = originalCommonResourceService.GetIcon(resourceId, width, height, throwIfNotFound);
            }

            return icon;
        }

        public Icon GetIcon(string resourceId, int width, int height, bool throwIfNotFound, CultureInfo culture)
        {
            Icon icon = null;

            if (resourceId != null)
            {
                icon = this.GetAdaptableIcon(resourceId, width, height);
            }

            if (icon == null)
            {
                icon = originalCommonResourceService.GetIcon(resourceId, width, height, throwIfNotFound, culture);
            }

            return icon;
        }

        /// <summary>
        /// Images never go through the adaptation table. All four GetImage overloads only forward
        /// to the kept service.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetImage(System.String)")]
        public Image GetImage(string resourceId)
        {
            return originalCommonResourceService.GetImage(resourceId);
        }

        public Image GetImage(string resourceId, CultureInfo culture)
        {
            return originalCommonResourceService.GetImage(resourceId, culture);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Syritia.Components.ICommonResourceService2.GetImage(System.String,System.Boolean)")]
        public Image GetImage(string resourceId, bool throwIfNotFound)
        {
            return originalCommonResourceService.GetImage(resourceId, throwIfNotFound);
        }

        public Image GetImage(string resourceId, bool throwIfNotFound, CultureInfo culture)
        {
            return originalCommonResourceService.GetImage(resourceId, throwIfNotFound, culture);
        }        


        /// <summary>
        /// Maps the exact resource names that get adapted icons to the numeric ids that IUtility
        /// expects. Keys use the default case-sensitive ordinal string comparison, so a name that
        /// differs only in case is not adapted.
        /// </summary>
        private static readonly IDictionary<string, int> adaptableIconsMappingList = new Dictionary<string, int>() { 
                                                    { "IecSafetyFUIcon@CommonResources.IconsAndImages", 4109},
                                                    { "IecLibraryFUIcon@CommonResources.IconsAndImages", 4002}, 
                                                    { "FBInstanceIcon@CommonResources.IconsAndImages", 4006}
                                                   };


        /// <summary>
        /// The null guard is needed because Dictionary.ContainsKey throws ArgumentNullException
        /// when the key is null.
        /// </summary>
        private static bool IsIconAdaptable(string iconName)
        {
            bool isIconAdaptable = false;

            if (iconName != null)
            {
                isIconAdaptable = adaptableIconsMappingList.ContainsKey(iconName);
            }

            return isIconAdaptable;
        }

        /// <summary>
        /// Returns the mapped id, or 0 when the name is null or not in the table. GetAdaptableIcon
        /// calls it only after IsIconAdaptable has passed, so it gets a real id there.
        /// </summary>
        private static int GetInternalResourceIdFromResourceName(string resourceName)
        {
            int internalResourceId = 0;
            
            if (resourceName != null)
            {
                if (adaptableIconsMappingList.TryGetValue(resourceName, out internalResourceId) == false)
                {
                    internalResourceId = 0;
                }
            }

            return internalResourceId;
        }

        /// <summary>
        /// Returns null when the id is null, when the name is not in the table, or when no IUtility
        /// service is available. Each GetIcon overload treats null as the signal to ask the kept
        /// service.
        /// </summary>
        private Icon GetAdaptableIcon(String resourceId, int width, int height)
        {
            Icon icon = null;
            if (resourceId != null)
            {
                if (IsIconAdaptable(resourceId))
                {
                    // IUtility is looked up through this component's own GetService on every call,
                    // not cached, so it has to be available at the time of the icon request.
                    IUtility uiUtility = this.GetService(typeof(IUtility)) as IUtility;
                    if (uiUtility != null)
                    {
                        icon = uiUtility.GetIconUIAdaption(GetInternalResourceIdFromResourceName(resourceId), width, height);
                    }
                }
            }

            return icon;
        }

        #endregion Service Members
    }
}

using System;
using System.Globalization;

namespace Syritia.ST.AFIntegration
{
    /// <summary>
    /// The plug-ins' service locator: the host sets the provider of its services and its UI
    /// culture.
    /// </summary>
    public static class AFHost
    {
        public static IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// The language of the application's texts.
        /// </summary>
        public static CultureInfo ApplicationUICulture { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// The host's service of a type, or null.
        /// </summary>
        public static object GetService(Type serviceType)
        {
            return ServiceProvider == null ? null : ServiceProvider.GetService(serviceType);
        }
    }
}

using System;

namespace Syritia.Utilities
{
    /// <summary>
    /// A required service is not registered.
    /// </summary>
    [Serializable]
    public class ServiceNotFoundException : Exception
    {
        public ServiceNotFoundException(string serviceName)
            : base("The service '" + serviceName + "' is not available.")
        {
        }
    }
}

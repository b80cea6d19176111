// Stand-in: the WCF bindings (System.ServiceModel), with the timeouts the pipe transport applies.
using System;
using System.ServiceModel.Channels;

namespace System.ServiceModel.Channels
{
    /// <summary>
    /// The transport settings of an endpoint.
    /// </summary>
    public abstract class Binding
    {
        protected Binding()
        {
            this.ReceiveTimeout = TimeSpan.FromMinutes(10);
            this.SendTimeout = TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// How long a host waits for the request of an accepted connection.
        /// </summary>
        public TimeSpan ReceiveTimeout { get; set; }

        /// <summary>
        /// How long a client waits for the reply; then it throws TimeoutException.
        /// </summary>
        public TimeSpan SendTimeout { get; set; }
    }
}

namespace System.ServiceModel
{
    /// <summary>
    /// Calls between processes of one machine over a named pipe.
    /// </summary>
    public class NetNamedPipeBinding : Binding
    {
    }
}

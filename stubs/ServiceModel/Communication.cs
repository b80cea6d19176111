// Stand-in: the WCF addresses, states and exceptions (System.ServiceModel), and the message
// transport over System.IO.Pipes that ServiceHost and ChannelFactory share.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;

namespace System.ServiceModel
{
    public enum CommunicationState
    {
        Created,
        Opened,
        Closed,
        Faulted
    }

    /// <summary>
    /// Serializable, since Mono copies the exception a proxy call returns.
    /// </summary>
    [Serializable]
    public class CommunicationException : Exception
    {
        public CommunicationException(string message)
            : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// No host listens at the address.
    /// </summary>
    [Serializable]
    public class EndpointNotFoundException : CommunicationException
    {
        public EndpointNotFoundException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A net.pipe address. Its path names the pipe, e.g. net.pipe://localhost/jumpservice/12
    /// gives "net.pipe.jumpservice.12"; the host part is always the local machine.
    /// </summary>
    public class EndpointAddress
    {
        public EndpointAddress(string uri)
        {
            this.Uri = new Uri(uri);
        }

        public Uri Uri { get; private set; }

        internal string PipeName
        {
            get { return "net.pipe" + this.Uri.AbsolutePath.TrimEnd('/').Replace('/', '.').ToLowerInvariant(); }
        }
    }

    /// <summary>
    /// One message is one serialized object: a request is { operation name, arguments }, a reply
    /// { null } or { the text of the error the operation threw }.
    /// </summary>
    internal static class PipeTransport
    {
        /// <summary>
        /// Milliseconds a client waits for a listener before it gives up.
        /// </summary>
        internal const int ConnectTimeout = 1000;

        internal static void Send(Stream pipe, object message)
        {
            try
            {
                new BinaryFormatter().Serialize(pipe, message);
                pipe.Flush();
            }
            catch (IOException e)
            {
                throw new CommunicationException(e.Message, e);
            }
        }

        internal static object Receive(Stream pipe, TimeSpan timeout)
        {
            // The read gets a thread of its own, so that waiting callers do not starve the pool.
            Task<object> read = Task.Factory.StartNew(() => new BinaryFormatter().Deserialize(pipe), TaskCreationOptions.LongRunning);
            try
            {
                if (!read.Wait(timeout.TotalMilliseconds > int.MaxValue ? Timeout.InfiniteTimeSpan : timeout))
                {
                    throw new TimeoutException("No message arrived within " + timeout + ".");
                }
            }
            catch (AggregateException e)
            {
                throw new CommunicationException(e.InnerException.Message, e.InnerException);
            }

            return read.Result;
        }
    }
}

// Stand-in: the WCF ChannelFactory (System.ServiceModel) for net.pipe endpoints, calling over
// System.IO.Pipes.
using System;
using System.IO.Pipes;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel.Channels;

namespace System.ServiceModel
{
    public class ChannelFactory<TChannel>
    {
        private readonly Binding binding;

        private readonly EndpointAddress remoteAddress;

        public ChannelFactory(Binding binding, EndpointAddress remoteAddress)
        {
            this.binding = binding;
            this.remoteAddress = remoteAddress;
            this.State = CommunicationState.Created;
        }

        public CommunicationState State { get; private set; }

        /// <summary>
        /// Returns a proxy of the contract. It connects on each call, so a missing host surfaces
        /// only at the first call.
        /// </summary>
        public TChannel CreateChannel()
        {
            this.State = CommunicationState.Opened;
            return (TChannel)new PipeChannel(typeof(TChannel), this.binding, this.remoteAddress).GetTransparentProxy();
        }

        public void Close()
        {
            this.State = CommunicationState.Closed;
        }

        /// <summary>
        /// Closes at once, in any state; the channels connect per call, so none is left open.
        /// </summary>
        public void Abort()
        {
            this.Close();
        }
    }

    /// <summary>
    /// Turns each call of the contract into one request and waits for its reply.
    /// </summary>
    internal class PipeChannel : RealProxy
    {
        private readonly Binding binding;

        private readonly EndpointAddress remoteAddress;

        public PipeChannel(Type contract, Binding binding, EndpointAddress remoteAddress)
            : base(contract)
        {
            this.binding = binding;
            this.remoteAddress = remoteAddress;
        }

        /// <summary>
        /// A missing listener gives EndpointNotFoundException, an error of the operation a
        /// CommunicationException with its text.
        /// </summary>
        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            using (var pipe = new NamedPipeClientStream(".", this.remoteAddress.PipeName, PipeDirection.InOut))
            {
                try
                {
                    pipe.Connect(PipeTransport.ConnectTimeout);
                    PipeTransport.Send(pipe, new object[] { call.MethodName, call.Args });
                    var error = (string)((object[])PipeTransport.Receive(pipe, this.binding.SendTimeout))[0];
                    if (error != null)
                    {
                        return new ReturnMessage(new CommunicationException(error), call);
                    }
                }
                catch (TimeoutException e)
                {
                    return new ReturnMessage(pipe.IsConnected ? e : new EndpointNotFoundException("There was no endpoint listening at " + this.remoteAddress.Uri + "."), call);
                }
                catch (CommunicationException e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}

// Stand-in: the WCF ServiceHost (System.ServiceModel) for net.pipe endpoints, served over
// System.IO.Pipes.
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Reflection;
using System.ServiceModel.Channels;
using System.Threading;

namespace System.ServiceModel
{
    /// <summary>
    /// Serves one existing object. Each connection carries one call. Calls run on the
    /// synchronization context current at Open, as WCF does for a host opened on a UI thread;
    /// without one they run one at a time on the connection's thread.
    /// </summary>
    public class ServiceHost
    {
        private readonly List<Endpoint> endpoints = new List<Endpoint>();

        private readonly object singletonInstance;

        private readonly Uri baseAddress;

        private SynchronizationContext context;

        private volatile bool closed;

        public ServiceHost(object singletonInstance, params Uri[] baseAddresses)
        {
            var behavior = (ServiceBehaviorAttribute)Attribute.GetCustomAttribute(singletonInstance.GetType(), typeof(ServiceBehaviorAttribute));
            if (behavior == null || behavior.InstanceContextMode != InstanceContextMode.Single)
            {
                throw new InvalidOperationException("A service object given to ServiceHost needs InstanceContextMode.Single.");
            }

            this.singletonInstance = singletonInstance;
            this.baseAddress = baseAddresses[0];
        }

        /// <summary>
        /// The address is relative to the base address; an empty one is the base address.
        /// </summary>
        public void AddServiceEndpoint(Type implementedContract, Binding binding, string address)
        {
            this.endpoints.Add(new Endpoint
            {
                Contract = implementedContract,
                Binding = binding,
                Address = new EndpointAddress(this.baseAddress.ToString().TrimEnd('/') + "/" + address),
            });
        }

        /// <summary>
        /// Takes the pipe names and starts listening.
        /// </summary>
        public void Open()
        {
            this.context = SynchronizationContext.Current;
            foreach (Endpoint endpoint in this.endpoints)
            {
                NamedPipeServerStream pipe = createPipe(endpoint);
                endpoint.Listener = new Thread(() => this.listen(endpoint, pipe)) { IsBackground = true };
                endpoint.Listener.Start();
            }
        }

        /// <summary>
        /// Stops listening and frees the pipe names. A listener is woken by a connection of its own.
        /// </summary>
        public void Close()
        {
            this.closed = true;
            foreach (Endpoint endpoint in this.endpoints)
            {
                using (var wake = new NamedPipeClientStream(".", endpoint.Address.PipeName))
                {
                    wake.Connect(PipeTransport.ConnectTimeout);
                }

                endpoint.Listener.Join();
            }
        }

        private static NamedPipeServerStream createPipe(Endpoint endpoint)
        {
            return new NamedPipeServerStream(endpoint.Address.PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private void listen(Endpoint endpoint, NamedPipeServerStream pipe)
        {
            while (true)
            {
                pipe.WaitForConnection();
                if (this.closed)
                {
                    pipe.Dispose();
                    return;
                }

                NamedPipeServerStream connection = pipe;
                new Thread(() => this.answer(endpoint, connection)) { IsBackground = true }.Start();
                pipe = createPipe(endpoint);
            }
        }

        private void answer(Endpoint endpoint, NamedPipeServerStream pipe)
        {
            // A broken or timed-out connection only ends this call.
            try
            {
                using (pipe)
                {
                    var request = (object[])PipeTransport.Receive(pipe, endpoint.Binding.ReceiveTimeout);
                    MethodInfo operation = endpoint.Contract.GetMethod((string)request[0]);
                    string error = null;
                    SendOrPostCallback call = state =>
                    {
                        try
                        {
                            operation.Invoke(this.singletonInstance, (object[])request[1]);
                        }
                        catch (TargetInvocationException e)
                        {
                            error = e.InnerException.Message;
                        }
                    };
                    if (this.context != null)
                    {
                        this.context.Send(call, null);
                    }
                    else
                    {
                        lock (this.endpoints)
                        {
                            call(null);
                        }
                    }

                    PipeTransport.Send(pipe, new object[] { error });
                }
            }
            catch (CommunicationException)
            {
            }
            catch (TimeoutException)
            {
            }
        }

        private class Endpoint
        {
            public Type Contract;

            public Binding Binding;

            public EndpointAddress Address;

            public Thread Listener;
        }
    }
}

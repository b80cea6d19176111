using System;
using System.Collections.Generic;

namespace Syritia.Online.Services
{
    /// <summary>
    /// Reads and writes PLC variables and keeps subscriptions of variables by name.
    /// </summary>
    public interface IDataAccessService2
    {
        IAsyncResult BeginReadVariables(string[] items, AsyncCallback callback, object state);

        IAsyncResult BeginReadVariables(string[] items, AsyncCallback callback, object state, bool rawData);

        IOnlineValue[] EndReadVariables(IAsyncResult asyncResult);

        /// <summary>
        /// Writes the values to the variables of the same index.
        /// </summary>
        IAsyncResult BeginWriteVariables(string[] items, object[] values, AsyncCallback callback, object state);

        IAsyncResult BeginWriteVariables(string[] items, object[] values, AsyncCallback callback, object state, bool rawData);

        void EndWriteVariables(IAsyncResult asyncResult);

        void SetInstancePathMapper(IInstancePathMapper mapper);

        IOnlineSubscription2 CreateSubscription(string name);

        /// <summary>
        /// The subscriptions by name.
        /// </summary>
        IDictionary<string, IOnlineSubscription2> Subscriptions { get; }
    }

    /// <summary>
    /// Maps instance paths of variables; named by the data access contract, no member is used.
    /// </summary>
    public interface IInstancePathMapper
    {
    }

    /// <summary>
    /// The debug service of an editor; named by the online mediator, no member is used.
    /// </summary>
    public interface IDebugService2
    {
    }
}

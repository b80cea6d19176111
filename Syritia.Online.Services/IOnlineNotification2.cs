using System;
using System.Collections.Generic;

namespace Syritia.Online.Services
{
    /// <summary>
    /// The values a subscription sends at once.
    /// </summary>
    public interface IOnlineNotification2
    {
        int ValueCount { get; }

        int PreTriggerValueCount { get; }

        int PostTriggerValueCount { get; }

        IEnumerable<IOnlineValue> Values { get; }
    }

    public class OnlineNotification2EventArgs : EventArgs
    {
        public OnlineNotification2EventArgs(IOnlineNotification2 notification)
        {
            this.Notification = notification;
        }

        public IOnlineNotification2 Notification { get; private set; }
    }

    /// <summary>
    /// The value of a variable with its status and the handle of the item it belongs to.
    /// </summary>
    public interface IOnlineValue
    {
        object Value { get; }

        OnlineItemStatusCode StatusCode { get; }

        object ClientHandle { get; }

        string ItemId { get; }
    }

    public class OnlineValue : IOnlineValue
    {
        public OnlineValue(object value, OnlineItemStatusCode statusCode, object clientHandle, string itemId)
        {
            this.Value = value;
            this.StatusCode = statusCode;
            this.ClientHandle = clientHandle;
            this.ItemId = itemId;
        }

        public object Value { get; private set; }

        public OnlineItemStatusCode StatusCode { get; private set; }

        public object ClientHandle { get; private set; }

        public string ItemId { get; private set; }
    }

    public enum OnlineItemStatusCode
    {
        Good,

        /// <summary>
        /// No value has been received for the item.
        /// </summary>
        Bad,
    }
}

using System;
using System.Collections.Generic;

namespace Syritia.Online.Services
{
    /// <summary>
    /// A set of variables whose values are sent as notifications while it is active.
    /// </summary>
    public interface IOnlineSubscription2
    {
        string Name { get; }

        /// <summary>
        /// Milliseconds between notifications.
        /// </summary>
        int UpdateRate { get; set; }

        bool Active { get; set; }

        IList<IOnlineItem> OnlineItems { get; }

        IOnlineItem FindItem(object clientHandle);

        /// <summary>
        /// Adds a variable; it takes effect with ApplyChanges.
        /// </summary>
        void AddItem(string itemId, object clientHandle);

        /// <summary>
        /// Removes the item of the handle; it takes effect with ApplyChanges.
        /// </summary>
        void DeleteItem(object clientHandle);

        void ApplyChanges();

        void Destroy();

        int CyclesBeforeTransmission { get; set; }

        int PostCycles { get; set; }

        string TaskName { get; set; }

        int TimeInterval { get; set; }

        int TotalCycles { get; set; }

        IList<TriggerRpnItem> TriggerCondition { get; }

        event EventHandler<OnlineNotification2EventArgs> Notification;
    }

    /// <summary>
    /// A variable of a subscription: its name and the handle its client knows it by.
    /// </summary>
    public interface IOnlineItem
    {
        string ItemId { get; }

        object ClientHandle { get; }

        void Delete();
    }

    /// <summary>
    /// A step of a trigger condition; named by the subscription contract, no member is used.
    /// </summary>
    public class TriggerRpnItem
    {
    }
}

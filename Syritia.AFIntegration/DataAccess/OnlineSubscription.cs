/*
 * Keeps one client's set of online items and reports their current values from the parent server.
 * AddItem and DeleteItem only queue changes; ApplyChanges, under syncRoot, applies queued
 * deletions, then queued additions, and hands the parent one item per distinct ItemId to build a
 * variable group. RaiseNotification looks up each item in the parent's VariableValues and raises
 * Notification while the subscription is active. Setting Active to true applies pending changes;
 * Dispose deactivates, clears the lists and removes the subscription from the parent by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Syritia.Online.Services;

// ReSharper disable once CheckNamespace
namespace Syritia.AFIntegration.DataAccess
{
    public class OnlineSubscription
        : IOnlineSubscription2, IDisposable
    {
        public OnlineSubscription(DataAccessServer parent, string name)
        {
            UpdateRate = 200;
            this.parent = parent;
            Name = name;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing active first makes any later RaiseNotification return before it takes
                // the lock.
                Active = false;

                lock (syncRoot)
                {
                    onlineItems.Clear();
                    deletedItems.Clear();
                }

                ((IDataAccessService2)parent).Subscriptions.Remove(Name);
            }
        }

        #region IOnlineSubscription2 Members

        public string Name { get; private set; }

        public int UpdateRate { get; set; }

        private volatile bool active;

        public bool Active
        {
            get { return active; }
            set
            {
                // Only a real change acts, so setting true twice applies changes once, and setting
                // false leaves the lists untouched.
                if (active != value)
                {
                    active = value;
                    if (active)
                    {
                        // Always reflect the latest online items
                        ApplyChanges();
                    }
                }
            }
        }

        public IList<IOnlineItem> OnlineItems => onlineItems;

        public IOnlineItem FindItem(object clientHandle)
        {
            // Handles are compared with Equals, so a boxed number matches the number given to AddItem.
            return onlineItems.Find(item => Equals(item.ClientHandle, clientHandle));
        }

        public void AddItem(string itemId, object clientHandle)
        {
            if (itemId == null)
            {
                throw new ArgumentNullException(nameof(itemId));
            }

            // The item waits in addedItems until ApplyChanges; until then FindItem cannot see it,
            // so DeleteItem on its handle does nothing.
            addedItems.Add(new OnlineItem(deletedItems, itemId, clientHandle));
        }

        public void DeleteItem(object clientHandle)
        {
            if (clientHandle == null)
            {
                throw new ArgumentNullException(nameof(clientHandle));
            }

            // An unknown handle is ignored rather than reported.
            var item = FindItem(clientHandle);
            if (item != null)
            {
                deletedItems.Add(item);
            }
        }

        public void ApplyChanges()
        {
            lock (syncRoot)
            {
                // Removing before adding means a handle deleted and added again in one batch ends
                // up with only the new item.
                ApplyRemovedOnlineItems();
                ApplyAddedOnlineItems();

                // Remove duplicates
                var uniques = new Dictionary<string, IOnlineItem>();
                // The first item with a given ItemId wins; for items A("x"), B("y"), C("x") the
                // group gets A and B, while onlineItems still holds all three and notifications
                // still report C.
                for (int i = 0; i < onlineItems.Count; i++)
                {
                    if (!uniques.Keys.Contains(onlineItems[i].ItemId))
                    {
                        uniques.Add(onlineItems[i].ItemId, onlineItems[i]);
                    }
                }
                // The group is rebuilt from scratch on every call, while syncRoot is still held.
                parent.CreateVariableGroup(uniques.Values.ToList());
            }
        }

        public void Destroy()
        {
            Active = false;

            Dispose();
        }

        /// <summary>
        /// This and the following interface members are not supported and throw on any access.
        /// </summary>
        public int CyclesBeforeTransmission
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int PostCycles
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string TaskName
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int TimeInterval
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int TotalCycles
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public IList<TriggerRpnItem> TriggerCondition => throw new NotSupportedException();

        #endregion

        private readonly List<IOnlineItem> onlineItems = new List<IOnlineItem>(20);

        private readonly List<IOnlineItem> deletedItems = new List<IOnlineItem>();

        private readonly List<IOnlineItem> addedItems = new List<IOnlineItem>();

        private readonly object syncRoot = new object();

        private void ApplyRemovedOnlineItems()
        {
            // Each queued item is removed from onlineItems at most once, then the queue is
            // emptied.
            deletedItems.ForEach(temp => onlineItems.Remove(temp));
            deletedItems.Clear();
        }

        private void ApplyAddedOnlineItems()
        {
            onlineItems.AddRange(addedItems);
            addedItems.Clear();
        }

        private readonly DataAccessServer parent;

        private EventHandler<OnlineNotification2EventArgs> notification;

        internal void RaiseNotification()
        {
            // Checked before taking the lock, so an inactive subscription does no lookup work.
            if (!active)
                return;

            var res = new List<IOnlineValue>();

            lock (syncRoot)
            {
                foreach (var item in onlineItems)
                {
                    // Linear search over all parent values for each item, taking the first with a
                    // matching ItemId; an item with no value is reported with Bad status and the
                    // "???" placeholder.
                    var val =
                        parent.VariableValues.Values.FirstOrDefault(val2 => val2.ItemId.Equals(item.ItemId));

                    if (val != null)
                        res.Add(new OnlineValue(val.Value, OnlineItemStatusCode.Good, item.ClientHandle, item.ItemId));
                    else
                        res.Add(new OnlineValue("???", OnlineItemStatusCode.Bad, item.ClientHandle, item.ItemId));
                }
            }

            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a null invocation; handlers run after syncRoot is released.
            var handler = notification;
            if (handler != null)
            {
                var notif = new OnlineNotification(res);
                handler(this, new OnlineNotification2EventArgs(notif));
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        event EventHandler<OnlineNotification2EventArgs> IOnlineSubscription2.Notification
        {
            // Synchronized locks on this instance, a different lock from syncRoot, guarding only
            // changes to the handler list.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { notification += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { notification -= value; }
        }
    }
}

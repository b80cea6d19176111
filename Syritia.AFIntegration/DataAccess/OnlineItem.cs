/*
 * Holds the item id and client handle of one online read or write. Delete does not act at once: it
 * adds the item to a list that the creator passes in and that other items may share.
 */
using System.Collections.Generic;
using Syritia.Online.Services;

namespace Syritia.AFIntegration.DataAccess
{
    /// <summary>
    /// The model to read or write a value.
    /// </summary>
    class OnlineItem : IOnlineItem
    {
        /// <summary>
        /// This is the creator's list, held by reference, so every deletion is visible to whoever
        /// owns it.
        /// </summary>
        private readonly IList<IOnlineItem> deletedItems;

        internal OnlineItem(IList<IOnlineItem> deletedItems, string itemId, object clientHandle)
        {
            this.deletedItems = deletedItems;
            this.ItemId = itemId;
            this.ClientHandle = clientHandle;
        }

        #region IOnlineItem Members

        public string ItemId
        {
            get;
            private set;
        }

        public object ClientHandle
        {
            get;
            private set;
        }

        public void Delete()
        {
            // The only effect of deletion is that the item is appended to the list; its id and
            // handle stay unchanged.
            this.deletedItems.Add(this);
        }

        #endregion

    }   // class OnlineItem

}   // namespace Syritia.AFIntegration.DataAccess

/*
 * Wraps a sequence of online values as a notification. Only Values can be read; each of the three
 * count properties throws NotSupportedException.
 */
using System.Collections.Generic;
using Syritia.Online.Services;

namespace Syritia.AFIntegration.DataAccess
{
    class OnlineNotification : IOnlineNotification2
    {
        internal OnlineNotification(IEnumerable<IOnlineValue> values)
        {
            // The sequence is kept as the given reference, so Values returns exactly what the
            // creator supplied.
            this.Values = values;
        }

        #region IOnlineNotification2 Members

        public int ValueCount
        {
            // No count is kept, so callers must enumerate Values to learn how many values arrived.
            get { throw new System.NotSupportedException(); }
        }

        public int PreTriggerValueCount
        {
            get { throw new System.NotSupportedException(); }
        }

        public int PostTriggerValueCount
        {
            get { throw new System.NotSupportedException(); }
        }

        public IEnumerable<IOnlineValue> Values
        {
            get;
            private set;
        }

        #endregion
    }

}   // namespace Syritia.AFIntegration.DataAccess

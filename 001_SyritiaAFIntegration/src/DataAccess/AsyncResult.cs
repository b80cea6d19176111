using System;
using System.Threading;

namespace Syritia.AFIntegration.DataAccess
{
    // A dummy implementation of IASyncResult to fulfill interface demands.
    // (No meaning for now.)
    class AsyncResult : System.IAsyncResult
    {
        #region IAsyncResult

        /// <summary>
        /// Every member throws, so callers may hold the returned object but must not read any of
        /// its state or wait on its handle.
        /// </summary>
        public object AsyncState
        {
            get { throw new NotImplementedException(); }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { throw new NotImplementedException(); }
        }

        public bool CompletedSynchronously
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsCompleted
        {
            get { throw new NotImplementedException(); }
        }

        #endregion  // IAsyncResult

    }   // class AsyncResult

}   // namespace Syritia.AFIntegration.DataAccess

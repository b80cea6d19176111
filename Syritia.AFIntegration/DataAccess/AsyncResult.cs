using System;
using System.Threading;

namespace Syritia.AFIntegration.DataAccess
{
    // The IAsyncResult of an operation that completed synchronously, with its failure if any.
    class AsyncResult : System.IAsyncResult
    {
        private readonly object state;

        private WaitHandle waitHandle;

        internal AsyncResult(object state, Exception error)
        {
            this.state = state;
            this.Error = error;
        }

        /// <summary>
        /// The failure of the operation, thrown by its End method; null on success.
        /// </summary>
        internal Exception Error { get; private set; }

        #region IAsyncResult

        /// <summary>
        /// The operation has completed when the result is created, so its handle is signalled.
        /// </summary>
        public object AsyncState
        {
            get { return this.state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return this.waitHandle ?? (this.waitHandle = new ManualResetEvent(true)); }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }

        #endregion  // IAsyncResult

    }   // class AsyncResult

}   // namespace Syritia.AFIntegration.DataAccess

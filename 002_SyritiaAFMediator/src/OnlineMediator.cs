#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Syritia.Online.Services;
using Syritia.UIFramework;
using Syritia.AFIntegration.DataAccess;

namespace Syritia.AFMediator
{
    /// <summary>
    /// A service provider for the data access and debug services, holding the advised debug object.
    /// </summary>
    public class OnlineMediator : DataAccessServer, IServiceProvider, IDisposable
    {
        private unsafe IOnlDebug* m_pDebugObject;

        private IEditorFrame2 m_iEditorFrame;

        public unsafe OnlineMediator()
            : base()
        {
            m_pDebugObject = null;
        }//end constructor

        private unsafe void ko()
        {
            m_pDebugObject = null;
            m_iEditorFrame = null;
        }//end ko()

        public void Initialize(IEditorFrame2 editorFrame)
        {
            m_iEditorFrame = editorFrame;
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "p")]        
        public unsafe void AdviseDebugObject(IOnlDebug* pDebugObject)
        {
            // A null pointer is ignored and the previously advised object is kept; clearing goes
            // through UnadviseDebugObject.
            if (pDebugObject != null)
            {
                m_pDebugObject = pDebugObject;
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unadvise")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "p")]                
        public unsafe void UnadviseDebugObject(IOnlDebug* pDebugObject)
        {
            // Clears only when the caller passes the pointer currently held, so an unadvise for an
            // older or different object leaves the current one in place.
            if (m_pDebugObject == pDebugObject)
            {
                m_pDebugObject = null;
            }
        }

        public virtual object GetService(Type serviceType)
        {
			bool expected = true;
			object result = null;
			if (!((object)serviceType == null))
			{
				// Both service types resolve to this same instance; any other type, or a null
				// type, yields null.
				if (serviceType.Equals(typeof(IDataAccessService2)) == expected || serviceType.Equals(typeof(IDebugService2)) == expected)
				{
					result = this;
				}
			}
			return result;
        }

        #region IDisposable Members

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// References are dropped only when disposing is true.
			if (disposing == true)
			{
				this.ko();
			}
		}

		public sealed override void Dispose()
        {
			this.Dispose(true);
			GC.SuppressFinalize(this);
        }

        #endregion

    }
}

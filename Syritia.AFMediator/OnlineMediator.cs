#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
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

        private string[] m_variableGroup = new string[0];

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

        /// <summary>
        /// Reads the group's values from the debug object and sends them to the subscriptions;
        /// the view calls it when the debugger reports changed values.
        /// </summary>
        public unsafe void OnlineValuesChanged()
        {
            if (this.m_pDebugObject != null)
            {
                var values = this.m_pDebugObject->ReadVariables(this.m_variableGroup);
                this.VariableValues.Clear();
                for (var index = 0; index < values.Length; index++)
                {
                    // A variable without a value is left out; its items show "???".
                    if (values[index] != null)
                    {
                        this.VariableValues.Add(index, new VariableValue(values[index], this.m_variableGroup[index]));
                    }
                }
            }

            this.RaiseSubscriptionNotification();
        }

        /// <summary>
        /// Makes the items' variables the group the debug object watches.
        /// </summary>
        public override unsafe void CreateVariableGroup(IList<IOnlineItem> onlineItems)
        {
            this.m_variableGroup = onlineItems.Select(item => item.ItemId).ToArray();
            if (this.m_pDebugObject != null)
            {
                this.m_pDebugObject->CreateVariableGroup(this.m_variableGroup);
            }
        }

        /// <summary>
        /// Writes the values to the PLC through the debug object.
        /// </summary>
        public override unsafe void OverwriteVariableValues(IList<VariableValue> overwriteValues)
        {
            if (this.m_pDebugObject != null)
            {
                this.m_pDebugObject->WriteVariables(overwriteValues.Select(value => value.ItemId).ToArray(), overwriteValues.Select(value => value.Value).ToArray());
            }
        }

        public virtual object GetService(Type serviceType)
        {
			object result = null;
			if (serviceType != null)
			{
				// Both service types resolve to this same instance; any other type, or a null
				// type, yields null.
				if (serviceType.Equals(typeof(IDataAccessService2)) || serviceType.Equals(typeof(IDebugService2)))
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

		public void Dispose()
        {
			this.Dispose(true);
			GC.SuppressFinalize(this);
        }

        #endregion

    }
}

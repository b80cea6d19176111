/*
 * Exposes the instance path prefix, online flag and service provider of the base online context
 * through IOnlineContextExtension. Its explicit interface members read and write the inherited
 * properties directly, and the prefix given at construction is passed to the base.
 */
using System;
using Syritia.Plc.Internal;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// This class is an AF extension for the plc online context.
    /// <seealso cref="IOnlineContextExtension"/>
    /// </summary>
    class OnlineContextExtension : OnlineContext, IOnlineContextExtension
    {
        public OnlineContextExtension(string instancePathPrefix) : base(instancePathPrefix)
        {
        }

        #region IOnlineContextExtension Members

        /// <summary>
        /// Because the implementation is explicit, these members can only be reached through an
        /// IOnlineContextExtension reference.
        /// </summary>
        string IOnlineContextExtension.InstancePathPrefix
        {
            get { return this.InstancePathPrefix; }
            set { this.InstancePathPrefix = value; }
        }

        bool IOnlineContextExtension.IsOnline
        {
            get { return this.IsOnline; }
            set { this.IsOnline = value; }
        }

        IServiceProvider IOnlineContextExtension.ServiceProvider
        {
            get { return this.ServiceProvider; }
            set { this.ServiceProvider = value; }
        }

        #endregion
    }

}   // namespace Syritia.AFIntegration

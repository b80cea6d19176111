using System;
using Syritia.Online;

namespace Syritia.Plc.Internal
{
    /// <summary>
    /// An editor's online context: the instance path its variables are read under.
    /// </summary>
    public class OnlineContext : IOnlineContext
    {
        public OnlineContext(string instancePathPrefix)
        {
            this.InstancePathPrefix = instancePathPrefix;
        }

        /// <summary>
        /// E.g. "Resource1.Main.Inst." for the instance a worksheet is shown for, or null.
        /// </summary>
        public string InstancePathPrefix { get; set; }

        public bool IsOnline { get; set; }

        public IServiceProvider ServiceProvider { get; set; }
    }
}

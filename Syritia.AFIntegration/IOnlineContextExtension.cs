using System;

namespace Syritia.AFIntegration {

    /// <summary>
    /// Online functionality for the compiler context. Currently unused after switch to AbstractDocuments (but mustn´t be deleted
    /// because it is/could be still needed for code- and plc-generator)
    /// </summary>
    public interface IOnlineContextExtension {
        #region Properties

        /// <summary>
        /// Sets the prefix to instance path in codegeneration.
        /// </summary>
        /// <value>The instance path prefix.</value>
        /// <remarks>Null means no prefixtype (and is default)</remarks>
        string InstancePathPrefix { get; set; }
        
        /// <summary>
        /// Sets whether the compiler context is online or not
        /// </summary>
        /// <value><c>true</c> if online; otherwise, <c>false</c>.</value>
        bool IsOnline { get; set; }

        /// <summary>
        /// Gets or sets the service provider
        /// </summary>
        IServiceProvider ServiceProvider { get; set; }
        #endregion
    }  // end of IOnlineContextExtension Interface
} // end of ns

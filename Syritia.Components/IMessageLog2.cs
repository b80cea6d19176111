using System;

namespace Syritia.Components
{
    public enum MessageSeverity
    {
        Info,
        Warning,
        Error,
        Fatal,

        /// <summary>
        /// Progress details, e.g. the tasks a build runs.
        /// </summary>
        Verbose
    }

    /// <summary>
    /// A message log of the host. A message may carry a tag, a jump target and a help link;
    /// without a severity it is Info. Formatted messages are formatted with their parameters,
    /// localizable ones take their text from the resources first.
    /// </summary>
    public interface IMessageLog2
    {
        void FormattedMessage(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters);

        void FormattedMessage(string messageText, MessageSeverity severity, params object[] parameters);

        void FormattedMessage(string messageText, params object[] parameters);

        void LocalizableMessage(string resourceIdentifier, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters);

        void LocalizableMessage(string resourceIdentifier, MessageSeverity severity, params object[] parameters);

        void LocalizableMessage(string resourceIdentifier, params object[] parameters);

        void Message(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity);

        void Message(string messageText, object tag, Uri jumpUri, MessageSeverity severity);

        void Message(string messageText, object tag, MessageSeverity severity);

        void Message(string messageText, object tag, Uri jumpUri);

        void Message(string messageText, object tag);

        void Message(string messageText, Uri jumpUri, MessageSeverity severity);

        void Message(string messageText, MessageSeverity severity);

        void Message(string messageText, Uri jumpUri);

        void Message(string messageText);
    }

    /// <summary>
    /// The host's message logs by name, e.g. "Build" and "ErrorList".
    /// </summary>
    public interface IMessageLogs2
    {
        IMessageLog2 GetMessageLog(string key);

        void ClearMessageLog(string key);
    }
}

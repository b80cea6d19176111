/*
 * Keeps named in-memory message logs: GetMessageLog creates a MessageLog on first request and
 * returns the same one afterwards, and every overload of a log ends in Message(text, tag, jumpUri,
 * helpUri, severity), which stores a LogMessage and raises the owner's MessageWritten. Localizable
 * messages look up their text through the resource service, with the identifier itself as
 * fallback, before formatting. The dictionary of logs and each log's list are guarded by locks, so
 * logs may be written from several threads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syritia.Components
{
    /// <summary>
    /// The framework's message logs, created by name on first use.
    /// </summary>
    public class MessageLogs : IMessageLogs2
    {
        /// <summary>
        /// Keyed by log name with the default, case-sensitive comparer, and guarded by locking the
        /// dictionary itself.
        /// </summary>
        private readonly Dictionary<string, MessageLog> logs = new Dictionary<string, MessageLog>();

        private readonly ICommonResourceService2 resources;

        public MessageLogs(ICommonResourceService2 resources)
        {
            this.resources = resources;
        }

        /// <summary>
        /// Raised when a message is written to any log; the sender is the log.
        /// </summary>
        public event EventHandler<LogMessage> MessageWritten;

        public IMessageLog2 GetMessageLog(string key)
        {
            lock (this.logs)
            {
                MessageLog log;
                // The lookup and the insert share one lock, so two threads asking for a new name
                // get the same log.
                if (!this.logs.TryGetValue(key, out log))
                {
                    log = new MessageLog(this, key);
                    this.logs.Add(key, log);
                }

                return log;
            }
        }

        /// <summary>
        /// Clearing an unknown name creates an empty log; the cast holds because GetMessageLog only
        /// ever stores MessageLog instances.
        /// </summary>
        public void ClearMessageLog(string key)
        {
            ((MessageLog)this.GetMessageLog(key)).Clear();
        }

        private string Localize(string resourceIdentifier)
        {
            // A missing resource leaves the identifier itself, which then becomes the format
            // string.
            return this.resources.GetString(resourceIdentifier, resourceIdentifier);
        }

        /// <summary>
        /// One log: the messages written since it was last cleared.
        /// </summary>
        public class MessageLog : IMessageLog2
        {
            private readonly MessageLogs owner;

            /// <summary>
            /// Guarded by locking the list; outside the class it is only seen through the copy in
            /// Messages.
            /// </summary>
            private readonly List<LogMessage> messages = new List<LogMessage>();

            internal MessageLog(MessageLogs owner, string name)
            {
                this.owner = owner;
                this.Name = name;
            }

            public string Name { get; private set; }

            /// <summary>
            /// Returns a copy taken under the lock, so callers can enumerate it while other threads
            /// keep writing; changes to the copy do not reach the log.
            /// </summary>
            public IList<LogMessage> Messages
            {
                get
                {
                    lock (this.messages)
                    {
                        return this.messages.ToArray();
                    }
                }
            }

            public void FormattedMessage(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters)
            {
                // Formats with the current culture, not the UI culture; e.g. "{0} errors" with 3
                // gives "3 errors". A placeholder without a matching parameter makes string.Format
                // throw.
                this.Message(string.Format(CultureInfo.CurrentCulture, messageText, parameters), tag, jumpUri, helpUri, severity);
            }

            public void FormattedMessage(string messageText, MessageSeverity severity, params object[] parameters)
            {
                this.FormattedMessage(messageText, null, null, null, severity, parameters);
            }

            public void FormattedMessage(string messageText, params object[] parameters)
            {
                this.FormattedMessage(messageText, null, null, null, MessageSeverity.Info, parameters);
            }

            public void LocalizableMessage(string resourceIdentifier, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters)
            {
                // Localizes first, then formats, so the resource text carries the placeholders.
                this.FormattedMessage(this.owner.Localize(resourceIdentifier), tag, jumpUri, helpUri, severity, parameters);
            }

            public void LocalizableMessage(string resourceIdentifier, MessageSeverity severity, params object[] parameters)
            {
                this.LocalizableMessage(resourceIdentifier, null, null, null, severity, parameters);
            }

            public void LocalizableMessage(string resourceIdentifier, params object[] parameters)
            {
                this.LocalizableMessage(resourceIdentifier, null, null, null, MessageSeverity.Info, parameters);
            }

            public void Message(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity)
            {
                var message = new LogMessage(messageText, jumpUri, severity);
                lock (this.messages)
                {
                    this.messages.Add(message);
                }

                // Raised after the lock is released, on the writing thread, so a slow handler does
                // not block other writers of this log.
                this.owner.MessageWritten?.Invoke(this, message);
            }

            public void Message(string messageText, object tag, Uri jumpUri, MessageSeverity severity)
            {
                this.Message(messageText, tag, jumpUri, null, severity);
            }

            public void Message(string messageText, object tag, MessageSeverity severity)
            {
                this.Message(messageText, tag, null, null, severity);
            }

            public void Message(string messageText, object tag, Uri jumpUri)
            {
                this.Message(messageText, tag, jumpUri, null, MessageSeverity.Info);
            }

            public void Message(string messageText, object tag)
            {
                this.Message(messageText, tag, null, null, MessageSeverity.Info);
            }

            public void Message(string messageText, Uri jumpUri, MessageSeverity severity)
            {
                this.Message(messageText, null, jumpUri, null, severity);
            }

            public void Message(string messageText, MessageSeverity severity)
            {
                this.Message(messageText, null, null, null, severity);
            }

            public void Message(string messageText, Uri jumpUri)
            {
                this.Message(messageText, null, jumpUri, null, MessageSeverity.Info);
            }

            public void Message(string messageText)
            {
                this.Message(messageText, null, null, null, MessageSeverity.Info);
            }

            /// <summary>
            /// Empties the list without raising MessageWritten.
            /// </summary>
            internal void Clear()
            {
                lock (this.messages)
                {
                    this.messages.Clear();
                }
            }
        }
    }

    /// <summary>
    /// A message of a log.
    /// </summary>
    public class LogMessage : EventArgs
    {
        public LogMessage(string text, Uri jumpUri, MessageSeverity severity)
        {
            this.Text = text;
            this.JumpUri = jumpUri;
            this.Severity = severity;
        }

        public string Text { get; private set; }

        public Uri JumpUri { get; private set; }

        public MessageSeverity Severity { get; private set; }

        public override string ToString()
        {
            // Example: severity Warning, text "Missing task" and no jump URI give "Warning:
            // Missing task"; with a jump URI its original string follows in parentheses.
            return this.Severity + ": " + this.Text + (this.JumpUri != null ? " (" + this.JumpUri.OriginalString + ")" : string.Empty);
        }
    }
}

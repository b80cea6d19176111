/*
 * Wraps another compilation message log and passes on only the messages that pass a visibility
 * check. Each logging overload calls IsMessageVisible with its severity, or Info when it has none,
 * and with whatever jump and help links it has. Only when that returns true does it call the same
 * overload on the inner log. The check combines the severity list given at construction, a text
 * test on the help link, and, for messages with both links, a lookup of the jump target in the
 * active solution. The inner log and the filter are fixed at construction and are the only state.
 */
using System;
using Syritia.Components;
using Syritia.Project;
using Syritia.ST.AFIntegration;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// A filter for the compilation message log.
    /// </summary>
    [Serializable]
    class FilterMessageLog : MarshalByRefObject, IMessageLog2
    {
        #region Fields

        /// <summary>
        /// Receives every message that passes. The forwarding calls use it only after
        /// IsMessageVisible returned true, and that can only happen when it is not null.
        /// </summary>
        private readonly IMessageLog2 internalMessageLog;
        /// <summary>
        /// The severities that pass. An array passed directly to the params argument is stored as
        /// the same reference, so later changes to that array change the filter. Duplicate entries
        /// do no harm because the search stops at the first match.
        /// </summary>
        private readonly MessageSeverity[] filter;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the filter for the compilation message log.
        /// </summary>
        /// <param name="internalMessageLog">The internal compilation message log.</param>
        /// <param name="filter">A desired filter.</param>
        public FilterMessageLog(IMessageLog2 internalMessageLog, params MessageSeverity[] filter)
            : base()
        {
            // Nothing is checked here; a null inner log or filter is handled later, on each
            // message, by IsMessageVisible.
            this.internalMessageLog = internalMessageLog;
            this.filter = filter;
        }

        #endregion Constructors and Destructors

        #region Private Methods

        /// <summary>
        /// Nothing is visible when there is no inner log. An empty or null filter lets every
        /// severity through.
        /// </summary>
        private bool IsMessageVisible(MessageSeverity severity, Uri jumpUri, Uri helpUri)
        {
            // Starts as hidden, so a null inner log returns false without looking at the filter or
            // the links.
            var isVisible = false;

            var log = this.internalMessageLog;
            if (log != null)
            {
                if (this.filter == null || this.filter.Length == 0)
                {
                    isVisible = true;
                }
                else
                {
                    // A linear search. With a filter of Error and Warning, a Warning message
                    // matches on the second element and the loop stops there.
                    foreach (var f in this.filter)
                    {
                        if (f == severity)
                        {
                            isVisible = true;
                            break;
                        }
                    }
                }

                if (isVisible)
                {
                    // Messages that have a help link pass only if the link contains "stp/#" or
                    // "lex/#"; messages without a help link skip this check.
                    if (helpUri != null)
                    {
                        // This is a case-sensitive substring test on the whole link text, so the
                        // pattern may appear anywhere in the link and not only in its path.
                        if (!(helpUri.ToString().Contains("stp/#") || helpUri.ToString().Contains("lex/#")))
                        {
                            isVisible = false;
                        }
                        else if (jumpUri != null)
                        {
                            // ActiveSolution is used without a null check, so this step needs an
                            // open solution.
                            var solutionManager = AFHost.GetService(typeof(ISolutionManagerService)) as ISolutionManagerService;
                            // When the service cannot be found, the message keeps the visibility
                            // it has so far and stays shown.
                            if (solutionManager != null)
                            {
                                // Maps the jump link to a node of the open solution; a null result
                                // skips the sibling test.
                                var node = solutionManager.ActiveSolution.GetContentNode(jumpUri);
                                if (node != null)
                                {
                                    var hasStSibling = false;
                                    // A message is kept only when its node's parent is a program
                                    // organization unit that has a sibling of type ".st";
                                    // otherwise it is hidden. Messages whose jump target has no
                                    // node stay visible.
                                    if (node.Parent.NodeType == "ProgramOrganizationUnit")
                                    {
                                        // Only the parent's direct children are searched, not
                                        // deeper levels.
                                        foreach (ContentNode sibling in node.Parent.Nodes)
                                        {
                                            // A missing "Type" value, or one that is not a string,
                                            // gives null here and does not count as ".st".
                                            var fileExtension = sibling.GetUserDataValue("Type") as string;
                                            if (fileExtension == ".st")
                                            {
                                                hasStSibling = true;
                                                break;
                                            }
                                        }
                                    }

                                    // Also true when the parent is not a program organization
                                    // unit, because the search never ran in that case.
                                    if (!hasStSibling)
                                    {
                                        isVisible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return isVisible;
        }

        #endregion Private Methods

        #region IMessageLog2 Members

        public void FormattedMessage(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters)
        {
            // A hidden message is dropped without any sign to the caller.
            if (this.IsMessageVisible(severity, jumpUri, helpUri))
            {
                // The call is forwarded with the same overload, so the inner log gets its
                // arguments unchanged.
                this.internalMessageLog.FormattedMessage(messageText, tag, jumpUri, helpUri, severity, parameters);
            }
        }

        public void FormattedMessage(string messageText, MessageSeverity severity, params object[] parameters)
        {
            // With no links, only the presence of the inner log and the severity filter decide.
            if (this.IsMessageVisible(severity, null, null))
            {
                this.internalMessageLog.FormattedMessage(messageText, severity, parameters);
            }
        }

        /// <summary>
        /// Overloads without a severity are filtered as Info, so a filter that excludes Info drops
        /// them.
        /// </summary>
        public void FormattedMessage(string messageText, params object[] parameters)
        {
            if (this.IsMessageVisible(MessageSeverity.Info, null, null))
            {
                this.internalMessageLog.FormattedMessage(messageText, parameters);
            }
        }

        public void LocalizableMessage(string resourceIdentifier, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity, params object[] parameters)
        {
            if (this.IsMessageVisible(severity, jumpUri, helpUri))
            {
                this.internalMessageLog.LocalizableMessage(resourceIdentifier, tag, jumpUri, helpUri, severity, parameters);
            }
        }

        public void LocalizableMessage(string resourceIdentifier, MessageSeverity severity, params object[] parameters)
        {
            if (this.IsMessageVisible(severity, null, null))
            {
                this.internalMessageLog.LocalizableMessage(resourceIdentifier, severity, parameters);
            }
        }

        public void LocalizableMessage(string resourceIdentifier, params object[] parameters)
        {
            if (this.IsMessageVisible(MessageSeverity.Info, null, null))
            {
                this.internalMessageLog.LocalizableMessage(resourceIdentifier, parameters);
            }
        }

        public void Message(string messageText, object tag, Uri jumpUri, Uri helpUri, MessageSeverity severity)
        {
            if (this.IsMessageVisible(severity, jumpUri, helpUri))
            {
                this.internalMessageLog.Message(messageText, tag, jumpUri, helpUri, severity);
            }
        }

        public void Message(string messageText, object tag, Uri jumpUri, MessageSeverity severity)
        {
            // Overloads that pass a jump link but no help link skip the help-link test. The
            // solution lookup runs only inside that test, so these overloads skip it as well.
            if (this.IsMessageVisible(severity, jumpUri, null))
            {
                this.internalMessageLog.Message(messageText, tag, jumpUri, severity);
            }
        }

        public void Message(string messageText, object tag, MessageSeverity severity)
        {
            if (this.IsMessageVisible(severity, null, null))
            {
                this.internalMessageLog.Message(messageText, tag, severity);
            }
        }

        public void Message(string messageText, object tag, Uri jumpUri)
        {
            // The jump link has no effect on the decision here, because without a help link only
            // the Info severity is checked against the filter.
            if (this.IsMessageVisible(MessageSeverity.Info, jumpUri, null))
            {
                this.internalMessageLog.Message(messageText, tag, jumpUri);
            }
        }

        public void Message(string messageText, object tag)
        {
            if (this.IsMessageVisible(MessageSeverity.Info, null, null))
            {
                this.internalMessageLog.Message(messageText, tag);
            }
        }

        public void Message(string messageText, Uri jumpUri, MessageSeverity severity)
        {
            if (this.IsMessageVisible(severity, jumpUri, null))
            {
                this.internalMessageLog.Message(messageText, jumpUri, severity);
            }
        }

        public void Message(string messageText, MessageSeverity severity)
        {
            if (this.IsMessageVisible(severity, null, null))
            {
                this.internalMessageLog.Message(messageText, severity);
            }
        }

        /// <summary>
        /// Like the overload with an object tag: this one is checked as Info, and its jump link is
        /// never resolved against the solution.
        /// </summary>
        public void Message(string messageText, Uri jumpUri)
        {
            if (this.IsMessageVisible(MessageSeverity.Info, jumpUri, null))
            {
                this.internalMessageLog.Message(messageText, jumpUri);
            }
        }

        public void Message(string messageText)
        {
            if (this.IsMessageVisible(MessageSeverity.Info, null, null))
            {
                this.internalMessageLog.Message(messageText);
            }
        }

        #endregion
    }

}   // namespace Syritia.AFIntegration

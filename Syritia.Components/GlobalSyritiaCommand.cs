/*
 * Wraps a name with two delegates, one to run the command and one to report its state; the command
 * manager calls QueryState first and Execute only when the state is Enabled.
 */
using System;

namespace Syritia.Components
{
    public delegate void SyritiaCommandHandler(object context, params object[] parameters);

    public delegate CommandStates SyritiaCommandStateHandler(object context, params object[] parameters);

    /// <summary>
    /// A named command offered by a component; "Group.Name" places it in the menu "Group".
    /// </summary>
    public class GlobalSyritiaCommand
    {
        private readonly SyritiaCommandHandler handler;

        private readonly SyritiaCommandStateHandler stateHandler;

        public GlobalSyritiaCommand(string name, SyritiaCommandHandler handler, SyritiaCommandStateHandler stateHandler)
        {
            this.Name = name;
            this.handler = handler;
            this.stateHandler = stateHandler;
        }

        /// <summary>
        /// For handlers that need no input: the context and parameters are dropped.
        /// </summary>
        public GlobalSyritiaCommand(string name, Action handler, Func<CommandStates> stateHandler)
            : this(name, (context, parameters) => handler(), (context, parameters) => stateHandler())
        {
        }

        public string Name { get; private set; }

        public void Execute(object context, params object[] parameters)
        {
            // Runs the handler without checking the state; callers other than the command manager
            // have to check it themselves.
            this.handler(context, parameters);
        }

        public CommandStates QueryState(object context, params object[] parameters)
        {
            return this.stateHandler(context, parameters);
        }
    }
}

/*
 * Runs and queries global commands by name, looking them up across the components the framework
 * holds; a name that matches no command throws on Execute but reads as Invisible on QueryState.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syritia.Components
{
    /// <summary>
    /// The commands of all components, found by name.
    /// </summary>
    internal class CommandManager : ISyritiaCommandManager
    {
        private readonly SyritiaComponentFramework framework;

        public CommandManager(SyritiaComponentFramework framework)
        {
            this.framework = framework;
        }

        public IEnumerable<GlobalSyritiaCommand> Commands
        {
            // Rebuilt on every read from the framework's current components, so commands of
            // components added later show up; entries of a component's Commands that are not
            // GlobalSyritiaCommand are ignored.
            get { return this.framework.Components.SelectMany(c => c.Commands.OfType<GlobalSyritiaCommand>()); }
        }

        public void Execute(string commandName, object context, params object[] parameters)
        {
            var command = this.Find(commandName);
            if (command == null)
            {
                throw new ArgumentException("Unknown command '" + commandName + "'.", "commandName");
            }

            // A command whose state is not Enabled is skipped silently, with no exception.
            if (command.QueryState(context, parameters) == CommandStates.Enabled)
            {
                command.Execute(context, parameters);
            }
        }

        public CommandStates QueryState(string commandName, object context, params object[] parameters)
        {
            var command = this.Find(commandName);
            return command == null ? CommandStates.Invisible : command.QueryState(context, parameters);
        }

        private GlobalSyritiaCommand Find(string commandName)
        {
            // When two components offer the same name, the command listed first wins.
            return this.Commands.FirstOrDefault(c => c.Name == commandName);
        }
    }
}

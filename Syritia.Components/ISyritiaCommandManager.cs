/*
 * Looks up the components' global commands by name to run them or to ask their state.
 */
using System.Collections.Generic;

namespace Syritia.Components
{
    public interface ISyritiaCommandManager
    {
        IEnumerable<GlobalSyritiaCommand> Commands { get; }

        void Execute(string commandName, object context, params object[] parameters);

        CommandStates QueryState(string commandName, object context, params object[] parameters);
    }
}

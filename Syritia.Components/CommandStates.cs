/*
 * The two states a command reports; only Enabled lets the manager run it.
 */
namespace Syritia.Components
{
    public enum CommandStates
    {
        Invisible,
        Enabled
    }
}

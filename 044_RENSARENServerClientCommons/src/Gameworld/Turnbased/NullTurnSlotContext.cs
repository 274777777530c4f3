/*
 * Turn-slot context whose predefined command set is empty and whose NextCommand does nothing,
 * usable where a context is required but no scripted commands exist.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class NullTurnSlotContext : ITurnSlotContext
    {
        public NullTurnSlotContext()
        {
            PredefinedCommands = new NoPredefinedCommands();
        }

        public IPredefinedCommands PredefinedCommands { get; private set; }

        public void NextCommand()
        { }
    }
}

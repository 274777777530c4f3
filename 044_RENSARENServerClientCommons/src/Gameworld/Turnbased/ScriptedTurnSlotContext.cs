/*
 * A turn-slot context driven by a predefined command sequence, where each NextCommand pops the
 * next entry from it.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class ScriptedTurnSlotContext : ITurnSlotContext
    {
        public static readonly ITurnSlotContext NullContext = new NullTurnSlotContext();

        public ScriptedTurnSlotContext(IPredefinedCommands commands)
        {
            PredefinedCommands = commands;
        }

        public IPredefinedCommands PredefinedCommands { get; private set; }

        public void NextCommand()
        {
            PredefinedCommands.Pop();
        }
    }
}

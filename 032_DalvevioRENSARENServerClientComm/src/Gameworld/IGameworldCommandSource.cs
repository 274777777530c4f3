/*
 * Supplies gameworld commands as an enumerable, the shape IGameworldCommandProcessor.Execute
 * accepts.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldCommandSource
    {
        IEnumerable< IGameworldCommand > GameworldCommands { get; }
    }
}

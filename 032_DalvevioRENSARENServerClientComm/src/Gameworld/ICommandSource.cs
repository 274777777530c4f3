/*
 * Exposes the agent commands this source provides, as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICommandSource
    {
        IEnumerable< ICommand > AgentCommands { get; }
    }
}

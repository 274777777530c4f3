/*
 * Executes a sequence of gameworld commands handed over as one batch.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldCommandProcessor
    {
        void Execute( IEnumerable< IGameworldCommand > gameworldCommands );
    }
}

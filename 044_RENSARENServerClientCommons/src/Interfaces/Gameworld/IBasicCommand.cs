/*
 * Base for commands, holding a settable execution time.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface IBasicCommand
    {
        DateTime ExecutionTime { get; set; }
    }
}

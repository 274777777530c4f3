/*
 * Reports the names of the context entries a consumer requires.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface IRequiredContextEntries
    {
        IEnumerable<string> RequiredContextEntries { get; }
    }
}

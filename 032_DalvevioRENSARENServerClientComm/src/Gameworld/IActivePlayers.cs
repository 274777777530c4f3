using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// The ids of the players that are still in the mission.
    /// </summary>
    public interface IActivePlayers : IEnumerable<int>
    {
    }
}

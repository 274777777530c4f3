using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    /// <summary>
    /// Repository of all AI Teams
    /// </summary>
    public interface IAITeamRepository : IEnumerable<IAITeam>
    {
        /// <summary>
        /// Gets the AI Team with the specified team.
        /// </summary>
        IAITeam this[Team team] { get; }

        /// <summary>
        /// Gets the specified AI Team.
        /// </summary>
        /// <param name="team">The team.</param>
        IAITeam Get(Team team);

        /// <summary>
        /// Tries to get the value.
        /// </summary>
        /// <param name="team">The team.</param>
        /// <param name="aiTeam">The AITeam.</param>
        bool TryGetValue(Team team, out IAITeam aiTeam);
    }
}

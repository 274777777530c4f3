using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// The repository to hold all faction based AIs.
    /// </summary>
    /// <seealso cref="System.Collections.IEnumerable" />
    public interface IAIFactionRepository : IEnumerable<IAIFaction>, IGameworldSystem
    {
        /// <summary>
        /// Gets the AI faction with the specified faction.
        /// </summary>
        /// <value>
        /// The AI faction.
        /// </value>
        IAIFaction this[Faction faction] { get; }

        /// <summary>
        /// Gets the specified faction.
        /// </summary>
        /// <param name="faction">The faction.</param>
        IAIFaction Get(Faction faction);

        /// <summary>
        /// Tries to get the value.
        /// </summary>
        /// <param name="faction">The faction.</param>
        /// <param name="aiFaction">The AIFaction.</param>
        bool TryGetValue(Faction faction, out IAIFaction aiFaction);
    }
}

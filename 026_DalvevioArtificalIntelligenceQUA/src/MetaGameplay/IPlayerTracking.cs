using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// Tracks the player's whereabouts on the world map.
    /// </summary>
    public interface IPlayerTracking
    {
        /// <summary>
        /// Gets the graph node the player is currently on.
        /// </summary>
        IGraphNode CurrentPlayerGraphNode { get; }

        /// <summary>
        /// Gets the last known graph node of the player.
        /// </summary>
        IGraphNode LastKnownPlayerGraphNode { get; }

        /// <summary>
        /// Gets the player's world map entity.
        /// </summary>
        Entity PlayerWorldMapEntity { get; }

        /// <summary>
        /// Gets the player's world map agent component.
        /// </summary>
        WorldMapAgentComponent PlayerWorldMapAgentComponent { get; }

        /// <summary>
        /// Updates the tracking state.
        /// </summary>
        void Update();
    }
}

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using global::RENSAREN.Core.Compatibility;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// This is the high-level game logic, managing transitions between Metagameplay and Gameworld.
    /// </summary>
    public interface IGameStateController : ISnapshotable< GameStateControllerSnapshot >
    {
        /// <summary>
        /// Puts the current map back to the metagameplay-stage and returns to world map gameplay.
        /// </summary>
        void ReturnToWorldMap();

        /// <summary>
        /// Loads the current central battle, described by the current graph node, and switches to gameworld gameplay.
        /// </summary>
        void LoadBattle( string missionId );

        /// <summary>
        /// The node id names a world map graph node to be checked for a story battle.
        /// </summary>
        void CheckForStoryBattle(string nodeId );

        /// <summary>
        /// Called with the player entity once a story battle is over.
        /// </summary>
        void StoryBattleFinished(Entity playerEntity);

        /// <summary>
        /// Passes only win or loss; which players or teams won is tracked elsewhere.
        /// </summary>
        void OnMissionEnd( bool hasWon );

        /// <summary>
        /// Keeps the node, battle and enemy needed to fall back to the last battle.
        /// </summary>
        void SetLastBattleFallback(IGraphNode graphNode, IBattleComponent battleComponent, Entity enemyAgent);
    }
}

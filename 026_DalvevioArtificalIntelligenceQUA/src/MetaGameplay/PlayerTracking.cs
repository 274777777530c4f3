/*
 * Tracks two things for the AI: the world-map node the player entity stands on, and the node where
 * the player was last known to be. The last-known node is taken from the most recent battle event
 * reported by the world-map hint system. The constructor caches the player's components and calls
 * Update once, so both properties hold values as soon as the object exists. After that, callers
 * must call Update to refresh them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints;
using Dalvevio.RENSAREN.ServerClientCommons;
using System.Linq;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class PlayerTracking : IPlayerTracking
    {
        readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Cached once; Update reads its NodeId each time, so position changes show up without
        /// looking the component up again.
        /// </summary>
        readonly NodeGraphPositionComponent mPlayerNodeGraphPositionComponent;
        readonly IWorldMapHintSystem mWorldMapHintSystem;
        readonly AiPlayerTrackingRuntimeComponent mRuntimeData;

        public PlayerTracking(Entity playerWorldMapEntity, IGameworldInstance gameworldInstance, IWorldMapHintSystem worldMapHintSystem)
        {
            mWorldMapHintSystem = worldMapHintSystem;
            mGameworldInstance = gameworldInstance;
            PlayerWorldMapEntity = playerWorldMapEntity;

            PlayerWorldMapAgentComponent = PlayerWorldMapEntity.GetComponent<WorldMapAgentComponent>();
            mPlayerNodeGraphPositionComponent = PlayerWorldMapEntity.GetComponent<NodeGraphPositionComponent>();

            // GetOrCreateComponent attaches the runtime component to the campaign entity if it is
            // missing, so it is shared campaign-wide rather than kept per player.
            mRuntimeData = mGameworldInstance.MetaSystemsContext.EntitySystem.GetOrCreateComponent<AiPlayerTrackingRuntimeComponent>(mGameworldInstance.CampaignEntity);

            Update();
        }

        /// <summary>
        /// Refreshed only by Update, so it can lag behind the player's real node between calls.
        /// </summary>
        public IGraphNode CurrentPlayerGraphNode { get; private set; }
        public IGraphNode LastKnownPlayerGraphNode { get; private set; }
        public WorldMapAgentComponent PlayerWorldMapAgentComponent { get; }
        public Entity PlayerWorldMapEntity { get; }

        private void SetLastKnownPlayerPosition(IGraphNode lastKnownPlayerGraphNode)
        {
            LastKnownPlayerGraphNode = lastKnownPlayerGraphNode;
        }

        /// <summary>
        /// The current node comes from the position component, while the last-known node comes from
        /// battle events. The two can differ, because moving without a battle does not change the
        /// last-known node.
        /// </summary>
        public void Update()
        {
            CurrentPlayerGraphNode = mGameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(mPlayerNodeGraphPositionComponent.NodeId);

            var lastOrDefault = mWorldMapHintSystem.BattleEvents.LastOrDefault();
            // Becomes null when there are no battle events, because LastOrDefault returns null and
            // ?. passes that through.
            SetLastKnownPlayerPosition(lastOrDefault?.Node);
        }
    }
}

/*
 * Holds two calculations that act on a target node. The fake battle result finds the player agent
 * and builds the world map battle on the target node, using a fake random number generator and a
 * forced victory. It then publishes a battle event and a post-battle event, and cleans the battle
 * up for the player's faction. The node lock calculation turns the source's faction into a
 * one-faction lock result on the target node.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Fakes a world map battle on the target node, won by the player.
    /// </summary>
    public class FakeWorldMapBattleAtTargetCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new FakeWorldMapBattleAtTargetCalculationResult(entity);
        }
    }

    public class FakeWorldMapBattleAtTargetCalculationResult : ACalculationResult
    {
        public FakeWorldMapBattleAtTargetCalculationResult(Entity target) :
            base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The player is the first entity whose WorldMapAgentComponent reports IsPlayer. If
            // there is none, nothing changes and processing continues.
            var player = entitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
                .Where(a => a.Value.IsPlayer)
                .Select(a => a.Key)
                .FirstOrDefault();
            if (player == null)
            {
                return LogicStateResult.Continue;
            }

            GraphNodeComponent graphNodeComponent;
            // A target without a GraphNodeComponent is skipped without logging.
            if (Target.TryGetComponent(out graphNodeComponent))
            {
                var context = gameworldInstance.MetaSystemsContext;

                var nodeGraphSystem = context.NodeGraphSystem;
                var graphNode = nodeGraphSystem.GetGraphNodeFromId(graphNodeComponent.Id);
                gameworldInstance.CampaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.WorldMapTicks, 0f);
                WorldMapBattle worldMapBattle;
                // When GetWorldMapBattle returns false, no events are published, no cleanup runs,
                // and only an error is logged.
                if (graphNode.GetWorldMapBattle(player, new FakeRandomNumberGenerator(), MissionOutcome.Victory, out worldMapBattle))
                {
                    using (var eventPublisher = new EventPublisher(context.EventSystem))
                    {
                        // setup event to run the combat battle 
                        eventPublisher.PublishEvent(new WorldMapBattleEvent{Battle = worldMapBattle});
                        // The post-battle event is published after the battle event through the
                        // same publisher, and it also carries the player entity.
                        eventPublisher.PublishEvent(new WorldMapPostBattleEvent {WorldMapBattle = worldMapBattle, PlayerEntity = player});
                    }
                    // Cleanup runs after the publisher's using block has ended, with the faction
                    // of the player found above.
                    worldMapBattle.Cleanup(gameworldInstance, player.GetFaction());
                }
                else
                {
                    Logger.Debug.Error($"{nameof(FakeWorldMapBattleAtTargetCalculationResult)}.{nameof(ApplyLogicStateChanges)}():  Tried to fake a battle on node [{graphNode.Id}] that has *no* active BattleComponents whatsoever.");
                }
            }

            return LogicStateResult.Continue;
        }
    }

    /// <summary>
    /// Locks the target node for the faction of the Source.
    /// </summary>
    public class LockNodeForSourceTeamCalculation : ASharedEntityCalculation
    {
        public LockNodeForSourceTeamCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            FactionMemberComponent factionMemberComponent;
            // A source without a FactionMemberComponent yields no result, so nothing is locked.
            if (!calculationParameters.Source.TryGetComponent(out factionMemberComponent))
            {
                return null;
            }

            // The single faction id binds to the params array, so the lock result covers exactly
            // one faction.
            return new LockNodeCalculationResult(entity, factionMemberComponent.FactionId);
        }
    }
}

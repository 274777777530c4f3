/*
 * Drives world map turns. It keeps the player's world map agent, taken from spawn events. Every
 * accepted turn phase change checks for a world tick, which runs at SimulationEndTurn on a human
 * turn, and for a battle on the player's node, checked at SimulationEndRound. Ambush battles start
 * after a dialogue ends, and other battles start at once by publishing a level load and a
 * WorldMapBattleEvent. ProcessPostBattle publishes the post battle event, cleans up with the
 * player's faction as winner and ends the turn. mPlayerEntity must be set by a spawn event before
 * CheckForBattle or ProcessPostBattle run, since both dereference it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation
{
    public class WorldMapSimulation : ASimulation, IWorldMapSimulation, global::Dalvevio.Events.IEventListener<EntitySpawnedEvent>
    {
        private readonly INodeGraphSystem mNodeGraphSystem;
        /// <summary>
        /// Set from spawn events; a later player agent spawn replaces it.
        /// </summary>
        private Entity mPlayerEntity;

        /// <summary>
        /// Holds a pending ambush battle between CheckForBattle and the dialogue callback, and is
        /// cleared once that battle starts.
        /// </summary>
        private WorldMapBattle mWorldMapBattle;

        public WorldMapSimulation(IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(gameworldInstance, randomNumberGenerator)
        {
            mNodeGraphSystem = mGameworldInstance.MetaSystemsContext.NodeGraphSystem;
        }

        public void On(EntitySpawnedEvent eventData)
        {
            WorldMapAgentComponent component;
	        // Only entities that carry a WorldMapAgentComponent flagged IsPlayer are taken.
	        if (eventData.Entity.TryGetComponent(out component) && component.IsPlayer)
            {
                mPlayerEntity = eventData.Entity;
            }
        }

        public void ProcessPostBattle(WorldMapBattle worldMapBattle)
        {
            // Entering this phase also runs the tick and battle checks in the GotoTurnPhase
            // override.
            GotoTurnPhase(TurnPhase.WorldMapProcessPostBattle);

            if (worldMapBattle != null && worldMapBattle.BattleComponent != null)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    // Listeners receive the post battle event before Cleanup changes the node.
                    Publish(new WorldMapPostBattleEvent { WorldMapBattle = worldMapBattle, PlayerEntity = mPlayerEntity });
                }

                // The player's faction is passed as the winner, so Cleanup targets factions
                // hostile to the player.
                worldMapBattle.Cleanup(mGameworldInstance, mPlayerEntity.GetFaction());
            }

            RunEndTurnCommand(true);
        }

        protected override bool GotoTurnPhase(TurnPhase phase)
        {
            // The tick and battle checks run only when the base class accepts the phase change.
            if (!base.GotoTurnPhase(phase)) return false;
            CheckForWorldTick();

            CheckForBattle();

            return true;
        }

        private void CheckForWorldTick()
        {
            var isHumanPlayersTurn = !Groups.CurrentGroup.IsAIControlled;
            if ((this.CurrentPhase == TurnPhase.SimulationEndTurn) && isHumanPlayersTurn)
            {
                WorldTick();
            }
        }

        public void CheckForBattle(bool onlySimulationEnd = true)
        {
            // The node lookup happens before the phase test, so mPlayerEntity must already be set
            // even when the method returns early.
            var playerNode = mNodeGraphSystem.GetGraphNodeFromId(mPlayerEntity.GetGraphNodeId());
            // With the default true, the method only proceeds at SimulationEndRound; passing false
            // forces the check in any phase.
            if (this.CurrentPhase != TurnPhase.SimulationEndRound && onlySimulationEnd) return;
            // This call re-enters CheckForBattle through the override. The phase is now
            // WorldMapPrepareBattle, so the nested call returns at the phase test, which prevents
            // recursion.
            GotoTurnPhase(TurnPhase.WorldMapPrepareBattle);

            // On success, mWorldMapBattle is filled in by the out parameter.
            if (playerNode.GetWorldMapBattle(mPlayerEntity, RandomNumberGenerator, MissionOutcome.Victory, out mWorldMapBattle))
            {
                // Ambush battles are kept in mWorldMapBattle and started only from the dialogue
                // callback.
                if (mWorldMapBattle.BattleComponent.AgentType == GameLogicIDs.MetagameplayAgentTypes.Ambush_01)
                {
                    using (new VisualizationUnitPublisher(mGameworldInstance))
                    {
                        // The lambda runs when the visualization item is processed, not during
                        // this call.
                        mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() =>
                        {
                            var conversation = mGameworldInstance.MetaSystemsContext.DialogueSystem.CreateConversation(mGameworldInstance,
                                                                                                       "WorldMap/Events/EnemyOnMyNode", false, StartBattleAfterDialog, null);
                            mGameworldInstance.MetaSystemsContext.DialogueSystem.StartConversation(conversation);
                        }));
                    }
                }
                else
                {
                    StartBattle(mWorldMapBattle);
                    mWorldMapBattle = null;
                }
            }
            else
            {
                // With no battle, the simulation moves straight to the post battle phase without
                // calling ProcessPostBattle.
                GotoTurnPhase(TurnPhase.WorldMapProcessPostBattle);
            }
        }

        /// <summary>
        /// The conversation argument is ignored; the pending battle comes from the field.
        /// </summary>
        private void StartBattleAfterDialog(string conversation)
        {
            StartBattle(mWorldMapBattle);
            mWorldMapBattle = null;
        }

        private void StartBattle(WorldMapBattle battle)
        {
            // The phase is entered even when the battle or its component is null.
            GotoTurnPhase(TurnPhase.WorldMapStartBattle);
            if (battle != null && battle.BattleComponent != null)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    // The level load is published in its own visualization unit, and the battle
                    // event follows outside it.
                    mGameworldInstance.VisualizationItemFactory.PublishLoadLevelVisualizationItem(battle.BattleComponent.LevelName);
                }
                Publish(new WorldMapBattleEvent { Battle = battle });
            }
        }

        private void WorldTick()
        {
            GotoTurnPhase(TurnPhase.WorldMapTick);
			using (new VisualizationUnitPublisher(mGameworldInstance))
			{
				var context = NullTriggerActivityContext.Instance;
				mGameworldInstance.ActivitySystem.RunTriggerActivity(GameLogicIDs.TriggerActivities.WorldMapTick, context, mGameworldInstance.EnvironmentEntity);
			}
        }

        /// <summary>
        /// Disconnects need no handling on the world map.
        /// </summary>
        public override void ProcessPlayerDisconnect(int playerID)
        {
        }

        protected override IGroupSequence CreateGroupSequence()
        {
            // Turn order groups come from the factions.
            return mGameworldInstance.MetaSystemsContext.FactionSystem.CreateFactionSequence();
        }
    }
}

/*
 * Describes one world map battle: its graph node, its battle component, the enemy agent, and an
 * outcome that stays Abort until a caller sets it. Cleanup acts only when the outcome is Victory.
 * It can deactivate the battle component and the NodeNotWonBattleCompoment components on the
 * node's entity. It then collects the node's occupants that are hostile to the winning faction for
 * the despawn activity, and publishes a node update visualization. Defeat or an unset outcome
 * leaves the world unchanged.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation
{
    public class WorldMapBattle
    {
        public IGraphNode GraphNode { get; private set; }
        public IBattleComponent BattleComponent { get; private set; }

        public Entity EnemyAgent { get; private set; }
		
        public MissionOutcome Result { get; set; }

        public WorldMapBattle(IGraphNode graphNode, IBattleComponent battleComponent, Entity enemyAgent)
        {
            GraphNode = graphNode;
            BattleComponent = battleComponent;
            EnemyAgent = enemyAgent;
            // With Abort as the default, a battle whose result is never set gets no cleanup work.
            Result = MissionOutcome.Abort;
            // The check runs after the properties are assigned, but the throw still prevents the
            // object from being constructed with a null component.
            if (battleComponent == null) throw new Exception("WorldMapBattle.WorldMapBattle(): BattleComponent is null!");
        }

        public void Cleanup(IGameworldInstance gameworldInstance, Faction winningFaction)
        {
            // With no node, the method logs the problem and returns, without touching any entity.
            if (GraphNode == null)
            {
                Logger.Debug.Error("WorldMapBattle.Cleanup(): GraphNode for this Battle is null!");
                return;
            }
            switch (Result)
            {
                case MissionOutcome.Victory:
                    if (BattleComponent != null)
                    {
                        if (BattleComponent.DeactivateAfterBattle)
                        {
                            // DeactivateComponent returns false when the component is not on this
                            // node's entity. That case is only logged, and the
                            // NodeNotWonBattleCompoment deactivation below still runs.
                            if (!GraphNode.Entity.DeactivateComponent(BattleComponent)) Logger.Debug.Error("WorldMapBattle.Cleanup(): StoryBattleComponent does not belong to this GraphNode, won't deactivate!");
                            GraphNode.Entity.DeactivateComponents<NodeNotWonBattleCompoment>();
                        }
                    }

                    // ToArray materialises the filtered occupants before any despawn activity
                    // runs.
                    var enemies = GraphNode.OccupyingEntities.Where(p => IsFactionEnemy(winningFaction, p)).ToArray();
                    gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>();
                    using (new VisualizationUnitPublisher(gameworldInstance))
                    {
                        foreach (var e in enemies)
                        {
                            var context = NullTriggerActivityContext.Instance;
                            gameworldInstance.ActivitySystem.RunActivity(GameLogicIDs.Activities.DespawnAndDestroyWorldMapAgent, context, e, e.GetAgentGridPosition());
                            break;
                        }
                        // The node update is published in the same visualization unit as the
                        // despawn, after it.
                        gameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, gameworldInstance.VisualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(GraphNode.Entity)));
                    }
                    break;
                // Defeat, Abort and any other outcome fall through without changes.
                case MissionOutcome.Defeat:
                    break;
            }
        }

        /// <summary>
        /// Only an Enemy relationship counts, so a neutral or allied occupant is kept. Entities
        /// without a faction are never treated as enemies.
        /// </summary>
        private static bool IsFactionEnemy(Faction winningFaction, Entity p)
        {
            var foreignFaction = p.GetFaction();
            if (foreignFaction == null)
            {
                return false;
            }
            return winningFaction.GetRelationshipTo(foreignFaction) == FactionRelationship.Enemy;
        }
    }
}

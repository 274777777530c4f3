/*
 * Scouts a graph node together with the entities occupying it. ApplyLogicStateChanges resolves the
 * target's GraphNodeComponent id through the node graph system and then runs ScoutEntity on the
 * node entity and on each occupant. Every entity not yet scouted gets a state change result and is
 * recorded in a list. CreateVisualizationItem later walks that list, so it only shows entities
 * changed by an earlier apply call.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ScoutNodeCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Filled only by ScoutEntity, with the node first and then its occupants. Nothing in this
        /// class clears it.
        /// </summary>
        private readonly List<Entity> mEntites = new List<Entity>();

        public ScoutNodeCalculationResult(Entity target)
            : base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            var logicStateResult = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };

            INodeGraphSystem nodeGraphSystem = gameworldInstance.MetaSystemsContext.NodeGraphSystem;

            GraphNodeComponent graphNodeComponent;
            // A target without a GraphNodeComponent is not treated as a node. Nothing is scouted
            // or recorded, so the later visualization is an empty queue.
            if (!Target.TryGetComponent(out graphNodeComponent))
            {
                return LogicStateResult.Continue;
            }

            IGraphNode graphNode = nodeGraphSystem.GetGraphNodeFromId(graphNodeComponent.Id);

            // If the lookup yields null, the result goes back with Continue and no added changes.
            if (graphNode != null)
            {
                // Scout node
                ScoutEntity(graphNode.Entity, true, ref logicStateResult);

                // Also scout whatever is on the node (mostly agents)
                foreach (Entity entity in graphNode.OccupyingEntities)
                {
                    ScoutEntity(entity, false, ref logicStateResult);
                }
            }

            return logicStateResult;
        }

        private void ScoutEntity(Entity entity, bool isGraphNode, ref LogicStateResult result)
        {
            ScoutStateComponent scoutStateComponent;
            // Entities without a ScoutStateComponent, or already in the scouted state, are skipped
            // and not recorded, so scouting the same entity again adds no second change or visual.
            if (entity.TryGetComponent(out scoutStateComponent) && scoutStateComponent.CurrentState.Id != GameLogicIDs.States.ScoutStateScouted)
            {
                // Only the node entity itself gets ChangeNodeStateCalculationResult; occupants get
                // the plain ChangeStateCalculationResult.
                if (isGraphNode)
                {
                    result.AddQueued(new ChangeNodeStateCalculationResult(entity, scoutStateComponent, GameLogicIDs.States.ScoutStateScouted));
                }
                else
                {
                    result.AddQueued(new ChangeStateCalculationResult(entity, scoutStateComponent, GameLogicIDs.States.ScoutStateScouted));
                }

                mEntites.Add(entity);
            }
        }

        public override Visualization.IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue(string.Empty);
            // Each recorded entity adds two items, an agent view update followed by a node update,
            // whether it is the node or an occupant. With nothing recorded, an empty queue is
            // returned rather than null.
            foreach (Entity entity in mEntites)
            {
                visualizationQueue.Enqueue(visualizationItemFactory.CreateWorldMapAgentViewUpdateItem(entity));
                visualizationQueue.Enqueue(visualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(entity));
            }

            return visualizationQueue;
        }
    }
}

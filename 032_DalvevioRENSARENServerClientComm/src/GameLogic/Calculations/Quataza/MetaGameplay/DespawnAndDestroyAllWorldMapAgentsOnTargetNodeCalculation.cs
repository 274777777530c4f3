/*
 * Builds the results that clear world map agents off a node. Given a node entity, it looks up the
 * graph node, picks the node's occupying entities (only the AI-controlled ones when AIOnly is
 * set), and emits a despawn result for each of them, followed by a destroy result for each. AIOnly
 * is the only state, and the filter reads it for every occupant. When the entity has no
 * GraphNodeComponent, or its id maps to no graph node, it returns null instead of a list.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Will despawn and destroy all world map agents on the target node.
    /// </summary>
    public class DespawnAndDestroyAllWorldMapAgentsOnTargetNodeCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// When true, occupants that lack a ControlComponent or are not AI-controlled stay on the
        /// node. When false, every occupant is removed.
        /// </summary>
        public bool AIOnly { get; set; }

        [UsedImplicitly]
        public DespawnAndDestroyAllWorldMapAgentsOnTargetNodeCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            var nodeGraphSystem = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem;
            GraphNodeComponent graphNodeComponent;
            if (!entity.TryGetComponent(out graphNodeComponent))
            {
                return null;
            }

            var graphNode = nodeGraphSystem.GetGraphNodeFromId(graphNodeComponent.Id);
            if (graphNode == null)
            {
                return null;
            }

            // find active agents on the graphnode
            var entitiesToDestroy = graphNode.OccupyingEntities.Where(AIOrNotRestricted).ToList();
            // The filtered occupants are turned into a list once, so both passes below see the
            // same entities. For occupants A and B the output is Despawn A, Despawn B, Destroy A,
            // Destroy B.
            var resultsList = new List<ICalculationResult>();
            // deactivate the world map agent as soon as possible, so they're not counted in turn order calculations and stuff
            resultsList.AddRange(entitiesToDestroy.Select(occupyingEntity => new DespawnWorldMapAgentCalculationResult(occupyingEntity)));
            // then destroy the actual entities at the end
            resultsList.AddRange(entitiesToDestroy.Select(occupyingEntity => new DestroyEntityCalculationResult(occupyingEntity)));
            return resultsList;
        }
        
        private bool AIOrNotRestricted(Entity entity)
        {
            if (!AIOnly)
            {
                return true;
            }

            ControlComponent controlComponent;
            if (!entity.TryGetComponent(out controlComponent))
            {
                return false;
            }

            return controlComponent.IsAIControlled;
        }
    }

}

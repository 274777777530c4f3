/*
 * Builds teleport results that move the calculation's source agent onto one or more graph nodes.
 * The source must have a NodeGraphPositionComponent, whose node id becomes the starting point of
 * each TeleportToNodeTargetCalculationResult. With OverrideNodeTemplateId set, every graph node
 * whose TemplateReferenceComponent matches it is a destination. Otherwise the given entity is the
 * destination and must carry a GraphNodeComponent. Each failed check logs and returns null instead
 * of a sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class TeleportSourceToNodeTargetCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// 0 means no override, and the entity passed to GenerateMultipleCalculationResults is used
        /// as the destination.
        /// </summary>
        public int OverrideNodeTemplateId { get; set; }
        /// <summary>
        /// Written on each call from the source's position. It is read when the returned results
        /// are created.
        /// </summary>
        private string mStartingGraphNodeId;

        [UsedImplicitly]
        public TeleportSourceToNodeTargetCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(
            ICalculationParameters calculationParameters,
            Entity entity)
        {
            NodeGraphPositionComponent nodePositionComponent =
                calculationParameters.Source.GetComponent<NodeGraphPositionComponent>();

            if (nodePositionComponent == null)
            {
                Logger.Debug.Error(string.Format("{0}.{1}(): Source agent does not have a NodeGraphPositionComponent",
                    "TeleportSourceToNodeTargetCalculation",
                    "GenerateMultipleCalculationResults"));
                return null;
            }

            mStartingGraphNodeId = nodePositionComponent.NodeId;

            // Obtain the graphnode(s)
            List<Entity> nodeEntities = new List<Entity>();

            // First we try to obtain a node based on its templateId
            if (OverrideNodeTemplateId != 0)
            {
                // Scans every node in the node graph; nodes lacking a TemplateReferenceComponent
                // never match. ToArray fixes the matches before the emptiness check and the copy
                // into nodeEntities.
                var possibleNodes = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph
                    .GraphNodes.Where(a =>
                    {
                        TemplateReferenceComponent templateReferenceComponent = null;
                        return a.Entity.TryGetComponent(out templateReferenceComponent) &&
                               templateReferenceComponent.Reference == OverrideNodeTemplateId;
                    }).ToArray();

                // With no matching node, a warning is logged and null is returned, so no teleport
                // is produced.
                if (!possibleNodes.Any())
                {
                    Logger.Debug.Warning(string.Format(
                        "{0}.{1}(): Graphnode with TemplateReference {2} ({3} not found.",
                        "TeleportSourceToNodeTargetCalculation", "GenerateCalculationResult",
                        OverrideNodeTemplateId,
                        GameLogicIDs.GetShortPropertyName(OverrideNodeTemplateId)));

                    return null;
                }

                // Several nodes can share one template reference, and each match becomes its own
                // destination. For example, three matches give three teleport results for the same
                // agent.
                nodeEntities.AddRange(possibleNodes.Select(a => a.Entity));
            }
                // Else we simply use the target of the TriggerActivity
            else
            {
                // An entity without a GraphNodeComponent cannot be a destination, so a warning is
                // logged and null is returned.
                if (!entity.HasComponent<GraphNodeComponent>())
                {
                    Logger.Debug.Warning(string.Format(
                        "{0}.{1}(): Target Entity is not a graph node!",
                        "TeleportSourceToNodeTargetCalculation", "GenerateMultipleCalculationResults"));
                    return null;
                }

                nodeEntities.Add(entity);
            }

            // Generates a results for every graphnode - if there is more than one
            return nodeEntities.Select(a => new TeleportToNodeTargetCalculationResult(calculationParameters.Source, mStartingGraphNodeId, a));
        }
    }
}

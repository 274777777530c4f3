/*
 * Spawns a world-map agent from an entity template onto a graph node. The target node is the first
 * graph node whose template reference equals NodeId, or the activity source when NodeId is 0. The
 * template is TemplateId, or the spawnable-entity number from the trigger activity context when
 * TemplateId is 0. If the template exists, a SpawnWorldMapAgentCalculationResult is recorded
 * against the source entity, and the source is also passed to it as the third argument.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.GameLogic.Components;
    using RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
    using global::RENSAREN.Core.Compatibility.Logging;
    using System.Linq;

    public class SpawnWorldMapAgentFromTemplateOnTargetNodeSourceCalculation : ASourceCalculation
    {
        public int TemplateId { get; set; }
        public int NodeId { get; set; }

        [UsedImplicitly]
        public SpawnWorldMapAgentFromTemplateOnTargetNodeSourceCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            Entity targetNode = null;
            if (NodeId != 0)
            {
                // NodeId is matched against TemplateReferenceComponent.Reference, not against a
                // graph node id. If several nodes match, only the first is used.
                IGraphNode nodeEntity = activityParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes.Where(a =>
                {
                    TemplateReferenceComponent templateRef;
                    if (!a.Entity.TryGetComponent(out templateRef))
                    {
                        return false;
                    }
                    return templateRef.Reference == NodeId;
                })
                                                             .FirstOrDefault();
                if (nodeEntity == null)
                {
                    Logger.Debug.Warning(string.Format("UnlockNodeForFactionsCalculation.GenerateCalculationResult(): Graphnode with TemplateReference {0} ({1} not found.", NodeId, GameLogicIDs.GetShortPropertyName(NodeId)));
                    // A missing node stops the spawn after the warning, before any template
                    // lookup.
                    return;
                }

                targetNode = nodeEntity.Entity;
            }
            else
            {
                // Without a NodeId, the source entity itself becomes the spawn location.
                targetNode = activityParameters.Source;
            }

            var templateToSpawn = TemplateId;
            if (templateToSpawn == 0)
            {
                // This is the fallback to the trigger context. For example, TemplateId 0 with a
                // context value of 17 spawns template 17.
                templateToSpawn = activityParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.SpawnableEntity);
            }

            // If the value is still zero after the fallback, there is nothing to spawn.
            if (templateToSpawn == 0)
            {
                return;
            }

            var spawnTemplate = activityParameters.GameworldInstance.EntityFactory.GetEntityTemplate(templateToSpawn);

            // An unknown template is ignored without a warning, unlike a missing node.
            if (spawnTemplate != null)
            {
                SpawnWorldMapAgentCalculationResult calcResult = new SpawnWorldMapAgentCalculationResult(spawnTemplate, targetNode, activityParameters.Source);
                activityParameters.ResultBuilder.AddEntityResult(activityParameters.Source, calcResult);
            }
        }
    }
}

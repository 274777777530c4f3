/*
 * Hides or reveals world-map graph nodes by attaching or deactivating a hidden-marker component.
 * The calculation picks its targets and yields one result per target carrying the HideNode flag.
 * The targets are either every graph node whose template reference equals OverrideNodeTemplateId,
 * or else the entity it is evaluated for. Each result changes the logic state when applied, then
 * queues a visualization that can optionally include the pathfinding item before refreshing the
 * node.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using System.Collections.Generic;
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.GameLogic.Components;
    using RENSAREN.ServerClientCommons.GameLogic.Visualization;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Metagameplay.Components;
    using RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
    using System.Linq;
    using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
    using global::RENSAREN.Core.Compatibility.Logging;

    public class HideNodeCalculation : ASharedEntityCalculation
    {
        public bool HideNode { get; set; } = true;

        public int OverrideNodeTemplateId { get; set; }

        [UsedImplicitly]
        public HideNodeCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            var targetEntities = new List<Entity>();

            // A nonzero override replaces the evaluated entity. For example,
            // OverrideNodeTemplateId 42 collects every graph node whose
            // TemplateReferenceComponent.Reference is 42, so several nodes can change at once.
            if (OverrideNodeTemplateId != 0)
            {
                var foundNodes = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes.Where(a =>
                {
                    TemplateReferenceComponent templateRef;
                    // Nodes without a template reference can never match the override and are
                    // skipped.
                    if (!a.Entity.TryGetComponent(out templateRef))
                    {
                        return false;
                    }
                    return templateRef.Reference == OverrideNodeTemplateId;
                })
                                         .ToArray();
                if (!foundNodes.Any())
                {
                    Logger.Debug.Warning(string.Format("UnlockNodeForFactionsCalculation.GenerateCalculationResult(): Graphnode with TemplateReference {0} ({1} not found.", OverrideNodeTemplateId, GameLogicIDs.GetShortPropertyName(OverrideNodeTemplateId)));
                    // When no node matches, the method returns null instead of an empty sequence.
                    return null;
                }

                targetEntities.AddRange(foundNodes.Select(a => a.Entity));
            }
            else
            {
                targetEntities.Add(entity);
            }


            // Results are created lazily as the sequence is enumerated, and each keeps the default
            // of updating precalculated paths.
            return targetEntities.Select(a => new HideNodeCalculationResult(a, HideNode));
        }
    }

    public class HideNodeCalculationResult : ACalculationResult
    {
        private readonly bool mHideNode;
        /// <summary>
        /// When false, the visualization leaves out the pathfinding item. The group calculation
        /// passes false and adds a single path update after all its nodes.
        /// </summary>
        private readonly bool mUpdatePrecalculatedPaths;

        public HideNodeCalculationResult(Entity target, bool hideNode, bool updatePrecalculatedPaths = true)
          : base(target)
        {
            mUpdatePrecalculatedPaths = updatePrecalculatedPaths;
            mHideNode = hideNode;
        }

        /// <summary>
        /// Applying is idempotent per flag: hiding a node that already has the marker, or unhiding
        /// one that has none, changes nothing.
        /// </summary>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            NodeHiddenComponent nodeHiddenComponent;
            if (!Target.TryGetComponent(out nodeHiddenComponent))
            {
                // This is an unhide request on a node with no marker, so there is nothing to
                // remove.
                if (!mHideNode)
                {
                    return LogicStateResult.Continue;
                }
                // On the first hide, the marker is created and attached through the entity system.
                nodeHiddenComponent = new NodeHiddenComponent();
                entitySystem.AddComponent(Target, nodeHiddenComponent);
            }
            else
            {
                if (mHideNode)
                {
                    return LogicStateResult.Continue;
                }
                // An unhide deactivates the existing marker through the entity system rather than
                // adding new state.
                entitySystem.DeactivateComponent(Target, nodeHiddenComponent);
            }


            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // When it is requested, the pathfinding item is queued ahead of the node update item.
            return new VisualizationQueue("")
                   .ThenIf(mUpdatePrecalculatedPaths, visualizationItemFactory.CreateWorldMapNodeGraphPathfindingVisualizationItem())
                   .Then(visualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(Target));
        }
    }
}

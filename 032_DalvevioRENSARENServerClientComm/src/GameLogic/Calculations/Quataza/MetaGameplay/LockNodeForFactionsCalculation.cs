/*
 * Locks graph nodes against chosen factions. The calculation first decides which node entities to
 * lock: either the target entity, or, when a template id is set, every graph node whose entity
 * carries a matching template reference. It then produces one lock result per node, each with its
 * own array of the factions. Each result, when applied, makes sure the node has a
 * NodeLockComponent and adds the factions it does not already hold. It then asks for a node update
 * visualization.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// You can specify the factions that will get locked on through the <see cref="LockedFactions"/> field.
    /// </summary>
    public class LockNodeForFactionsCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Copied into a separate array for each result as the results are enumerated.
        /// </summary>
        public List<int> LockedFactions { get; set; } = new List<int>();

        /// <summary>
        /// If specified, will dynamically determine which nodes will be locked. Otherwise the current target entity will be locked from this calculation (TargetSelection).
        /// </summary>
        public int OverrideNodeTemplateId { get; set; }

        [UsedImplicitly]
        public LockNodeForFactionsCalculation()
        {
        }
        
        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            var responsibleEntities = new List<Entity>();
            // Zero means no override. With 0, the single result targets the entity being
            // calculated on. A nonzero id locks every node whose template reference equals it.
            if (OverrideNodeTemplateId != 0)
            {
                var matchingGraphNodes = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes.Where(a =>
                {
                    // Nodes without a TemplateReferenceComponent never match.
                    TemplateReferenceComponent templateReference = null;
                    if (!a.Entity.TryGetComponent(out templateReference))
                    {
                        return false;
                    }
                    return templateReference.Reference == OverrideNodeTemplateId;
                }).ToArray();

                if (!matchingGraphNodes.Any())
                {
                    Logger.Debug.Warning($"UnlockNodeForFactionsCalculation.GenerateCalculationResult(): Graphnode with TemplateReference {OverrideNodeTemplateId} ({GameLogicIDs.GetShortPropertyName(OverrideNodeTemplateId)} not found.");
                    // Returning null here means nothing is locked, not even the current target.
                    return null;
                }

                responsibleEntities.AddRange(matchingGraphNodes.Select(a => a.Entity));
            }
            else
            {
                responsibleEntities.Add(entity);
            }

            // The Select is lazy, so the results and their faction arrays are created when the
            // caller enumerates the sequence.
            return responsibleEntities.Select(a => new LockNodeCalculationResult(a, LockedFactions.ToArray()));
        }
    }

    public class LockNodeCalculationResult : ACalculationResult
    {
        private readonly int[] mLockedFactions;
        
        public LockNodeCalculationResult(Entity target, params int[] lockedFactions) :
            base(target)
        {
            mLockedFactions = lockedFactions;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // An empty faction list leaves the node untouched and adds no NodeLockComponent.
            if (mLockedFactions.IsEmpty())
            {
                return ControlFlowResult.Continue;
            }

            NodeLockComponent nodeLockComponent;
            if (!Target.TryGetComponent(out nodeLockComponent))
            {
                nodeLockComponent = new NodeLockComponent();
                entitySystem.AddComponent(Target, nodeLockComponent);
            }

            // Factions that are already locked are skipped, so no duplicates are added. For
            // example, existing [2] locked with [2, 5] becomes [2, 5].
            foreach (var factionId in mLockedFactions)
            {
                if (!nodeLockComponent.LockedFactions.Contains(factionId))
                {
                    nodeLockComponent.LockedFactions.Add(factionId);
                }
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(Target);
        }
    }
}

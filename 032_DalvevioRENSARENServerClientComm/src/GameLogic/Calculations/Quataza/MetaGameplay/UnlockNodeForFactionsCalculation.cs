/*
 * Unlocks graph nodes for the configured factions by producing one UnlockNodeCalculationResult per
 * chosen node. When OverrideNodeTemplateId is nonzero, the chosen nodes are every graph node whose
 * TemplateReferenceComponent matches it. If none match, a warning is logged and null is returned.
 * Otherwise the entity passed in is used as the node.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class UnlockNodeForFactionsCalculation : ASharedEntityCalculation
    {
        public int OverrideNodeTemplateId { get; set; }
        /// <summary>
        /// Starts empty; if it is left empty, every result produced skips the removal.
        /// </summary>
        public List<int> UnlockedFactions { get; set; } = new List<int>(0);

        [UsedImplicitly]
        public UnlockNodeForFactionsCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(
            ICalculationParameters calculationParameters, Entity entity)
        {
            // Obtain the graphnode(s)
            List<Entity> nodeEntities = new List<Entity>();

            // First we try to obtain a node based on its templateId
            if (OverrideNodeTemplateId != 0)
            {
                // Nodes lacking a TemplateReferenceComponent never match, so they are never
                // unlocked through the override.
                List<IGraphNode> possibleNodes = calculationParameters.GameworldInstance
                    .MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes
                    .Where(a =>
                {
                    TemplateReferenceComponent templateReferenceComponent = null;
                    return a.Entity.TryGetComponent(out templateReferenceComponent) &&
                           templateReferenceComponent.Reference == OverrideNodeTemplateId;
                }).ToList();
                
                if (!possibleNodes.Any())
                {
                    Logger.Debug.Warning(string.Format(
                        "UnlockNodeForFactionsCalculation.GenerateCalculationResult(): Graphnode with TemplateReference {0} ({1} not found.",
                        OverrideNodeTemplateId,
                        GameLogicIDs.GetShortPropertyName(OverrideNodeTemplateId)));
                    return null;
                }
                // Two nodes with the same template reference give two results, for example. Each
                // result gets its own copy of the faction list from ToArray.
                nodeEntities.AddRange(possibleNodes.Select(a => a.Entity));
            }

            else
            {
                // The entity is used directly; if it lacks a NodeLockComponent, the result leaves
                // it unchanged.
                nodeEntities.Add(entity);
            }

            // Generates a results for every graphnode - if there is more than one
            return nodeEntities.Select(a => new UnlockNodeCalculationResult(a, UnlockedFactions.ToArray()));
        }
    }
}

/*
 * Hides or reveals every graph node whose GroupId equals NodeGroupID. It builds one
 * HideNodeCalculationResult per matching node with path updating switched off. It then appends a
 * single UpdatePrecaclculatedNodeGraphPathsCalculationResult, so the pathfinding visualization
 * runs once for the whole group instead of once per node.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using System.Collections.Generic;
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
    using System.Linq;
    using global::RENSAREN.Core.Compatibility.Logging;

    public class HideNodeGroupCalculation : ASharedEntityCalculation
    {
        public bool HideNode { get; set; } = true;

        public int NodeGroupID { get; set; }

        [UsedImplicitly]
        public HideNodeGroupCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            // A group id of 0 is treated as unset and produces no results.
            if (NodeGroupID == 0)
            {
                return null;
            }

            var foundNode = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraph.GraphNodes.Where(a => a.GroupId == NodeGroupID)
                                               .ToArray();

            if (!foundNode.Any())
            {
                Logger.Debug.Warning(string.Format("UnlockNodeForFactionsCalculation.GenerateCalculationResult(): GraphNodeGroup with TemplateReference {0} ({1} not found.", NodeGroupID, GameLogicIDs.GetShortPropertyName(NodeGroupID)));
                return null;
            }

            var calcResults = foundNode.Select(a => new HideNodeCalculationResult(a.Entity, HideNode, false)).ToList<ICalculationResult>();
            // This result is appended last and has a null target. It only queues the pathfinding
            // visualization, so it follows all the node changes.
            calcResults.Add(new UpdatePrecaclculatedNodeGraphPathsCalculationResult(null));

            return calcResults;
        }
    }
}

/*
 * Unlocks a single graph node, found by its string Id, for the factions listed in
 * UnlockedFactions. The evaluated entity is ignored. The result targets the found node's entity
 * and receives an array copy of the faction list taken at generation time.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using System.Collections.Generic;
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
    using System.Linq;

    public class UnlockNodeByIdCalculation : ASharedEntityCalculation
    {
        public string Id { get; set; }
        public List<int> UnlockedFactions { get; set; } = new List<int>(0);

        [UsedImplicitly]
        public UnlockNodeByIdCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            IGraphNode nodeGraphNode = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(Id);
            // An unknown Id returns null, so no unlock result is produced.
            if (nodeGraphNode == null)
            {
                return null;
            }
            return new UnlockNodeCalculationResult(nodeGraphNode.Entity, UnlockedFactions.ToArray());
        }
    }
}

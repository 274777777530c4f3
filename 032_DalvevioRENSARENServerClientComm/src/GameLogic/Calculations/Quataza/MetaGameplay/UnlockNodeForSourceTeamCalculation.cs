using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Unlocks a node for the faction of the Source.
    /// </summary>
    public class UnlockNodeForSourceTeamCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// If left empty, will unlock the node that is being calculated on (target selection). You can specify the name of another node to unlock through this field.
        /// </summary>
        public string NodeName { get; set; } = "";

        [UsedImplicitly]
        public UnlockNodeForSourceTeamCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            Entity nodeEntity = null;
            if (!string.IsNullOrEmpty(NodeName))
            {
                // A named node that cannot be found is logged and yields no result instead of
                // falling back to the target.
                var graphNode = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(NodeName);
                if (graphNode == null)
                {
                    Logger.Debug.Error("UnlockNodeForSourceTeamCalculation.GenerateCalculationResult(): NodeName not found!");
                    return null;
                }

                nodeEntity = graphNode.Entity;
            }
            else
            {
                // An empty or null NodeName unlocks the node under target selection.
                nodeEntity = entity;
            }

            FactionMemberComponent factionMemberComponent;
            // The faction check runs after the node lookup, so a missing node is logged even when
            // the source has no faction.
            if (!calculationParameters.Source.TryGetComponent(out factionMemberComponent))
            {
                return null;
            }

            return new UnlockNodeCalculationResult(nodeEntity, factionMemberComponent.FactionId);
        }
    }
}

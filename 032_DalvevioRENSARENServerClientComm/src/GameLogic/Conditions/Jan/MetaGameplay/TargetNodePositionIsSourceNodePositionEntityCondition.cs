/*
 * Entity condition that passes when the source and the target are on the same graph node.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
    public class TargetNodePositionIsSourceNodePositionEntityCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetNodePositionIsSourceNodePositionEntityCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            // A missing target fails the condition instead of being compared.
            if (entityCalculationParameters.Target == null)
                return false;

            // Equals compares the two node ids by value, so two separately obtained ids for the
            // same node match.
            return entityCalculationParameters.Source.GetGraphNodeId().Equals(
                entityCalculationParameters.Target.GetGraphNodeId());
        }
    }
}

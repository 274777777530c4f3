/*
 * Passes only when the target workspace's cover equals the FullCover singleton, so any other cover
 * value fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class HasFullCoverCondition : AnEntityCondition
    {
        public HasFullCoverCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.TargetWorkspace.Cover == FullCover.Instance;
        }
    }
}

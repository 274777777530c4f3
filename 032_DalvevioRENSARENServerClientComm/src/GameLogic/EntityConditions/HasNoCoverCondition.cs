/*
 * Passes only when the target workspace's cover equals the NoCover singleton, mirroring the full
 * cover check, and fails for every other cover value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class HasNoCoverCondition : AnEntityCondition
    {
        public HasNoCoverCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.TargetWorkspace.Cover == NoCover.Instance;
        }
    }
}

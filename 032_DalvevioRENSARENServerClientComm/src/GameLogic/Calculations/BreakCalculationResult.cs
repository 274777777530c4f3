using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    /// <summary>
    /// Queued last to stop the rest of a sequence, e.g. when the target died or was interrupted
    /// on its way. It changes nothing and shows nothing.
    /// </summary>
    public class BreakCalculationResult : ACalculationResult
    {
        public BreakCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            return ControlFlowResult.Break;
        }
    }
}

/*
 * Holds a target entity and a status value id. When applied, it asks the status value system to
 * set that value to its maximum, then returns Continue so processing goes on.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetStatusValueToMaxCalculationResult : ACalculationResult
    {
        private readonly int mStatusValueId;

        public SetStatusValueToMaxCalculationResult(Entity target, int statusValueId) : base(target)
        {
            mStatusValueId = statusValueId;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.StatusValueSystem.SetToMaximum(Target, mStatusValueId);
            return ControlFlowResult.Continue;
        }
    }
}

/*
 * Applies a stored minimum to one status value of the target by delegating to the gameworld's
 * status value system, then lets control flow continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetEntityMinStatusValueCalculationResult : ACalculationResult
    {
        private readonly float mNewValue;
        /// <summary>
        /// Holds the status value id, not a value; it is the second argument to SetMinValue.
        /// </summary>
        private readonly int mStatusValue;

        public SetEntityMinStatusValueCalculationResult(Entity target, int statusValue, float newValue)
            : base(target)
        {
            mStatusValue = statusValue;
            mNewValue = newValue;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.StatusValueSystem.SetMinValue(Target, mStatusValue, mNewValue);

            return ControlFlowResult.Continue;
        }
    }
}

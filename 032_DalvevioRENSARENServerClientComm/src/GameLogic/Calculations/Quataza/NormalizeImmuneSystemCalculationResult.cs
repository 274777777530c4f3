/*
 * Moves the target's ImmuneSystem status value halfway toward its ImmuneSystemNormale value,
 * rounding the step up. The value is not written directly. Instead a
 * ModifyStatusValueByAmountCalculationResult is queued with the computed amount, and control flow
 * continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Normalizes the immune status: it is changed by the difference between the maximum
    /// immune status and the immune status, divided by two and rounded up.
    /// </summary>
    public class NormalizeImmuneSystemCalculationResult : ACalculationResult
    {
        private IRandomNumberGenerator mRng;

        public NormalizeImmuneSystemCalculationResult(Entity target, IRandomNumberGenerator rng) : base(target)
        {
            mRng = rng;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // A missing status value counts as 0.
            float immuneSystem = Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.ImmuneSystem, 0);
            // Example: normale 80 and current 55 give (80-55)/2 = 12.5, rounded up to 13. Normale
            // 50 and current 65 give -7.5, which Ceiling turns into -7, so values above the
            // normale drop by slightly less than half.
            int immuneSystemChange = (int)Math.Ceiling((Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.ImmuneSystemNormale, 0) - immuneSystem) / 2);
            

            var ret = new LogicStateResult() { Result = ControlFlowResult.Continue };

            ret.AddQueued(new ModifyStatusValueByAmountCalculationResult(Target, GameLogicIDs.AgentStatusValues.ImmuneSystem, immuneSystemChange));

            return ret;
        }
    }
}

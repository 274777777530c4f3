/*
 * Rolls once against the target's ImmuneSystem status value. On failure it queues an
 * AddOrEscalateAfflictionCalculationResult for Infection with escalation enabled, so a target
 * without the infection gains it and one that has it moves on a state. Nothing is changed
 * directly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Rolls a check against the immune status; if the roll is above the threshold,
    /// affliction 1507329 is added or escalated.
    /// Threshold is computed as follows
    /// IMMUNESTATUSES/50
    /// </summary>
    public class RollImmuneSystemCalculationResult : ACalculationResult
    {
        private IRandomNumberGenerator mRng;

        public RollImmuneSystemCalculationResult(Entity target, IRandomNumberGenerator rng) : base(target)
        {
            mRng = rng;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var ret = new LogicStateResult() { Result = ControlFlowResult.Continue };
            // Example: ImmuneSystem 40 gives 0.8, so a draw above 0.8 fails. At 50 or more the
            // threshold is at least 1. A missing value gives 0, where any draw above 0 fails.
            float immHeal = Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.ImmuneSystem, 0) / 50.0f;

            if (mRng.GetRandomDouble() > immHeal)
            {
                ret.AddQueued(new AddOrEscalateAfflictionCalculationResult(Target, GameLogicIDs.Afflictions.Infection, true));
            }
            return ret;
        }
    }
}

/*
 * Logic-state result that queues an AddOrEscalateAfflictionCalculationResult for the alcohol
 * addiction affliction when the target's alcohol addiction level is above the threshold. It always
 * returns Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class CheckForAddictionCalculationResult : ACalculationResult
    {
        private const float ADDICTION_THRESHOLD = 90f;

        public CheckForAddictionCalculationResult(Entity target) : base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            LogicStateResult ret = new LogicStateResult {Result = ControlFlowResult.Continue};

            StatusValueContainer statusValues;
            // The test is strictly greater, so a level of exactly 90 queues nothing, and a missing
            // status value reads as 0. Targets without a StatusValueContainer are skipped.
            if (Target.TryGetComponent(out statusValues) &&
                statusValues.GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.AddictionLevelAlcohol, 0) > ADDICTION_THRESHOLD)
            {
                ret.AddQueued(new AddOrEscalateAfflictionCalculationResult(Target, GameLogicIDs.Afflictions.AddictionAlcohol, false));
            }

            return ret;
        }
    }
}

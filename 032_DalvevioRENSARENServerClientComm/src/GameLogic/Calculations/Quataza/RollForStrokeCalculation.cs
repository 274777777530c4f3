/*
 * Rolls whether the source entity suffers a stroke. The calculation queues a result that carries
 * the random number generator. Applying that result compares a random double with the target's
 * stroke chance status value and adds the target to the StrokeSystem on success.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using JetBrains.Annotations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RollForStrokeCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ResultBuilder.AddSourceResult(new RollForStrokeCalculationResult(activityParameters.Source, activityParameters.RandomNumberGenerator));
        }
    }

    public class RollForStrokeCalculationResult : ACalculationResult
    {
        private IRandomNumberGenerator mRng;

        public RollForStrokeCalculationResult(Entity target, IRandomNumberGenerator rng) : base(target)
        {
            mRng = rng;
        }
        
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };

            var chanceToStroke = Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.StrokeChance);
            var random = mRng.GetRandomDouble();

            // The test uses <=, so with a chance of 0.25 a roll of 0.2 adds the target and a roll
            // of 0.3 does not; a chance of 0 still passes on a roll of exactly 0.
            if (random <= chanceToStroke)
            {
                gameworldInstance.Get<StrokeSystem>().Add(Target);
            }

            return result;
        }
    }
}

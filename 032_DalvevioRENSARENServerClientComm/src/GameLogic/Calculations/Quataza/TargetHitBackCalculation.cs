/*
 * Makes a struck target answer its attacker. The calculation queues a result on the target that
 * remembers the source. Applying that result tries to start the hit-back activity with the target
 * as actor, aimed at the source's grid position and with the source as the target entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TargetHitBackCalculation : AnEntityCalculation
    {
        public TargetHitBackCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new TargetHitBackCalculationResult(parameters.Target, parameters.Source));
        }
    }

    public class TargetHitBackCalculationResult : ACalculationResult
    {
        private readonly Entity mOriginalSource;

        public TargetHitBackCalculationResult(Entity target, Entity source) : base(target)
        {
            mOriginalSource = source;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Dead or unconscious targets do not hit back; Continue is returned whether or not the
            // activity actually starts.
            if (!Target.IsAgentDeadOrUnconscious())
            {
                gameworldInstance.ActivitySystem.TryRunActivity(15 /* HitBack */, NullTriggerActivityContext.Instance, Target, mOriginalSource.GetAgentGridPosition(), mOriginalSource);
            }
            return LogicStateResult.Continue;
        }
    }
}

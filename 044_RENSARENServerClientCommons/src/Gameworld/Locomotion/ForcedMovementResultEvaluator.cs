/*
 * Applies a finished forced-movement result. For each time slot in the result, it points the
 * feedback builder at that slot. Then, for each movement in the slot, it builds fresh activity
 * parameters naming the moved agent and its core as target. The movement then applies itself
 * through the locomotion system. The other parameters are copied from the caller's.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForcedMovementResultEvaluator  : IForcedMovementResultEvaluator
    {
        private readonly IEntitySystem mEntitySystem;

        private readonly ILocomotionSystem mLocomotionSystem;

        public ForcedMovementResultEvaluator(IEntitySystem entitySystem, ILocomotionSystem locomotionSystem)
        {
            mEntitySystem = entitySystem;
            mLocomotionSystem = locomotionSystem;
        }

        public void ApplyEffects(IForcedMovementEffect effect, ForcedMovementResult forcedMovementResult, ActivityParameters activityParameters)
        {
            foreach (var phase in forcedMovementResult.Results)
            {
                // Set before the slot's movements are applied, so any feedback they write is filed
                // under this time slot.
                activityParameters.EffectFeedbackBuilder.SetTimeSlot(phase.Key);
                foreach (var forcedMovement in phase.Value)
                {
                    // The target core is looked up from the moved agent's id through the gameworld
                    // instance's core-agent controller, so each moved agent gets its own core
                    // rather than the caller's target core.
                    var targetCore = mEntitySystem.GetComponent<IIdentifiableComposite>(activityParameters.GameworldInstance.CoreAgentPowersController.GetCoreForAgentId(forcedMovement.AgentId));
                    var activityParametersTmp = new ActivityParametersBuilder().
                        WithTarget(mEntitySystem.GetComponent<IIdentifiableComposite>(mEntitySystem[forcedMovement.AgentId])).
                        WithTargetCore(targetCore).
                        WithSourceCore(activityParameters.SourceCore).
                        WithWorkspace(activityParameters.Workspace).
                        WithEffectFeedbackBuilder(activityParameters.EffectFeedbackBuilder).
                        WithSource(activityParameters.Source).
                        WithActivityId(activityParameters.ActivityId).
                        WithGameworldInstance(activityParameters.GameworldInstance).
                        Build();

                    forcedMovement.ApplyToCompositeAndAddToEvaluationResult(phase.Key, effect, mLocomotionSystem, activityParametersTmp);
                }
            }
        }
    }
}

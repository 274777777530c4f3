/*
 * Queues the side effects of a damage hit when logic changes are applied. A target with awareness
 * that is not yet at least alarmed is moved to the alarmed state. With zero Health, negative
 * damage and the Shock health state, a death-door result is queued. With Health above zero and a
 * GetsNoAfflictions value of zero, negative damage can add bleeding and critical-hit effects, and
 * hit-area status effects are added for any damage sign. Critical-hit activities start
 * immediately; everything else is returned queued.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class PostDamageCalculationQueueResult : ACalculationResult
    {
        /// <summary>
        /// Holds the same entity that the constructor passes to the base as the target; the method
        /// uses both mTarget and Target.
        /// </summary>
        private readonly Entity mTarget;
        private readonly Entity mExecutingEntity;
        private readonly CriticalHit mCriticalHit;
        private readonly TargetHitAreaComponent mTargetHitAreaComponent;
        private readonly int mDamage;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        /// <summary>
        /// Assigned on each ApplyLogicStateChanges call so the critical-hit activities can reach
        /// the activity system. It stays null before the first call.
        /// </summary>
        private IGameworldInstance mGameworldInstance;

        private readonly Entity mSource;

        public PostDamageCalculationQueueResult(Entity source, Entity target, Entity executingEntity,
            CriticalHit criticalHit, TargetHitAreaComponent targetHitAreaComponent, int damage,
            IRandomNumberGenerator randomNumberGenerator) : base(target)
        {
            this.mSource = source;
            this.mTarget = target;
            this.mExecutingEntity = executingEntity;
            this.mCriticalHit = criticalHit;
            this.mTargetHitAreaComponent = targetHitAreaComponent;
            this.mDamage = damage;
            this.mRandomNumberGenerator = randomNumberGenerator;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Holds the target's Health status value, or 0f when it is absent. The branches below
            // test it for zero and for above zero, so the death-door branch and the affliction
            // branch never both run.
            var statusValueArmor = mTarget.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Health, 0f);
            mGameworldInstance = gameworldInstance;

            var result = new LogicStateResult();
            IReactionSystem reactionSystem = gameworldInstance.ReactionSystem;
            
            // Put the target into combat
            // Makes sure the target is not politely knocked out by a slightly curious soldier
            if (Target.TryGetComponent<AwarenessStateComponent>(out var targetAwarenessStateComponent))
            {
                if (!reactionSystem.IsAtLeastAlarmed(Target))
                {
                    result.AddQueued(new ChangeStateCalculationResult(Target, targetAwarenessStateComponent, GameLogicIDs.States.AwarenessAlarmed));
                }
            }

            // Only negative damage values pass this branch and the affliction branch below; zero
            // or positive values skip both.
            if (statusValueArmor == 0 && mDamage < 0 && Target.TryGetComponent<HealthStateComponent>(out var healthStateComponent) && healthStateComponent.CurrentState.Id == GameLogicIDs.States.Shock)
            {
                result.AddQueued(new DeathDoorCalculationResult(Target, mRandomNumberGenerator));
            }

            // GetsNoAfflictions is truncated to int, so a value of 0.5 still allows afflictions.
            // GetComponent must find a StatusValueContainer on the target.
            if (statusValueArmor > 0f && (int) mTarget.GetComponent<StatusValueContainer>().GetByIdOrReturnDefault(GameLogicIDs.AgentStatusValues.GetsNoAfflictions, 0f) == 0)
            {
                if (mDamage < 0)
                {
                    // The chance starts at zero, so without an executing entity no bleeding can be
                    // added.
                    float chanceOfAddingAffliction = 0;
                    if (mExecutingEntity != null)
                    {
                        chanceOfAddingAffliction += mExecutingEntity.GetComponent<StatusValueContainer>().GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.BleedingChance, 0f);
                        // On Easy difficulty, player agents get the bleeding chance lowered by
                        // 0.05 and clamped at zero. For example, 0.12 becomes 0.07 and 0.03
                        // becomes 0.
                        if ((int) gameworldInstance.CampaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.Difficulty, 0) == GameLogicIDs.DifficultySettingsKeys.Easy && mTarget.HasComponent<IsPlayerAgentComponent>())
                        {
                            chanceOfAddingAffliction = chanceOfAddingAffliction - 0.05f < 0f ? 0f : chanceOfAddingAffliction - 0.05f;
                        }
                    }
                    // This draw is made on every negative-damage hit that reaches here, whatever
                    // the chance. Bleeding needs the chance to be strictly greater than the draw,
                    // so a chance of 0 never adds it.
                    double randomDouble = mRandomNumberGenerator.GetRandomDouble();
                    if (chanceOfAddingAffliction > randomDouble)
                    {
                        result.AddQueued(new AddOrEscalateAfflictionCalculationResult(Target, GameLogicIDs.Afflictions.Bleeding, true));
                    }

                    // A critical hit queues a bark for the source, then every affliction and
                    // status effect it lists, each with its flag set to true.
                    if (mCriticalHit != null)
                    {
                        result.AddQueued(new BarkCalculationResult(mSource, "[level]/MercGenerics/Attack/ShootHitCritical", false, 50));

                        if (mCriticalHit.Afflictions.Any())
                        {
                            // Add afflictions
                            foreach (int affliction in mCriticalHit.Afflictions)
                            {
                                result.AddQueued(new AddOrEscalateAfflictionCalculationResult(Target, affliction, true));
                            }
                        }

                        if (mCriticalHit.StatusEffects.Any())
                        {
                            // Add status effects
                            foreach (int status in mCriticalHit.StatusEffects)
                            {
                                result.AddQueued(new AddOrResetExistingStatusEffectCalculationResult(Target, status, true));
                            }
                        }

                        // Unlike the queued results, these activities run right away through the
                        // activity system. They start at the target's grid position with the null
                        // trigger context instance.
                        foreach (Activity activity in mCriticalHit.Activities)
                        {
                            mGameworldInstance.ActivitySystem.TryRunActivity(activity,
                                NullTriggerActivityContext.Instance, mTarget, mTarget.GetAgentGridPosition(), null);
                        }
                    }
                }

                // A null hit-area component skips these status effects.
                if (mTargetHitAreaComponent != null && mTargetHitAreaComponent.StatusEffectIds.Any())
                {
                    // Add status effects
                    foreach (int status in mTargetHitAreaComponent.StatusEffectIds)
                    {
                        result.AddQueued(new AddOrResetExistingStatusEffectCalculationResult(Target, status, true));
                    }
                }
            }
            
            return result;
        }
    }
}
